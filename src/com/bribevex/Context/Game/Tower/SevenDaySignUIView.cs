/*
 * Sign-in screen with two tracks read from Model.playerInfo.intData. One is a ten-day cash sign
 * (cashSignDays, cashSignStatus) and the other a seven-day red-coin sign (redPackCoinSignDays,
 * redPackCoinSignStatus). On show it clears Model.isShowRedCoinView, which OnHide sets back to
 * true, and draws both tracks. A sign button first checks the day count and today's status and
 * shows a prompt when signing is not possible. Otherwise it shows a video through
 * TowerModel.ShowVideNormal, and the first callback stores signState and sends the sign message.
 */
using com.bribevex.Common;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using strange.extensions.mediation.impl;
using com.bribevex.Context.UI;
using com.bribevex.SDK.UI;

namespace com.bribevex.Context.Game.Tower
{
    public class DaySignElement : AutoInjectUI
    {
        [AutoUIInject(true)]
        public Image Icon;
        [AutoUIInject("Fade")]
        public GameObject Fade;
        [AutoUIInject("Gou")]
        public GameObject Gou;
        /// <summary>
        /// _index is the 1-based day. With redPackCoinSignDays 3, days 1 to 3 get the XinXiKuang2
        /// sprite with Fade and Gou shown. Day 4 is the next day to sign: it gets XinXiKuang1 while
        /// today's status is not 1, otherwise XinXiKuang2, with both overlays hidden. Days 5 to 7
        /// get XinXiKuang2 with both overlays hidden.
        /// </summary>
        public void Refresh(int _index)
        {
           
            if(_index<=Singleton<TowerModel>.Instance.playerInfo.intData.redPackCoinSignDays)
            {
                RSpriteLoader.SetSprite(Icon, SpriteId.Image_QianDao_XinXiKuang2);
                GameObjectHelper.SetActiveSilent(Fade, true);
                GameObjectHelper.SetActiveSilent(Gou, true);
            }
            else
            {
                if(_index== Singleton<TowerModel>.Instance.playerInfo.intData.redPackCoinSignDays+1)
                {
                    if (Singleton<TowerModel>.Instance.playerInfo.intData.redPackCoinSignStatus == 1)
                    {
                        RSpriteLoader.SetSprite(Icon, SpriteId.Image_QianDao_XinXiKuang2);
                    }
                    else
                    {
                        RSpriteLoader.SetSprite(Icon, SpriteId.Image_QianDao_XinXiKuang1);
                    }
                    GameObjectHelper.SetActiveSilent(Fade, false);
                    GameObjectHelper.SetActiveSilent(Gou, false);
                }
                else
                {
                    RSpriteLoader.SetSprite(Icon, SpriteId.Image_QianDao_XinXiKuang2);
                    GameObjectHelper.SetActiveSilent(Fade, false);
                    GameObjectHelper.SetActiveSilent(Gou, false);
                }
                
            }

        }
    }
    public class SevenDaySignUIView : TowerBaseUIView
    {
        [AutoUIInject("Bg/Content/CloseBtn")]
        public EventTriggerListener CloseBtn;
        [AutoUIInject("Bg/Content/TenSign/SignBtn")]
        public EventTriggerListener TenSignBtn;
        [AutoUIInject("Bg/Content/SevenSign/SignBtn")]
        public EventTriggerListener SevenSignBtn;
        [AutoUIInject("Bg/Content/TenSign/DesBg/Text3")]
        public LinkImageText TenSignText;

        [AutoUIInject("Bg/Content/SevenSign/Day?", 1, 7)]
        public DaySignElement[] DayList;
        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            // Cleared for as long as this screen is open; OnHide restores it to true.
            Model.isShowRedCoinView = false;
            Init();
        }
        private void Init()
        {
            RefreshTenSign();
            RefreshSevenSign();
        }
        public void RefreshTenSign()
        {
            TenSignText.text = string.Format("已连续签到{0}/10天", Model.playerInfo.intData.cashSignDays);
            if(Model.playerInfo.intData.cashSignStatus == 1)//已签到
            {
                // Only the Button component is turned off here, not the EventTriggerListener that
                // the mediator maps to TenSignBtnEvent. The label switches between "signed" and
                // "sign".
                TenSignBtn.GetComponent<Button>().enabled = false;
                TenSignBtn.transform.Find("Text").GetComponent<Text>().text = "已签到";
            }
            else
            {
                TenSignBtn.GetComponent<Button>().enabled = true;
                TenSignBtn.transform.Find("Text").GetComponent<Text>().text = "签到";
            }
        }
        public void RefreshSevenSign()
        {
            // The seven-day button locks when today's sign is done or when all seven days are
            // reached. For example, 7 days with status 0 still locks it.
            if (Model.playerInfo.intData.redPackCoinSignStatus == 1 || Model.playerInfo.intData.redPackCoinSignDays>=7)//已签到
            {
                SevenSignBtn.GetComponent<Button>().enabled = false;
                SevenSignBtn.transform.Find("Text").GetComponent<Text>().text = "已签到";
            }
            else
            {
                SevenSignBtn.GetComponent<Button>().enabled = true;
                SevenSignBtn.transform.Find("Text").GetComponent<Text>().text = "签到";
            }

            for (int i=0;i<DayList.Length;i++)
            {
                // Days are passed 1-based, so DayList[0] draws day 1.
                DayList[i].Refresh(i+1);
            }
        }

        /// <summary>
        /// Checks run in this order: 10 or more days shows the queue prompt, then status 1 shows
        /// the already-signed prompt. Only when both pass is the video shown. Its first callback
        /// sets signState to 10 before sending SendTenDaySign.
        /// </summary>
        public void TenSignBtnEvent()
        {
            if(Model.playerInfo.intData.cashSignDays>=10)
            {
                Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("提现人数较多，排队申请中");
                return;
            }
            if (Model.playerInfo.intData.cashSignStatus==1)//已签到
            {
                Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("今日已签到");
                return;
            }
            Singleton<TowerModel>.Instance.ShowVideNormal(() => {
                Model.signState = 10;
                MessageManager.Instance.SendTenDaySign();
            },()=> { }, "tensignvideo");
        }

        /// <summary>
        /// Same flow for the seven-day track. Seven or more days shows the all-claimed prompt and
        /// status 1 shows the already-signed prompt. Otherwise the video's first callback sets
        /// signState to 7 and sends SendSevenDaySign.
        /// </summary>
        public void SevenSignBtnEvent()
        {
            if (Model.playerInfo.intData.redPackCoinSignDays >= 7)
            {
                Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("奖励已领取完毕");
                return;
            }
            if (Model.playerInfo.intData.redPackCoinSignStatus == 1)//已签到
            {
                Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("已签到");
                return;
            }
            Singleton<TowerModel>.Instance.ShowVideNormal(() => {
                Model.signState = 7;
                MessageManager.Instance.SendSevenDaySign();
            }, () => { }, "sevensignvideo");
        }
        public void CloseEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Close);
            Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIName);
        }

        protected override void OnHide()
        {
			base.OnHide();
            Model.isShowRedCoinView = true;
        }
    }
}
