/*
 * Sends both guide click sources, the global GuideClickEventSignal and the view's Click button, to
 * View.ClickEvent, and sends the view's click signal to OnClick.
 */
namespace com.bribevex.Context.Game.Tower
{
    using System.Collections.Generic;
    using com.bribevex.Common;
    using com.bribevex.SDK.UI;

    public class GuideUIMediator : TowerBaseUIMediator
    {
        [Inject]
        public GuideUIView View { get; set; }

        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);
            SignalManager.ViewSignalManager.GuideClickEventSignal.AddListener(View.ClickEvent);
            ViewEventTriggerActions = new Dictionary<EventTriggerListener, System.Action>()
            {
                {View.Click, () => { View.ClickEvent(); }},
            };
            base.OnRegister();
        }

        public override void OnRemove()
        {
            base.OnRemove();
            View.OnClickSignal.RemoveListener(OnClick);
            // A new delegate for the same method on the same view compares equal to the one added
            // in OnRegister.
            SignalManager.ViewSignalManager.GuideClickEventSignal.RemoveListener(View.ClickEvent);
            ViewEventTriggerActions = null;
        }
    }
}
