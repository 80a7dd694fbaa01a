// Stand-in for Unity's UnityEngine.SceneManagement.SceneManager: LoadScene ends the scene at the end of the
// frame (the root objects not kept by DontDestroyOnLoad are destroyed); no other scene is built in its place.
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex)
        {
            Debug.Log("[SceneManager] LoadScene " + sceneBuildIndex);
            EngineLoop.AtEndOfFrame(() =>
            {
                foreach (var g in GameObject.All.Where(g => g.transform.parent == null && !g.keep && !g.isAsset).ToArray()) g.DestroyNow();
            });
        }
    }
}
