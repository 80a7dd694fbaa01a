/*
 * Mediator for the loading view. On register it subscribes OnClick to the view's click signal, and
 * on remove it unsubscribes and clears the trigger actions.
 */
using com.bribevex.SDK.UI;

namespace com.bribevex.Context.Game.Scene
{
	public class SceneLoadingUIMediator : SceneBaseUIMediator
	{
		[Inject] public SceneLoadingUIView View { set; get; }

		public override void OnRegister()
		{
			View.OnClickSignal.AddListener(OnClick);
			base.OnRegister();
		}

		public override void OnRemove()
		{
			base.OnRemove();
			View.OnClickSignal.RemoveListener(OnClick);
			ViewEventTriggerActions = null;
		}
	}
}
