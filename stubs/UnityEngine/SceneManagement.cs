// Stand-in for Unity's UnityEngine.SceneManagement: loading a scene (at the end of the frame) destroys the root
// objects not kept by DontDestroyOnLoad; the host builds the new scene's objects from sceneLoaded.
using System;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public int buildIndex { get; internal set; }
        public string name { get; internal set; }
        public bool isLoaded { get { return true; } }
    }

    public static class SceneManager
    {
        static Scene active = new Scene { buildIndex = 0, name = "0" };

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() { return active; }
        public static void LoadScene(int sceneBuildIndex) { Load(new Scene { buildIndex = sceneBuildIndex, name = sceneBuildIndex.ToString() }); }
        public static void LoadScene(string sceneName) { Load(new Scene { buildIndex = -1, name = sceneName }); }
        public static AsyncOperation LoadSceneAsync(string sceneName) { return Load(new Scene { buildIndex = -1, name = sceneName }); }

        static AsyncOperation Load(Scene scene)
        {
            Debug.Log("[SceneManager] LoadScene " + scene.name);
            var op = new AsyncOperation();
            EngineLoop.AtEndOfFrame(() =>
            {
                foreach (var g in GameObject.All.Where(g => g.transform.parent == null && !g.keep && !g.isAsset).ToArray()) g.DestroyNow();
                active = scene;
                sceneLoaded?.Invoke(scene, LoadSceneMode.Single);
                op.Finish();
            });
            return op;
        }
    }
}
