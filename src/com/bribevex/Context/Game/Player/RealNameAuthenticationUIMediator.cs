using System;
using System.Collections.Generic;
using com.bribevex.Common;
using com.bribevex.SDK.UI;

namespace com.bribevex.Context.Game.Player
{
    public class RealNameAuthenticationUIMediator : PlayerBaseUIMediator
    {
        [Inject]
        public RealNameAuthenticationUIView View { get; set; }

        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);
            // A valid identity closes the form, then a minor in the banned hours gets the notice.
            ViewEventTriggerActions = new Dictionary<EventTriggerListener, Action>()
            {
                { View.Sure, () =>
                    {
                        ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                        if (!AntiAddictionManager.Instance.Authenticate(View.RealName.text, View.IdNumber.text))
                        {
                            UISignalManager.ShowPromptSignal.Dispatch("请输入正确的姓名和身份证号");
                            return;
                        }
                        UISignalManager.CloseUISignal.Dispatch(View.UIName);
                        AntiAddictionManager.Instance.Check();
                    }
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
