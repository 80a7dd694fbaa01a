/*
 * Abstract base type for scene UI views that adds nothing to UIView.
 */
using com.bribevex.Context.UI;

namespace com.bribevex.Context.Game.Scene
{
	public abstract class SceneBaseUIView : UIView
	{
	}
}
