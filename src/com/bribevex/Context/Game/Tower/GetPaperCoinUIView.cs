/*
 * Shows a paper coin amount with a video claim button and a close button. Init reads the amount,
 * video type and task ID from ShowParams. That one videoType then decides the button label, which
 * message is sent after the video, and whether closing sends a task reward.
 */
using com.bribevex.Common;
using com.bribevex.ChannelSDK;

namespace com.bribevex.Context.Game.Tower
{
    using UnityEngine;
    using com.bribevex.Context.UI;
    using com.bribevex.SDK;
    using com.bribevex.SDK.UI;

    public class GetPaperCoinUIView : TowerBaseUIView
    {
        [AutoUIInject("Bg/CloseBtn")]
        public EventTriggerListener CloseBtn;
        [AutoUIInject("Bg/RecBtn")]
        public EventTriggerListener RecBtn;
        [AutoUIInject("Bg/Num")]
        public LinkImageText Num;
        [AutoUIInject("Bg/RecBtn/Text")]
        public LinkImageText RecBtnText;

        private int paperCoinNum;
        private VideoType videoType;
        private int taskID;

        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            Init();
        }

        private void Init()
        {
            // Defaults are an amount of -1, type NORMAL and task ID -1.
            this.paperCoinNum = ShowParams.GetParam(0, -1);
            this.videoType = ShowParams.GetParam(1, VideoType.NORMAL);
            this.taskID = ShowParams.GetParam(2, -1);
            Num.text = string.Format("+{0}", paperCoinNum);

            // Invoke looks up ShowCloseBtn by name, so renaming that method stops the close button
            // from being activated 3 s after showing.
            this.Invoke("ShowCloseBtn", 3.0f);


            // TASK labels the button with a fixed 1500. PAPER_MONEY_FREE_VIDEO uses 20 times the
            // amount, so 50 gives 1000. Other types leave the label unchanged.
            switch (this.videoType)
            {
                case VideoType.TASK:
                    RecBtnText.text = string.Format("领取 {0}", 1500);
                    break;
                case VideoType.PAPER_MONEY_FREE_VIDEO:
                    RecBtnText.text = string.Format("领取 {0}", this.paperCoinNum * 20);
                    break;
                case VideoType.PAPER_MONEY_VIDEO:
                case VideoType.NORMAL:
                    break;
            }
        }

        private void ShowCloseBtn()
        {
            CloseBtn.gameObject.SetActiveSilent(true);
        }

        public void RecBtnEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);

            ChannelSDK.IdiomSDKManager.ShowVideo(delegate
            {
                // Runs in the video callback: TASK sends the task ID, the free-video type sends 0,
                // and other types send nothing. The panel stays open in every case.
                switch (this.videoType)
                {
                    case VideoType.TASK:
                        MessageManager.Instance.SendVideo(this.videoType, this.taskID, null);
                        break;
                    case VideoType.PAPER_MONEY_FREE_VIDEO:
                        MessageManager.Instance.SendVideo(this.videoType, 0, null);
                        break;
                    case VideoType.PAPER_MONEY_VIDEO:
                    case VideoType.NORMAL:
                        break;
                }
            }, () => { }, "papercoinreward", "");

        }

        public void CloseEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Close);

            // Only TASK sends a reward message, using taskID, before the panel closes.
            switch (this.videoType)
            {
                case VideoType.NORMAL:
                    break;
                case VideoType.TASK:
                    MessageManager.Instance.SendWorkOrPlanReward(this.taskID);
                    break;
                case VideoType.PAPER_MONEY_VIDEO:
                case VideoType.PAPER_MONEY_FREE_VIDEO:
                    break;
            }

            Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIName);
        }
    }
}
