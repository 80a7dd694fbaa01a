// Stand-in for Unity's UnityEngine.Video and UnityEngine.Rendering namespaces: src only imports them,
// so each holds one empty type.
namespace UnityEngine.Video
{
    internal class VideoNamespace
    {
    }
}

namespace UnityEngine.Rendering
{
    internal class RenderingNamespace
    {
    }
}
