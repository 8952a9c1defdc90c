/*
 * Describes one sprite as a unit-sized quad: four UV corners, four vertex positions, the untrimmed
 * content size, and the bounds and normals of that quad. A frame comes from one of three sources.
 * The first is a sprite sheet JSON entry plus the sheet's meta block. The second is a whole
 * Texture2D. The third is nothing at all, in which case the frame covers the whole texture with a
 * 1024x768 content size. Each path builds a temporary Mesh only so Unity can recalculate bounds
 * and normals, copies them out and destroys the mesh at once. Vertices run top-left, top-right,
 * bottom-right, bottom-left, and the UVs use the same corner order, so the shared triangles index
 * both.
 */
using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using UnityEngine;

public class VALVIVEXSpriteFrame
{
        public string textureName;
        public Vector2[] uv;
        public Vector2 contentSize;
        public Bounds bounds;
        public Vector3[] normals;
        public Vector3[] vertices;

        /// <summary>
        /// Two triangles, 0-1-2 and 2-3-0, over that corner order. The array is static and shared
        /// by every frame, so changing its contents changes all of them.
        /// </summary>
        public static int[] triangles = new int[6] { 0, 1, 2, 2, 3, 0 };

        /// <summary>
        /// Field initializers run before the constructor body, so the name-only constructor can
        /// pass this NULL object to HandleUV to choose the full-texture case.
        /// </summary>
        private JSONObject jsonnull = new JSONObject(JSONObject.Type.NULL);

        public VALVIVEXSpriteFrame(string textureName)
        {
                this.textureName = textureName;
                HandleUV(jsonnull, jsonnull);
        }

        public VALVIVEXSpriteFrame(string textureName, JSONObject jsonObject, JSONObject meta)
        {
                this.textureName = textureName;
                HandleUV(jsonObject, meta);
        }

        public VALVIVEXSpriteFrame(string textureName, Texture2D texture)
        {
                this.textureName = textureName;

                uv = new Vector2[4];

                // contentSize takes the texture's pixel size, but the quad stays a unit square
                // centred on the origin whatever that size is.
                contentSize = new Vector2((float)texture.width, (float)texture.height);

                float x = 0;
                float y = 0;
                float width = 1.0f;
                float height = 1.0f;

                uv[0] = new Vector2(x, y + height);
                uv[1] = new Vector2(x + width, y + height);
                uv[2] = new Vector2(x + width, y);
                uv[3] = new Vector2(x, y);

                Mesh mesh = new Mesh();
                mesh.name = "VALVIVEXMesh";

                float pixel = 0.5f;

                float top = pixel;
                float bottom = -pixel;
                float left = -pixel;
                float right = pixel;

                vertices = new Vector3[4] {
                        new Vector3(left, top, 0),
                        new Vector3(right, top, 0),
                        new Vector3(right, bottom, 0),
                        new Vector3(left, bottom, 0)
                };

                mesh.vertices = this.vertices ;
                mesh.triangles = VALVIVEXSpriteFrame.triangles;
                mesh.uv = uv;

                mesh.RecalculateBounds();
                mesh.RecalculateNormals();

                this.bounds = mesh.bounds;
                this.normals = mesh.normals;

                MonoBehaviour.DestroyImmediate (mesh);
        }

