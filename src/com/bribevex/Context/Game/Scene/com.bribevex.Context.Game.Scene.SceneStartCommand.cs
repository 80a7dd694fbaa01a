/*
 * Scene start command whose Execute performs no work.
 */
using com.bribevex.Common;
using com.bribevex.Context.UI;
namespace com.bribevex.Context.Game.Scene
{
	public class SceneStartCommand : CommandBase
	{
		public override void Execute()
		{
		}
	}   // class SceneStartCommand
}
