/*
 * Restricts what a camera draws to a sub-rectangle of the screen without squashing its picture. A
 * mask rectangle laid out on a 320x480 reference is scaled by the camera's orthographic size into
 * a normalized viewport. The projection matrix is then rebuilt so the camera shows only the
 * matching slice of its full-screen image. Awake applies the interface mask, and Start reapplies
 * it and disables the camera, so OpenCam must be called before anything is drawn. From then on,
 * OnPreRender reapplies scissorRect every frame.
 */
using UnityEngine;

public class Clip : MonoBehaviour {

        public Camera uiCam;

        public TextMesh textLog ;

        public static Clip instance ;

        private float aspect ;

        public Rect scissorRect = new Rect(0f, 0f, 1f, 1f);
        public Rect settingRect = new Rect(0f, 0f, 1f, 1f);

        public static void SetScissorRect(Camera cam, Rect r)
        {
                // Clamp rect to view
                if (r.x < 0f)
                {
                        // A negative origin is moved to 0 and the size shortened by the overhang:
                        // x -0.1 with width 0.5 becomes x 0 and width 0.4. Width and height must
                        // stay above 0, since they are divided by below.
                        r.width += r.x;
                        r.x = 0f;
                }

                if (r.y < 0f)
                {
                        r.height += r.y;
                        r.y = 0f;
                }
                r.width = Mathf.Min(1f - r.x, r.width);
                r.height = Mathf.Min(1f - r.y, r.height);

                //prepare cam
                cam.rect = new Rect(0f, 0f, 1f, 1f);
                cam.ResetProjectionMatrix();

                // The projection is read while the viewport is still full-screen, so the zoom and
                // offset below start from an unclipped base.
                Matrix4x4 originalMatrix = cam.projectionMatrix;
                // Set the camera's viewport to the clipped rect
                cam.rect = r;

                //  get scissorRect in screenSpace
                Matrix4x4 zoomMatrix = Matrix4x4.TRS(new Vector3(1f / r.width - 1f, 1f / r.height - 1f, 0),

                                                     Quaternion.identity, new Vector3(1f / r.width, 1f / r.height, 1));
                //move scissorRect. Assume Camera have no offset.
                Matrix4x4 offsetMatrix = Matrix4x4.TRS(new Vector3(-r.x * 2f / r.width, -r.y * 2f / r.height, 0),
                                                       Quaternion.identity, Vector3.one);

                // Scales clip space by 1/width and 1/height, then shifts it so the part of the
                // full image under r fills the viewport. For r = (0.25, 0.5, 0.5, 0.5), x maps to
                // 2x and y to 2y-1, so full-screen x from -0.5 to 0.5 and y from 0 to 1 fill it.
                cam.projectionMatrix = offsetMatrix * zoomMatrix *
                                       originalMatrix;
        }

        void OnPreRender()
        {
                SetScissorRect(camera, scissorRect);
        }

        void Awake()
        {
                instance = this ;
                SetInterface () ;
        }

        void Start()
        {
                InitMask () ;
                CloseCam() ;
        }

        public void SetInterface ()
        {
                //set camera clip
                camera.orthographicSize = 4f;

                textLog.text = ""+ camera.orthographicSize ;

                settingRect = new Rect( 0f , 237.4f ,   320f ,  4.2f );

                InitMask () ;
        }

        public void SetRankingMask ()
        {
                camera.orthographicSize = 4f;

                settingRect = new Rect( 0f , 238.1f ,   320f ,  1.75f );


                Debug.LogWarning("SET IP rect");

                InitMask () ;
        }

        public void CloseCam()
        {
                camera.enabled = false ;
        }

        public void OpenCam(){
                camera.enabled = true ;
        }

        public void InitMask()
        {
                Debug.Log("Camera.main.orthographicSize " + Camera.main.orthographicSize );

                //get camera rate . because use absolute
                float rate = camera.orthographicSize / 240;

                Debug.Log("r " + rate);

                scissorRect = settingRect ;

                scissorRect = new Rect( scissorRect.x / 320 , scissorRect.y / 480 ,  scissorRect.width /  (rate) / 320 , scissorRect.height /  (rate)  / 480 );
                // Sizes are scaled by 1/rate, and positions by 1/rate about the screen centre.
                // With size 4, the interface rect (0, 237.4, 320, 4.2) becomes (-29.5, 0.175, 60,
                // 0.525), which SetScissorRect clamps to (0, 0.175, 1, 0.525).
                scissorRect = new Rect( (scissorRect.x-0.5f ) / (rate)  + 0.5f  , (scissorRect.y-0.5f)  / (rate) +0.5f  , scissorRect.width ,  scissorRect.height);

                //the offset of scissor is scrren base
                Debug.Log("scissorRect " + scissorRect.x + " " + scissorRect.y );
                Debug.Log("scissorRect s " + scissorRect.width + " " + scissorRect.height );

                Debug.Log("Screen.height" +  Screen.height);

                SetScissorRect(camera, scissorRect);
        }

        //For Popup (UI) . shift for create to center
        public float GetOrthographicSize(){
                return GetAspectRatio() * 2 ;
        }

        /// <summary>
        /// Height over width, also stored in aspect; a 640x960 screen gives 1.5, so
        /// GetOrthographicSize returns 3.
        /// </summary>
        public float GetAspectRatio(){
                float w = Screen.width;
                float h = Screen.height;
                return aspect = h / w;
        }

}
