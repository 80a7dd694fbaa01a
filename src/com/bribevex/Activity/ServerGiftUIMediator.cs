/*
 * Mediator for ServerGiftUIView: on register it subscribes OnClick to the view's click signal and
 * maps the back and withdraw buttons to actions before calling the base; on removal it undoes
 * both.
 */
namespace com.bribevex.Activity
{
    using System.Collections.Generic;
    using strange.extensions.mediation.impl;
    using com.bribevex.Common;
    using com.bribevex.Context.Game.Activity;
    using com.bribevex.Context.Game.Tower;
    using com.bribevex.Context.UI;
    using com.bribevex.SDK.UI;

    public class ServerGiftUIMediator : ActivityBaseUIMediator
    {
        [Inject]
        public ServerGiftUIView View
        {
            get;
            set;
        }
        #region Public Methods
        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);
            // Back closes the view, signals the server gift icon to refresh and plays the close
            // sound; withdraw plays the button sound and shows the Insufficient prompt.
            ViewEventTriggerActions = new Dictionary<EventTriggerListener, System.Action>()
            {
                { View.BackBtn, () =>
                    {
                        UISignalManager.CloseUISignal.Dispatch(View.UIName);
                        Singleton<ActivitySignalManager>.Instance.ViewSignalManager.ServerGiftIconSignal.Dispatch();
                        ManagerMediator.AudioManager.PlayAudio(AudioId.Close);
                    }
                },
                { View.WithdrawBtn, () =>
                {
                    ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                    _ = View.CurrentProgress;
                    UISignalManager.ShowPromptSignal.Dispatch(ManagerMediator.TextDict.GetString(TextDictType.Insufficient));
                } }
            };
            // The action map is assigned before base.OnRegister runs.
            base.OnRegister();
        }
        #endregion

        public override void OnRemove()
        {
            // Base cleanup runs first; then the listener added in OnRegister is removed and the
            // map is dropped.
            base.OnRemove();
            View.OnClickSignal.RemoveListener(OnClick);
            ViewEventTriggerActions = null;
        }
    }
}
