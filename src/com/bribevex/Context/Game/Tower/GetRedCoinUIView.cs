/*
 * Shows a popup that offers a red-coin amount taken from its show parameters. The player can claim
 * it once, or claim three times the amount after a rewarded video. Both claim paths branch on the
 * view type. Type 2 spends a free claim and stamps the server time, type 3 drives a shared
 * video-claim counter, and other values except 1 only add coins. Each successful claim sends the
 * amount through MessageManager, adds it to the local redPackCoin, broadcasts the new balance, and
 * replaces this popup with the coin reward popup.
 */
using UnityEngine;
using strange.extensions.signal.impl;
using com.bribevex.Context.UI;
using com.bribevex.Common;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using DG.Tweening;

namespace com.bribevex.Context.Game.Tower
{
    public class GetRedCoinUIView : TowerBaseUIView
    {
        [AutoUIInject("Bg")]
        public Transform Content;
        [AutoUIInject("Bg/RecText")]
        public LinkImageText RecText;
        [AutoUIInject("Bg/Reward/Num")]
        public LinkImageText Num;

        [AutoUIInject("Bg/ThreeRecBtn")]
        public EventTriggerListener ThreeRecBtn;
        [AutoUIInject("Bg/CloseBtn")]
        public EventTriggerListener CloseBtn;
        [AutoUIInject("Bg/RecBtn")]
        public EventTriggerListener RecBtn;

        /// <summary>
        /// Amount from show parameter 0, or -1 if it is missing; it is multiplied by 1 or 3 for a
        /// claim.
        /// </summary>
        private int redCoinNum;
        /// <summary>
        /// Type from show parameter 1, or -1 if it is missing. 1 disables claiming, 2 and 3 select
        /// the free and counter paths, and any other value takes the plain path with operate reason
        /// 2.
        /// </summary>
        private int viewType;
        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            // Cleared while the popup is up; OnHide sets it back to true.
            this.Model.isShowRedCoinView = false;
            // Pops in from zero to 1.2 scale over 0.3 seconds and stays at 1.2.
            Content.localScale = Vector3.zero;
            Content.DOScale(1.2f, 0.3f);
            Init();
        }

        private void Init()
        {
            redCoinNum = ShowParams.GetParam(0, -1);
            viewType = ShowParams.GetParam(1, -1);
            Num.text = redCoinNum.ToString();
            // Shows the amount divided by 10000 with two decimals, so 25000 is shown as "2.50".
            RecText.text = $"领取后可获得：{(redCoinNum/10000F).ToString("f2")}元";
            // Invoke finds the method by its name string, so renaming ShowCloseBtn stops the close
            // button from appearing after 3 seconds, with no compile error.
            Invoke("ShowCloseBtn", 3F);
        }

