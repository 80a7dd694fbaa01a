/*
 * Load returns the loader at once and does the actual load either now or on the next frame. The
 * deferred load runs as a coroutine on UnitySDKManager, so that component must already exist. The
 * loaded prefab becomes Asset and its copy becomes Instance.
 */
using System;
using System.Collections;
using com.bribevex.Common;
using UnityEngine;

namespace com.bribevex.SDK
{
    /// <summary>
    /// Loads a prefab from Resources and makes an instance of it under a parent.
    /// </summary>
    public class RInstancePrefabLoader : AbstractResourceLoader
    {
        /// <summary>
        /// Release and DoGarbageCollect only let go of Asset. The copy made here stays in the
        /// scene.
        /// </summary>
        public GameObject Instance { get; private set; }

        // onLoaded(ok, instance) runs on the next frame when isAsync, else at once.
        public static RInstancePrefabLoader Load(string path, bool isAsync, Transform parent, Action<bool, object> onLoaded, bool worldPositionStays)
        {
            RInstancePrefabLoader loader = new RInstancePrefabLoader { Path = path };
            if (isAsync)
            {
                // When async, Asset and Instance stay null until the coroutine runs, so callers
                // must wait for onLoaded.
                UnitySDKManager.Instance.StartCoroutine(loader.LoadNextFrame(parent, onLoaded, worldPositionStays));
            }
            else
            {
                loader.DoLoad(parent, onLoaded, worldPositionStays);
            }
            return loader;
        }

        private IEnumerator LoadNextFrame(Transform parent, Action<bool, object> onLoaded, bool worldPositionStays)
        {
            yield return null;
            DoLoad(parent, onLoaded, worldPositionStays);
        }

        private void DoLoad(Transform parent, Action<bool, object> onLoaded, bool worldPositionStays)
        {
            Asset = Resources.Load<GameObject>(Path);
            if (Asset != null)
            {
                Instance = (GameObject)UnityEngine.Object.Instantiate(Asset, parent, worldPositionStays);
            }
            else
            {
                // A missing prefab is logged, and the callback still runs with false and null.
                LogManager.LogError("No prefab at", Path);
            }
            if (onLoaded != null)
            {
                onLoaded(Instance != null, Instance);
            }
        }
    }
}
