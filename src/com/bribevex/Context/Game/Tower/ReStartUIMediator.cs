/*
 * Routes the restart panel's RestartBtn to ReStartBtnEvent, ContinueBtn to ContinueBtnEvent, and
 * the view's click signal to OnClick. The button map exists from just before base.OnRegister until
 * just after base.OnRemove.
 */
namespace com.bribevex.Context.Game.Tower
{
    using System.Collections.Generic;
    using com.bribevex.Common;
    using com.bribevex.SDK.UI;

    public class ReStartUIMediator : TowerBaseUIMediator
    {
        [Inject]
        public ReStartUIView View { get; set; }

        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);
            ViewEventTriggerActions = new Dictionary<EventTriggerListener, System.Action>
            {
                {
                    View.RestartBtn, () => { View.ReStartBtnEvent(); }
                },
                {
                    View.ContinueBtn, View.ContinueBtnEvent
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
