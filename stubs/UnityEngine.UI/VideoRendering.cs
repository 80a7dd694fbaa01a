// Stand-in for Unity's UnityEngine.Video and UnityEngine.Rendering namespaces: src only imports them,
// so each holds one plain type for the using to resolve.
namespace UnityEngine.Video
{
    public class VideoPlayer : Behaviour { }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off = 0, On = 1, TwoSided = 2, ShadowsOnly = 3 }
}
