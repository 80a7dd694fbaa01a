/*
 * Maps the paper coin view's two buttons, CloseBtn to CloseEvent and RecBtn to RecBtnEvent, and
 * routes the view's click signal to OnClick. Both are set up before base.OnRegister and torn down
 * after base.OnRemove.
 */
namespace com.bribevex.Context.Game.Tower
{
    using System.Collections.Generic;
    using com.bribevex.Common;
    using com.bribevex.SDK.UI;

    public class GetPaperCoinUIMediator : TowerBaseUIMediator
    {
        [Inject]
        public GetPaperCoinUIView View { get; set; }

        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);
            ViewEventTriggerActions = new Dictionary<EventTriggerListener, System.Action>
            {
                {
                    View.CloseBtn, () => { View.CloseEvent(); }
                },
                {
                    View.RecBtn, View.RecBtnEvent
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