        public void ThreeRecRedEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Close);
            // Type 1: only the sound plays and nothing is granted.
            if (viewType == 1)
            {
                return;
            }
            if(viewType == 2)
            {
                // Type 2: after the video, grants triple with reason 1, spends one free claim, and
                // records the server time before refreshing the free button.
                Singleton<TowerModel>.Instance.ShowVideNormal(() =>
                {
                    MessageManager.Instance.SendGetRedCoinWay(redCoinNum * 3, TableTemplateOperateReason.OperateReasons[1].Name);
                    this.Model.playerInfo.longData.redPackCoin += redCoinNum * 3;
                    this.Model.AddFreeRecRedNum(-1);
                    this.Model.SetLastFreeRecRedTime(ManagerMediator.SystemTimeManager.ServerTime);
                    //刷新免费按钮
                    Singleton<TowerSignalManager>.Instance.ViewSignalManager.RefreshFreeRecRedSignal.Dispatch(this.Model.GetFreeRecRedNum());
                    Singleton<TowerSignalManager>.Instance.ViewSignalManager.TowerMainRedPacketMoneySignal.Dispatch(this.Model.playerInfo.longData.redPackCoin);
                    OpenRedCoinReward(3);
                },()=> {
                    //失败
                },"videoThreeRedPackCoinFiveEveryDay");
            }
            else if(viewType == 3)
            {
                // Type 3: after the video, grants triple with reason 0 and spends one video claim.
                Singleton<TowerModel>.Instance.ShowVideNormal(() =>
                {
                    // At a count of 2 or more, the count drops by 2 and the reward popup gets the
                    // full-screen flag; below that it rises by 1. Starting from 0, claims move it
                    // 0→1 and then 1→2, and the third claim sees 2, resets it to 0 and shows the
                    // picture.
                    if(this.Model.GetVideoRecCount() >= 2)
                    {
                        MessageManager.Instance.SendGetRedCoinWay(redCoinNum * 3, TableTemplateOperateReason.OperateReasons[0].Name);
                        this.Model.playerInfo.longData.redPackCoin += redCoinNum * 3;
                        this.Model.AddVideoRecRedNum(-1);
                        Singleton<TowerSignalManager>.Instance.ViewSignalManager.RefreshVideoRecRedSignal.Dispatch(this.Model.GetVideoRecRedNum());
                        this.Model.AddVideoRecCount(-2);
                        Singleton<TowerSignalManager>.Instance.ViewSignalManager.TowerMainRedPacketMoneySignal.Dispatch(this.Model.playerInfo.longData.redPackCoin);
                        OpenRedCoinReward(3,true);
                    }
                    else
                    {
                        MessageManager.Instance.SendGetRedCoinWay(redCoinNum * 3, TableTemplateOperateReason.OperateReasons[0].Name);
                        this.Model.playerInfo.longData.redPackCoin += redCoinNum * 3;
                        this.Model.AddVideoRecCount(1);
                        this.Model.AddVideoRecRedNum(-1);
                        Singleton<TowerSignalManager>.Instance.ViewSignalManager.RefreshVideoRecRedSignal.Dispatch(this.Model.GetVideoRecRedNum());
                        Singleton<TowerSignalManager>.Instance.ViewSignalManager.TowerMainRedPacketMoneySignal.Dispatch(this.Model.playerInfo.longData.redPackCoin);
                        OpenRedCoinReward(3);
                    }
                }, () => {
                    //失败
                },"videoThreeRedPackCoinLeiji");
            }
            else
            {
                // Any other type, including the -1 default: a triple grant with reason 2 that
                // touches no counters.
                Singleton<TowerModel>.Instance.ShowVideNormal(() =>
                {
                    MessageManager.Instance.SendGetRedCoinWay(redCoinNum * 3, TableTemplateOperateReason.OperateReasons[2].Name);
                    this.Model.playerInfo.longData.redPackCoin += redCoinNum * 3;
                    Singleton<TowerSignalManager>.Instance.ViewSignalManager.TowerMainRedPacketMoneySignal.Dispatch(this.Model.playerInfo.longData.redPackCoin);
                    OpenRedCoinReward(3);
                
                }, () => {
                    //失败
                },"videoThreeRedPackCoinPassLevel");
            }
        }

        /// <summary>
        /// Follows the same branches as ThreeRecRedEvent, but with no video and at the plain
        /// amount, so the reward popup gets factor 1.
        /// </summary>
        public void RecRedEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Close);
            if (viewType == 1)
            {
                return;
            }
            if (viewType == 2)
            {
                MessageManager.Instance.SendGetRedCoinWay(redCoinNum, TableTemplateOperateReason.OperateReasons[1].Name);
                this.Model.playerInfo.longData.redPackCoin += redCoinNum;
                this.Model.AddFreeRecRedNum(-1);
                this.Model.SetLastFreeRecRedTime(ManagerMediator.SystemTimeManager.ServerTime);
                //刷新免费按钮
                Singleton<TowerSignalManager>.Instance.ViewSignalManager.RefreshFreeRecRedSignal.Dispatch(this.Model.GetFreeRecRedNum());
                Singleton<TowerSignalManager>.Instance.ViewSignalManager.TowerMainRedPacketMoneySignal.Dispatch(this.Model.playerInfo.longData.redPackCoin);
                OpenRedCoinReward(1);
            }
            else if (viewType == 3)
            {
                // Single and triple claims advance the same counter under the same rule of 2.
                if (this.Model.GetVideoRecCount() >= 2)
                {
                    MessageManager.Instance.SendGetRedCoinWay(redCoinNum, TableTemplateOperateReason.OperateReasons[0].Name);
                    this.Model.playerInfo.longData.redPackCoin += redCoinNum;
                    this.Model.AddVideoRecRedNum(-1);
                    Singleton<TowerSignalManager>.Instance.ViewSignalManager.RefreshVideoRecRedSignal.Dispatch(this.Model.GetVideoRecRedNum());
                    this.Model.AddVideoRecCount(-2);
                    Singleton<TowerSignalManager>.Instance.ViewSignalManager.TowerMainRedPacketMoneySignal.Dispatch(this.Model.playerInfo.longData.redPackCoin);
                    OpenRedCoinReward(1, true);
                }
                else
                {
                    MessageManager.Instance.SendGetRedCoinWay(redCoinNum, TableTemplateOperateReason.OperateReasons[0].Name);
                    this.Model.playerInfo.longData.redPackCoin += redCoinNum;
                    this.Model.AddVideoRecCount(1);
                    this.Model.AddVideoRecRedNum(-1);
                    Singleton<TowerSignalManager>.Instance.ViewSignalManager.RefreshVideoRecRedSignal.Dispatch(this.Model.GetVideoRecRedNum());
                    Singleton<TowerSignalManager>.Instance.ViewSignalManager.TowerMainRedPacketMoneySignal.Dispatch(this.Model.playerInfo.longData.redPackCoin);
                    OpenRedCoinReward(1);
                }
            }
            else
            {
                MessageManager.Instance.SendGetRedCoinWay(redCoinNum, TableTemplateOperateReason.OperateReasons[2].Name);
                this.Model.playerInfo.longData.redPackCoin += redCoinNum;
                Singleton<TowerSignalManager>.Instance.ViewSignalManager.TowerMainRedPacketMoneySignal.Dispatch(this.Model.playerInfo.longData.redPackCoin);
                OpenRedCoinReward(1);
            }
        }

        /// <summary>
        /// Closes the popup without granting anything and hides the hand tip.
        /// </summary>
        public void CloseEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Close);
            //取消引导
            Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIName);
            Singleton<TowerSignalManager>.Instance.ViewSignalManager.HideHandTipSignal.Dispatch();

        }

        private void ShowCloseBtn()
        {
            GameObjectHelper.SetActiveSilent(CloseBtn.gameObject, true);
        }

        /// <summary>
        /// Closes this popup first, then opens GetCoinReward with redCoinNum times _bet and the
        /// flag; for example, 500 with a bet of 3 gives 1500.
        /// </summary>
        private void OpenRedCoinReward(int _bet,bool isShowFullScreenPic = false)
        {
            Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIName);
            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam()
            {
                UIName = UIDefine.Name.GetCoinReward,
                ShowParams = new object[] { redCoinNum * _bet,isShowFullScreenPic },
            });
        }

        protected override void OnHide()
        {
            base.OnHide();
            // Resets the model's curTime and restores isShowRedCoinView when the popup goes away.
            this.Model.curTime = 0;
            this.Model.isShowRedCoinView = true;
        }

    }
}
