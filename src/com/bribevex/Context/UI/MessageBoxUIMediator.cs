/*
 * Wires the confirm and cancel buttons of every message box view to actions when the view
 * registers, and drops them again on removal. The action map pairs each button's
 * EventTriggerListener with what its click does.
 */
using System;
using System.Collections.Generic;
using com.bribevex.SDK.UI;

namespace com.bribevex.Context.UI
{
    /// <summary>
    /// Confirm runs the box's ConfirmAction and closes it; cancel closes it.
    /// </summary>
    public class MessageBoxUIMediator : UIMediator
    {
        [Inject]
        public MessageBoxUIView View { get; set; }

        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);
            ViewEventTriggerActions = new Dictionary<EventTriggerListener, Action>
            {
                { View.Confirm, () =>
                    {
                        // The box is asked to close before ConfirmAction runs. With no Param, or
                        // no ConfirmAction, confirm only closes the box, like cancel.
                        UISignalManager.CloseUISignal.Dispatch(View.UIName);
                        if (null != View.Param && null != View.Param.ConfirmAction)
                        {
                            View.Param.ConfirmAction();
                        }
                    }
                },
                { View.Cancel, () => UISignalManager.CloseUISignal.Dispatch(View.UIName) }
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
