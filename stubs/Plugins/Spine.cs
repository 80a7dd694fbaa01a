// Stand-in for the Spine runtime's Spine.Unity: src only holds a SkeletonGraphic field, so it is a plain
// UI graphic with no skeleton and no playback.
using UnityEngine.UI;

namespace Spine.Unity
{
    public class SkeletonGraphic : MaskableGraphic { }
}
