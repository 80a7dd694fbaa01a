/*
 * Mediates the beginner-gift screen: a close button, a record button that asks the server for the
 * draw records, and one click action per gift button.
 */
using System;
using System.Collections.Generic;
using com.bribevex.Common;
using com.bribevex.Context.Game.Activity;
using com.bribevex.SDK.UI;

namespace com.bribevex.Activity
{
    /// <summary>
    /// Mediator of the NewerAward screen.
    /// </summary>
    public class NewerAwardUIMediator : ActivityBaseUIMediator
    {
        [Inject]
        public NewerAwardUIView View { get; set; }

        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);
            ViewEventTriggerActions = new Dictionary<EventTriggerListener, Action>()
            {
                { View.Close, () => UISignalManager.CloseUISignal.Dispatch(View.UIName) },
                { View.Record, () => MessageManager.Instance.SendNewerAwardRecordMsg() },
            };
            // Gift buttons map to task ids one above their index, so Tasks[0] draws task 1. taskId
            // is declared inside the loop so each closure keeps its own value instead of sharing
            // i.
            for (int i = 0; i < View.Tasks.Length; i++)
            {
                int taskId = i + 1;
                ViewEventTriggerActions[View.Tasks[i]] = () => View.Draw(taskId);
            }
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
