/*
 * Binds the coin reward view's only button, held in its CloseBtn field but found at path
 * Bg/RecBtn, to View.CloseEvent. It also forwards the view's click signal to OnClick. Both are
 * added before base.OnRegister and removed after base.OnRemove.
 */
namespace com.bribevex.Context.Game.Tower
{
    using System.Collections.Generic;
    using com.bribevex.Common;
    using com.bribevex.SDK.UI;

    public class GetCoinRewardUIMediator : TowerBaseUIMediator
    {
        [Inject]
        public GetCoinRewardUIView View { get; set; }

        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);
            ViewEventTriggerActions = new Dictionary<EventTriggerListener, System.Action>
            {
                {
                    View.CloseBtn, () => { View.CloseEvent(); }
                },
            };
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
