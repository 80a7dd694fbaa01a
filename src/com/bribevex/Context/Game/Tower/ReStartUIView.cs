/*
 * Shows the current mission number and offers a restart or, after a video, a continue. Init clears
 * Model.isShowRedCoinView, shows the native ad and removes the banner; OnHide reverses all three.
 */
using com.bribevex.Common;
using com.bribevex.ChannelSDK;

namespace com.bribevex.Context.Game.Tower
{
    using com.bribevex.Context.UI;
    using com.bribevex.SDK.UI;

    public class ReStartUIView : TowerBaseUIView
    {
        /// <summary>
        /// The restart action is bound to the child at path CloseBtn.
        /// </summary>
        [AutoUIInject("CloseBtn")]
        public EventTriggerListener RestartBtn;
        [AutoUIInject("ContinueBtn")]
        public EventTriggerListener ContinueBtn;
        [AutoUIInject("Bg/Level/Num")]
        public LinkImageText Num;

        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            Model.isShowRedCoinView = false;
            Init();
        }

        private void Init()
        {
            Num.text = Model.getMission().ToString();
            Model.ShowNative();
            IdiomSDKManager.removeBannerAd();
        }

        public void ReStartBtnEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Close);
            // The reset is dispatched before the close, and no video is needed.
            Singleton<TowerSignalManager>.Instance.ViewSignalManager.RestartResetGameSignal.Dispatch();
            Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIName);
        }

        public void ContinueBtnEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Close);
            // Continuing and closing happen only in the first ShowVideNormal callback; the second
            // callback is null.
            Singleton<TowerModel>.Instance.ShowVideNormal(delegate
            {
                Singleton<TowerSignalManager>.Instance.ViewSignalManager.ContinueGameSignal.Dispatch();
                Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIName);
            }, null, "gameEndContinue");
        }

        protected override void OnHide()
        {
            base.OnHide();
            Model.isShowRedCoinView = true;
            Model.CleanNative();
            IdiomSDKManager.loadBannerAd();
        }
    }
}
