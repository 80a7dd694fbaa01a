/*
 * Mediates the beginner-gift record screen, whose only control is Close. On register it adds the
 * click listener and a one-entry table that closes this UI by name, and on remove it takes both
 * away again.
 */
using System;
using System.Collections.Generic;
using com.bribevex.Context.Game.Activity;
using com.bribevex.SDK.UI;

namespace com.bribevex.Activity
{
    /// <summary>
    /// Mediator of the NewerAwardRecord screen.
    /// </summary>
    public class NewerAwardRecordUIMediator : ActivityBaseUIMediator
    {
        [Inject]
        public NewerAwardRecordUIView View { get; set; }

        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);
            ViewEventTriggerActions = new Dictionary<EventTriggerListener, Action>()
            {
                { View.Close, () => UISignalManager.CloseUISignal.Dispatch(View.UIName) },
            };
            base.OnRegister();
        }

        public override void OnRemove()
        {
            // The listener and table removed here are the ones set up in OnRegister.
            base.OnRemove();
            View.OnClickSignal.RemoveListener(OnClick);
            ViewEventTriggerActions = null;
        }
    }
}
