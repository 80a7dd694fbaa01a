using com.bribevex.Common;
using UnityEngine;

namespace com.bribevex.SDK
{
    /// <summary>
    /// A tank actor in the scene (not a UI preview); UIView leaves such actors alone.
    /// </summary>
    public class SceneTankActorController : ActorController
    {
        public SceneTankActorController(string prefabPath, Camera camera, TransformHelper.TransformData placement)
            : base(prefabPath, camera, placement)
        {
        }
    }
}
