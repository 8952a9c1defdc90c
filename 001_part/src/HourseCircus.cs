/*
 * Turns the object about y by 0.5 degree per frame and bobs it 0.5 units above and below its
 * starting height. Both motions stop while Control.pause is set.
 */
using UnityEngine;

[System.Serializable]
public class HourseCircus : MonoBehaviour
{
    public Transform myTransform;
    public float tempY;

    public virtual void Start()
    {
        myTransform = gameObject.transform;
        tempY = myTransform.position.y;
    }

    public virtual void Update()
    {
        if (!Control.pause && gameObject != null)
        {
            float yaw = myTransform.eulerAngles.y - 0.5f;
            Vector3 eulerAngles = myTransform.eulerAngles;
            eulerAngles.y = yaw;
            myTransform.eulerAngles = eulerAngles;
            // tempY is captured in Start, so the bob is relative to the spawn height. Sin of twice
            // fixedTime gives a period of about 3.14 s.
            float y = tempY + Mathf.Sin(Time.fixedTime * 2f) * 0.5f;
            Vector3 position = myTransform.position;
            position.y = y;
            myTransform.position = position;
        }
    }

    public virtual void Main()
    {
    }
}
