using System;
using System.Collections.Generic;
using System.Linq;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    // The Ball2k popups as a player clicks them, with the stand-in server answering.
    public class PopupTests
    {
        const string Gift = "BoxGiftUI/ScreenAdaption_RedGiftUI_Center/Center/ADCon/";
        const string Got = "NewMenu/BoxGiftUI/BoxGiftUICenter/UpCon/NewBoxCon/NewBoxBg/";
        const string BoxIcon = "Menu/ScreenAdaption_Menu_LeftUpBox/BoxIconBtn";
        const string Tx = "BoxTxUI/ScreenAdaption_Triangle_Center/";

        internal static Model M { get { return Model.instance; } }
        internal static IEventDispatcher Game { get { return Find("TipsUI").GetComponents<TipsUIMediator>()[0].dispatcher; } }
        internal static GameObject Find(string path) { return Host.Commands.Find("ContextView/CanvasUI/" + path); }
        internal static string Text(string path) { return Find(path).GetComponent<Text>().text; }
        internal static void Click(string path) { Assert.Equal("", Booted.Do("click ContextView/CanvasUI/" + path)); }

        internal static void Click(GameObject target)
        {
            ExecuteEvents.Execute(target, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);
            Booted.Do("wait 0.1");
        }

        static void Open(int screen)
        {
            Booted.Start();
            Game.Dispatch("Menu_MoveToOtherScreen", new UICommandData(screen, true));
        }

        // The newest tip under a tips container, once its localized text is in.
        static string Tip(string container)
        {
            Transform con = Find(container).transform;
            Func<string> last = () => con.childCount == 0 ? "" : con.GetChild(con.childCount - 1).GetComponent<Text>().text;
            Assert.True(Booted.Until(() => last() != ""));
            return last();
        }

        // A combo as the board reports it: the server grants a red gift and its popup opens.
        static void ComboGift()
        {
            Booted.Start();
            M.redGift_RemoveBall_OnBatterNum = 5;
            Game.Dispatch("UIController_GetRedGiftReceiveInfo", RedGiftState.RemoveBall);
            Assert.True(Booted.Until(() => Find("BoxGiftUI").activeSelf));
        }

        // Clicks, then gives the server's open-gift reply; checks the balance took its amount.
        static ScBall_openBall OpenGift(Action click)
        {
            ScBall_openBall before = M.TriangleInfo;
            double balance = M.myEat.wallet.balance;
            click();
            Assert.True(Booted.Until(() => M.TriangleInfo != before));
            Assert.Equal(Math.Round(balance + M.TriangleInfo.redPacketAmount, 2), M.myEat.wallet.balance);
            return M.TriangleInfo;
        }

        [Fact]
        public void ComboRedGiftOpensAndOpeningShowsAmountAndNewBalance()
        {
            ComboGift();
            ScBall_openBall reply = OpenGift(() => Click(Gift + "BtnBg"));

            Assert.False(Find("BoxGiftUI").activeSelf);
            Assert.True(reply.giveUpFlag == 0 && reply.redPacketAmount > 0);
            Assert.Equal(reply.redPacketAmount + "元", Text(Got + "BoxLeftShowCon/ShowText"));
            Assert.Equal(M.myEat.wallet.balance.ToString("0.00"), Text(BoxIcon + "/NowCoinText"));
            Click(Got + "TimeShowCloseBtn");
        }

        [Fact]
        public void StayTimeGiftShowsTheCircleWhichOpensThePopup()
        {
            Booted.Start();
            GameObject circle = Find("Menu/ScreenAdaption_Menu_Center/CircleCon/CircleBtn");
            Assert.True(Booted.Until(() => circle.activeSelf && M.redGiftToke_StayTime != "", 40f));
            Click(circle);
            Assert.Equal(RedGiftState.StayTime, M.redGiftState);
            Assert.True(OpenGift(() => Click(Gift + "BtnBg")).redPacketAmount > 0);
            Click(Got + "TimeShowCloseBtn");
        }

        [Fact]
        public void GiveUpSendsGiveUpOrParksTheGiftOnTheBoxIcon()
        {
            ComboGift();
            GameSignalManager.getInstance().isShowWaitToTake = false;
            try
            {
                Booted.Do("wait 2.1");
                Assert.Equal(1, OpenGift(() => Click(Gift + "GiveUpText")).giveUpFlag);
            }
            finally
            {
                GameSignalManager.getInstance().isShowWaitToTake = true;
            }
            // With the waiting icon on (server switch 8003) the gift flies to the box icon for later.
            ComboGift();
            Booted.Do("wait 2.1");
            Click(Gift + "GiveUpText");
            Booted.Do("wait 1");
            Assert.False(Find("BoxGiftUI").activeSelf);
            Assert.Equal(0, OpenGift(() => Click(BoxIcon)).giveUpFlag);
            Click(Got + "TimeShowCloseBtn");
        }

        [Fact]
        public void WithdrawalChecksTermsBalanceAndFormThenSendsOrderAndListsHistory()
        {
            Booted.Start();
            while (M.myEat.wallet.balance < 0.3)
            {
                ComboGift();
                OpenGift(() => Click(Gift + "BtnBg"));
            }
            Click(BoxIcon);
            Assert.True(Booted.Until(() => Find("BoxTxUI").activeSelf));
            Transform options = Find(Tx + "WithdrawOptions/Scroll View/Viewport/Content").transform;
            Assert.Equal(5, options.childCount);

            Click(Tx + "UserRuleCon/RightBg");
            Click(Tx + "GetBtn");
            Assert.Equal("请先同意提现协议", Tip(Tx + "TipsCon"));
            Click(Tx + "UserRuleCon/RightBg");
            Click(options.GetChild(4).gameObject);
            Click(Tx + "GetBtn");
            Assert.Equal("余额不足", Tip(Tx + "TipsCon"));
            Click(options.GetChild(0).gameObject);
            Click(Tx + "GetBtn");
            Click(Tx + "InfoCon/SureBtn");
            Assert.Equal("请输入账号", Tip(Tx + "TipsCon"));
            string[] form = { "NumNum", "TrueName", "PhoneNum" }, typed = { "pay@example.com", "Li Lei", "1380013" };
            for (int i = 0; i < 3; i++)
            {
                Assert.Equal("", Booted.Do("type ContextView/CanvasUI/" + Tx + "InfoCon/DownBg/" + form[i] + " " + typed[i]));
            }
            Click(Tx + "InfoCon/SureBtn");
            Assert.Equal("请输入正确的手机号", Tip(Tx + "TipsCon"));
            Booted.Do("type ContextView/CanvasUI/" + Tx + "InfoCon/DownBg/PhoneNum 13800138000");
            double balance = M.myEat.wallet.balance;
            Click(Tx + "InfoCon/SureBtn");
            Assert.True(Booted.Until(() => Find(Tx + "GetSuccCon").activeSelf));
            Assert.StartsWith("W", Text(Tx + "GetSuccCon/CenterBg/YourOderNumText"));
            Assert.Equal("账号：pay@example.com", Text(Tx + "GetSuccCon/CenterBg/SmallNumNumText"));
            Assert.Equal(Math.Round(balance - 0.3, 2), M.myEat.wallet.balance);

            Click(Tx + "TriangleNumCon/TriangleHistory");
            const string History = "BoxTxUI/ScreenAdaption_Triangle_Center_History/HistooryCon/";
            Assert.True(Booted.Until(() => Find(History + "ValueBg/Scroll View/Viewport/Content").transform.childCount > 0));
            Click(History + "CloseBtn");
            for (int i = 0; i < 2; i++)
            {
                Click("BoxTxUI/ScreenAdaption_Triangle_LeftUp/BackBtn");
            }
            Assert.False(Find("BoxTxUI").activeSelf);
        }

        [Fact]
        public void KeyBoxOpensAtThreeKeysChestsGiveTableRewardsAndAdAddsKeys()
        {
            const string Key = "KeyBoxUI/ScreenAdaption_OverUI_Center/";
            Booted.Start();
            M.SetKeyBoxKeyNum(2);
            Game.Dispatch("Menu_ShowKeyBoxIcon", true);
            Game.Dispatch("Menu_FlyKeyBoxIcon");
            Assert.True(Find("KeyBoxUI").activeSelf);
            Booted.Do("wait 0.1");
            Transform chests = Find(Key + "Center/BoxCon/Scroll View/Viewport/Content").transform;
            string[] icons = { "TurnUI_ColorBall", "TurnUI_Bomb", "TurnUI_Coin" };
            for (int i = 0; i < 6; i++)
            {
                if (i == 3)
                {
                    Click(Key + "BtnCon/AdCon/AdBtn");
                }
                Assert.Equal(3 - i % 3, M.GetKeyBoxKeyNum());
                int[] before = { M.GetPropBall_Fuse(), M.GetPropBall_Bomb(), M.GetCoin() };
                Click(chests.GetChild(i).Find("Bg").gameObject);
                KeyBoxItem got = M.GetKeyBoxList()[i];
                int type = Array.IndexOf(icons, got.iconName) + 1;
                KeyBoxDef def = GameDefManager.INSTANCE.GetKeyBoxDefs().First(d => d.minCount <= i + 1 && i + 1 <= d.maxCount);
                Assert.Contains((type, got.num), new[] { (def.type1, def.number1), (def.type2, def.number2), (def.type3, def.number3) });
                Assert.Equal(before[type - 1] + got.num, new[] { M.GetPropBall_Fuse(), M.GetPropBall_Bomb(), M.GetCoin() }[type - 1]);
                Booted.Do("wait 0.6");
                Assert.Equal(got.num.ToString(), chests.GetChild(i).Find("Bg/ShowReward/NumText").GetComponent<Text>().text);
            }
            Click(Key + "BtnCon/AdCon/GiveUpBtn");
            Assert.False(Find("KeyBoxUI").activeSelf);
        }

        [Fact]
        public void LevelUpShowsTheLevelHidesTheRedGiftAndContinueCloses()
        {
            ComboGift();
            Open(UIName.LevleUPUI);
            Assert.False(Find("BoxGiftUI").activeSelf);
            Assert.Equal("Lv." + M.GetLevel(), Text("LevelUpUI/ScreenAdaption_LevelUpUI_Center/Viewport/LevelTipsText"));
            Click("LevelUpUI/ScreenAdaption_LevelUpUI_Center/Viewport/closeBtn");
            Assert.False(Find("LevelUpUI").activeSelf);
        }

        [Fact]
        public void OverShowsScoresThenContinuesOrRestartsTheBoard()
        {
            const string Over = "OverUI/ScreenAdaption_OverUI_Center/Viewport/";
            Booted.Start();
            M.isGameOverToOverUI = false;
            Open(UIName.OverUI);
            Click(Over + "SureUI/SureBtn");
            Assert.False(Find(Over + "SureUI").activeSelf);
            Assert.Equal(((float)M.myEat.wallet.moreXWithdrawalAmount).ToString(), Text(Over + "OverUI/UpCon/huodeTxt"));
            Click(Over + "OverUI/Btn");
            Assert.False(Find("OverUI").activeSelf);

            M.isGameOverToOverUI = true;
            Open(UIName.OverUI);
            Click(Over + "OverUI/restBtn");
            Assert.False(Find("OverUI").activeSelf);
            Assert.Equal((0, 1), (M.GetScore(), M.GetMission()));
        }

        [Fact]
        public void FullLevelGetShowsALocalizedTipThatFollowsTheLocaleAndGoOnCloses()
        {
            const string Full = "FullLevelNowCoinUI/ScreenAdaption_FullLevelNowCoinUI_Center/", Tips = "TipsUI/ScreenAdaption_TipsUI_Center/TipsCon";
            Open(UIName.FullLevelNowCoinUI);
            Click(Full + "GetBtn");
            Assert.Equal("还没有满级的球", Tip(Tips));
            Game.Dispatch("Setting_SetItemValueReq", new KeyValuePair<SettingItemType, object>(SettingItemType.SettingLocale, "en"));
            try
            {
                Assert.Equal("No ball at full level yet", Tip(Tips));
            }
            finally
            {
                Game.Dispatch("Setting_SetItemValueReq", new KeyValuePair<SettingItemType, object>(SettingItemType.SettingLocale, "zh-CN"));
            }
            Click(Full + "GoOnBtn");
            Assert.False(Find("FullLevelNowCoinUI").activeSelf);
        }
    }
}
