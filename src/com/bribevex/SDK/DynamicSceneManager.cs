using System.Collections;

namespace com.bribevex.SDK
{
    // The dynamic part of a scene (objects loaded with it). The game's scenes are all screens
    // (UI), so a preload has no object to load and ends after one frame, like an async load would.
    public class DynamicSceneManager
    {
        public bool IsSceneLoaded { get; private set; }

        public IEnumerator PreloadSceneAsync()
        {
            yield return null;
            IsSceneLoaded = true;
        }

        public void Clear()
        {
            IsSceneLoaded = false;
        }
    }
}
