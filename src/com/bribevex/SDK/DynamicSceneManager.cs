using System.Collections;

namespace com.bribevex.SDK
{
    /// <summary>
    /// The dynamic part of a scene (objects loaded with it). The game's scenes are all screens
    /// (UI), so a preload has no object to load and ends after one frame, like an async load would,
    /// and a clear has nothing to drop.
    /// </summary>
    public class DynamicSceneManager
    {
        public IEnumerator PreloadSceneAsync()
        {
            yield return null;
        }

        public void Clear()
        {
        }
    }
}
