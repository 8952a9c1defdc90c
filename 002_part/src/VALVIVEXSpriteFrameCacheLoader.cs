/*
 * Owns the single sprite frame cache and material cache and hands them out through static
 * accessors. The loader is found lazily: the stored instance first, then one found in the scene,
 * then a new GameObject given the component. OnDestroy clears the stored instance, so the next
 * call searches again. Awake, which also runs in edit mode, builds fresh caches, and the sprite
 * frame cache loads every listed sheet while it is constructed.
 */
using UnityEngine;

[ExecuteInEditMode]
public class VALVIVEXSpriteFrameCacheLoader : MonoBehaviour
{
        private static VALVIVEXSpriteFrameCacheLoader instance ;
        VALVIVEXSpriteFrameCache spriteFrameCache ;
        VALVIVEXMaterialCache materialCache ;

        public string[] preloadSpriteSheetFilename = new string[]{} ;

        public static VALVIVEXSpriteFrameCacheLoader sharedSpriteFrameCacheLoader()
        {
                if (instance == null)
                {
                        instance = FindObjectOfType(typeof(VALVIVEXSpriteFrameCacheLoader)) as VALVIVEXSpriteFrameCacheLoader;
                        if (instance == null)
                        {
                                Debug.Log("create VALVIVEXSpriteFrameCacheLoader singleton");
                                GameObject go = new GameObject();
                                go.name = "VALVIVEXSpriteFrameCacheLoader";
                                instance = go.AddComponent(typeof(VALVIVEXSpriteFrameCacheLoader)) as VALVIVEXSpriteFrameCacheLoader;
                        }
                }

                return instance;
        }

        public static VALVIVEXSpriteFrameCache sharedSpriteFrameCache()
        {
                // Covers a loader whose Awake has not built caches yet, by building them here on
                // first use.
                if (sharedSpriteFrameCacheLoader().spriteFrameCache == null)
                {
                        sharedSpriteFrameCacheLoader().myInit();
                }
                return sharedSpriteFrameCacheLoader ().spriteFrameCache;
        }

        /// <summary>
        /// Unlike sharedSpriteFrameCache, this never builds the caches and relies on Awake having
        /// run.
        /// </summary>
        public static VALVIVEXMaterialCache sharedMaterialCache()
        {
                return sharedSpriteFrameCacheLoader().materialCache ;
        }

        void Awake()
        {
                myInit ();
        }

        void myInit()
        {
                materialCache = new VALVIVEXMaterialCache ();
                spriteFrameCache = new VALVIVEXSpriteFrameCache ();
        }

        void OnDestroy()
        {
                instance = null;
        }

}