        private void HandleUV(JSONObject jsonObject, JSONObject meta)
        {
                uv = new Vector2[4];

                // If either object is NULL, this builds the same full-texture quad as the
                // name-only constructor.
                if (jsonObject.type == JSONObject.Type.NULL || meta.type == JSONObject.Type.NULL)
                {
                        contentSize = new Vector2 (1024, 768);

                        float x = 0;
                        float y = 0;
                        float width = 1.0f;
                        float height = 1.0f;

                        uv[0] = new Vector2(x, y + height);
                        uv[1] = new Vector2(x + width, y + height);
                        uv[2] = new Vector2(x + width, y);
                        uv[3] = new Vector2(x, y);

                        Mesh mesh = new Mesh();
                        mesh.name = "VALVIVEXMesh";

                        float pixel = 0.5f ;

                        float top = pixel;
                        float bottom = -pixel ;
                        float left = -pixel;
                        float right = pixel;

                        vertices = new Vector3[4] {
                                new Vector3(left, top, 0),
                                new Vector3(right, top, 0),
                                new Vector3(right, bottom, 0),
                                new Vector3(left, bottom, 0)
                        };

                        mesh.vertices = this.vertices ;
                        mesh.triangles = VALVIVEXSpriteFrame.triangles;
                        mesh.uv = uv;

                        mesh.RecalculateBounds();
                        mesh.RecalculateNormals();

                        this.bounds = mesh.bounds;
                        this.normals = mesh.normals;

                        MonoBehaviour.DestroyImmediate (mesh);
                } else
                {
                        // Reads frame (x, y, w, h) as the frame's pixel rectangle on the sheet. It
                        // reads sourceSize as the untrimmed sprite size and spriteSourceSize as
                        // where the trimmed part sits within it. meta.size supplies the sheet's
                        // pixel size.
                        JSONObject frame = jsonObject ["frame"];
                        JSONObject sourceSize = jsonObject ["sourceSize"];
                        JSONObject spriteSourceSize = jsonObject ["spriteSourceSize"];

                        float x = (float)frame ["x"].n;
                        float y = (float)frame ["y"].n;
                        float width = (float)frame ["w"].n;
                        float height = (float)frame ["h"].n;

                        contentSize = new Vector2 ((float)sourceSize ["w"].n, (float)sourceSize ["h"].n);

                        float spriteSourceSizeX = (float)spriteSourceSize ["x"].n;
                        float spriteSourceSizeY = (float)spriteSourceSize ["y"].n;
                        float spriteSourceSizeW = (float)spriteSourceSize ["w"].n;
                        float spriteSourceSizeH = (float)spriteSourceSize ["h"].n;

                        JSONObject s = meta ["size"];

                        Vector2 size = new Vector2 ((float)s ["w"].n, (float)s ["h"].n);

                        float textureX = x / size.x;
                        // Sheet y counts down from the top while UV v counts up, hence the flip.
                        // On a 512x512 sheet, a 128x64 frame at (0, 0) gives textureY 0.875, width
                        // 0.25 and height 0.125. uv[0] is then (0, 1) and uv[2] is (0.25, 0.875).
                        float textureY = 1f - (y + height) / size.y;
                        float textureWidth = width / size.x;
                        float textureHeight = height / size.y;

                        uv[0] = new Vector2(textureX, textureY + textureHeight);
                        uv[1] = new Vector2(textureX + textureWidth, textureY + textureHeight);
                        uv[2] = new Vector2(textureX + textureWidth, textureY);
                        uv[3] = new Vector2(textureX, textureY);

                        Mesh mesh = new Mesh();
                        mesh.name = "VALVIVEXMesh";

                        // The trimmed part's offset from where it would sit if centred in the
                        // source size; a symmetric trim gives 0.
                        float superPos_x = (spriteSourceSizeX - ((contentSize.x - spriteSourceSizeW) / 2)) ;
                        float superPos_y = (spriteSourceSizeY - ((contentSize.y - spriteSourceSizeH) / 2)) ;
                        // right minus left always equals the trimmed width over the source width.
                        // For source width 100 with trimmed x 10 and width 80, superPos_x is 0,
                        // left is -0.4 and right is 0.4.
                        float left = -0.5f + (1.0f - (spriteSourceSizeX + spriteSourceSizeW) / contentSize.x) + superPos_x / contentSize.x + superPos_x / contentSize.x ;
                        float right = 0.5f - spriteSourceSizeX / contentSize.x + superPos_x / contentSize.x + superPos_x / contentSize.x;
                        // The superPos_y terms cancel, so top is 0.5 - y/height and bottom is 0.5
                        // - (y + h)/height of the source size. Source height 100 with trimmed y 10
                        // and h 50 gives top 0.4 and bottom -0.1.
                        float top = 0.5f - spriteSourceSizeY / contentSize.y + superPos_y / contentSize.y - superPos_y / contentSize.y ;
                        float bottom = -0.5f + (1.0f - (spriteSourceSizeY + spriteSourceSizeH) / contentSize.y) + superPos_y / contentSize.y - superPos_y / contentSize.y ;

                        vertices = new Vector3[4] {
                                new Vector3(left, top, 0),
                                new Vector3(right, top, 0),
                                new Vector3(right, bottom , 0),
                                new Vector3(left, bottom , 0)
                        };

                        mesh.vertices = this.vertices;
                        mesh.triangles = VALVIVEXSpriteFrame.triangles;
                        mesh.uv = uv;
                        mesh.RecalculateBounds();
                        mesh.RecalculateNormals();
                        this.bounds = mesh.bounds;
                        this.normals = mesh.normals;
                        MonoBehaviour.DestroyImmediate (mesh);

                }

        }

        public Material getMaterial()
        {
                // For frames loaded from a sheet, textureName is the sheet filename, the same name
                // the sprite frame cache registers that sheet's material under.
                return VALVIVEXMaterialCache.sharedMaterialCache ().getMaterial (textureName);
        }
}
