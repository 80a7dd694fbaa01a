/*
 * Abstract mediator base that injects the scene model and scene signal manager into scene UI
 * mediators.
 */
using com.bribevex.Common;
using strange.extensions.mediation.api;

namespace com.bribevex.Context.Game.Scene
{
	public abstract class SceneBaseUIMediator : UIMediator
	{
		[Inject] public SceneModel Model { set; get; }

		[Inject] public SceneSignalManager SignalManager { set; get; }
	}
}
