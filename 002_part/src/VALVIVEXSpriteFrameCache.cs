/*
 * Holds sprite frames by name, filled from sprite sheets under Resources. Construction runs
 * reload, which clears the shared material cache and starts an empty frame table. It then loads
 * every sheet named by every VALVIVEXSpriteFrameCacheLoader in the scene. Each sheet load
 * registers a material built from the sheet texture under the sheet's name. It then parses the
 * same-named text asset and stores one frame per entry under "frames".
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class VALVIVEXSpriteFrameCache
{
        public UnityEngine.Object valvivexSpritePrefabs ;

        Dictionary<string, VALVIVEXSpriteFrame > spriteFrames = new Dictionary<string, VALVIVEXSpriteFrame>();

        public VALVIVEXSpriteFrameCache()
        {
                reload() ;
        }


        public static VALVIVEXSpriteFrameCache sharedSpriteFrameCache()
        {
                return VALVIVEXSpriteFrameCacheLoader.sharedSpriteFrameCache ();
        }

        void reload()
        {
                //Get VALVIVEXSprite prefab in Resources folder
                valvivexSpritePrefabs  = Resources.Load("VALVIVEXSprite");

                // A missing prefab is only logged; the sheets still load.
                if ( valvivexSpritePrefabs == null )
                {
                        Debug.Log("VALVIVEXSprite prefabs not found");
                }

                VALVIVEXMaterialCache.sharedMaterialCache().removeAllMaterials();
                spriteFrames = new Dictionary<string, VALVIVEXSpriteFrame>();

                VALVIVEXSpriteFrameCacheLoader[] loaders = UnityEngine.Object.FindObjectsOfType (typeof(VALVIVEXSpriteFrameCacheLoader)) as VALVIVEXSpriteFrameCacheLoader[];

                foreach (VALVIVEXSpriteFrameCacheLoader loader in loaders ) {
                        for ( int i = 0 ; i < loader.preloadSpriteSheetFilename.Length ; i ++ )
                        {
                                addSpriteFrameFromResources( loader.preloadSpriteSheetFilename[i] );
                        }
                }
        }

        public VALVIVEXSpriteFrame getSpriteFrame( string framename )
        {
                if (spriteFrames.ContainsKey (framename))
                {
                        return spriteFrames[framename];
                }

                // Unknown names give null after a warning, so callers must check the result.
                Debug.LogWarning ("SpriteFrameCache : Sprite Frame " + framename + " is not cache yet.");

                return null ;
        }

        public void addSpriteFrame( string framename , VALVIVEXSpriteFrame frame )
        {
                // Add throws if the name is already present, unlike the sheet loader below, which
                // overwrites.
                spriteFrames.Add (framename, frame);
        }

        public void addSpriteFrameFromResources( string filename )
        {
                // The texture and the text asset are loaded by the same name and told apart by
                // type, so a sheet needs both under matching names.
                Texture2D spriteTexture = Resources.Load(filename , typeof(Texture2D)) as Texture2D;
                Material textureMaterial = new Material (Shader.Find ("Mobile/Particles/Alpha Blended"));
                textureMaterial.mainTexture = spriteTexture ;
                textureMaterial.name = filename;
                textureMaterial.mainTextureScale= new Vector2( 1.0f, 1.0f );
                textureMaterial.mainTextureOffset= new Vector2( 0.0f, 0.0f );

                VALVIVEXMaterialCache.sharedMaterialCache ().addMaterial (textureMaterial.name, textureMaterial);

                TextAsset binary = Resources.Load(filename , typeof(TextAsset)) as TextAsset;
                // The material is already registered here, so a texture without a text asset still
                // gets a material but no frames.
                if ( binary == null )
                {
                        Debug.LogWarning("File " + filename + ".txt is not found in Asset/Resources/" );
                        return ;
                }

                JSONObject sheetJson = new JSONObject(binary.text);
                JSONObject framesObject = sheetJson["frames"];

                JSONObject meta = sheetJson ["meta"];

                // keys and list run in parallel, so index i pairs a frame name with its data.
                // Assigning through the indexer means a name repeated across sheets keeps the
                // frame from the sheet loaded last.
                for ( int i = 0 ; i < framesObject.list.Count ; i++)
                {
                        string key = (string)framesObject.keys[i];

                        JSONObject frame = (JSONObject)framesObject.list[i];

                        VALVIVEXSpriteFrame spriteFrame = new VALVIVEXSpriteFrame( filename , frame , meta );

                        spriteFrames[key] = spriteFrame;
                }
        }


        public void print()
        {
                Debug.Log(spriteFrames.Count);
        }


}
