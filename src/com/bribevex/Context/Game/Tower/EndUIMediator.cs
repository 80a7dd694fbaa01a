/*
 * Connects the end panel to the tower UI base mediator: the view's click signal goes to OnClick,
 * and ContinueBtn maps to View.CloseEvent. The button map is built before base.OnRegister runs and
 * is set to null only after base.OnRemove.
 */
namespace com.bribevex.Context.Game.Tower
{
    using System.Collections.Generic;
    using com.bribevex.Common;
    using com.bribevex.SDK.UI;

    public class EndUIMediator : TowerBaseUIMediator
    {
        [Inject]
        public EndUIView View { get; set; }

        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);
            ViewEventTriggerActions = new Dictionary<EventTriggerListener, System.Action>
            {
                {
                    View.ContinueBtn, () => { View.CloseEvent(); }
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
