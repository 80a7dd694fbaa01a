/*
 * Drives the popups a player meets on the board by clicking their UI paths. It covers a red gift
 * opened from a combo or the stay-time circle, a gift given up and later opened from the box icon,
 * and the withdrawal screen with its terms, balance and form checks. It also covers the key box,
 * whose chests pay out table rewards. Helpers force a combo gift, open a gift and check the
 * balance grew by the reply's amount, and read the newest tip once it has text. Replies arrive
 * asynchronously, so tests wait on model changes with Booted.Until.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    using static Game.Tests.Booted;

    // The Ball2k popups as a player clicks them, with the stand-in server answering.
    public class PopupTests
    {
        internal const string CanvasUI = "ContextView/CanvasUI/";
        const string Gift = CanvasUI + "BoxGiftUI/ScreenAdaption_RedGiftUI_Center/Center/ADCon/";
        const string Got = CanvasUI + "NewMenu/BoxGiftUI/BoxGiftUICenter/UpCon/NewBoxCon/NewBoxBg/";
        const string BoxIcon = CanvasUI + "Menu/ScreenAdaption_Menu_LeftUpBox/BoxIconBtn";
        const string Tx = CanvasUI + "BoxTxUI/ScreenAdaption_Triangle_Center/";

        // The newest tip under a tips container, once its localized text is in.
        static string Tip(string container)
        {
            Transform con = Find(container).transform;
            // An empty container reads as empty text, so Until keeps waiting until a tip with text
            // exists.
            Func<string> last = () => con.childCount == 0 ? "" : con.GetChild(con.childCount - 1).GetComponent<Text>().text;
            Assert.True(Booted.Until(() => last() != ""));
            return last();
        }

        // A combo as the board reports it: the server grants a red gift and its popup opens.
        static void ComboGift()
        {
            Booted.Start();
            // Sets the RemoveBall batter count to 5 before dispatching the receive-info event with
            // the RemoveBall state.
            Model.redGift_RemoveBall_OnBatterNum = 5;
            Game.dispatcher.Dispatch("UIController_GetRedGiftReceiveInfo", RedGiftState.RemoveBall);
            Assert.True(Booted.Until(() => Find(CanvasUI + "BoxGiftUI").activeSelf));
        }

        // Clicks, then gives the server's open-gift reply; checks the balance took its amount.
        static ScBall_openBall OpenGift(Action click)
        {
            // Each open-gift reply replaces TriangleInfo, so a change from the saved value marks
            // the reply's arrival.
            ScBall_openBall before = Model.TriangleInfo;
            double balance = Model.myEat.wallet.balance;
            click();
            Assert.True(Booted.Until(() => Model.TriangleInfo != before));
            // The sum is rounded to 2 decimals, so 0.15 plus 0.07 must read 0.22 exactly, not
            // 0.22000000000000003.
            Assert.Equal(Math.Round(balance + Model.TriangleInfo.redPacketAmount, 2), Model.myEat.wallet.balance);
            return Model.TriangleInfo;
        }

        [Fact]
        public void ComboRedGiftOpensAndOpeningShowsAmountAndNewBalance()
        {
            ComboGift();
            ScBall_openBall reply = OpenGift(() => Click(Gift + "BtnBg"));

            Assert.False(Find(CanvasUI + "BoxGiftUI").activeSelf);
            Assert.True(reply.giveUpFlag == 0 && reply.redPacketAmount > 0);
            // The got panel shows the amount with the yuan suffix, and the box icon shows the
            // balance with two decimals, so 0.5 shows as 0.50.
            Assert.Equal(reply.redPacketAmount + "元", Text(Got + "BoxLeftShowCon/ShowText"));
            Assert.Equal(Model.myEat.wallet.balance.ToString("0.00"), Text(BoxIcon + "/NowCoinText"));
            Click(Got + "TimeShowCloseBtn");
        }

        [Fact]
        public void StayTimeGiftShowsTheCircleWhichOpensThePopup()
        {
            Booted.Start();
            GameObject circle = Find(CanvasUI + "Menu/ScreenAdaption_Menu_Center/CircleCon/CircleBtn");
            // The stay-time gift takes a while to appear, so this waits up to 40 seconds for the
            // circle and a non-empty token.
            Assert.True(Booted.Until(() => circle.activeSelf && Model.redGiftToke_StayTime != "", 40f));
            Click(circle);
            Assert.Equal(RedGiftState.StayTime, Model.redGiftState);
            Assert.True(OpenGift(() => Click(Gift + "BtnBg")).redPacketAmount > 0);
            Click(Got + "TimeShowCloseBtn");
        }

        [Fact]
        public void GiveUpParksTheGiftOnTheBoxIconWhichOpensItLater()
        {
            // With the waiting icon on (server switch 8003) the gift flies to the box icon for later.
            ComboGift();
            // The give-up text is clicked only after 2.1 s. The following one-second wait lets the
            // gift reach the box icon before the popup is checked.
            Booted.Do("wait 2.1");
            Click(Gift + "GiveUpText");
            Booted.Do("wait 1");
            Assert.False(Find(CanvasUI + "BoxGiftUI").activeSelf);
            // Opening from the box icon must still yield a reply with giveUpFlag 0, and OpenGift
            // checks that the balance grew.
            Assert.Equal(0, OpenGift(() => Click(BoxIcon)).giveUpFlag);
            Click(Got + "TimeShowCloseBtn");
        }

        [Fact]
        public void WithdrawalChecksTermsBalanceAndFormThenSendsOrderAndListsHistory()
        {
            Booted.Start();
            // Gifts are opened until the balance covers the 0.3 that the first withdrawal option
            // later deducts.
            while (Model.myEat.wallet.balance < 0.3)
            {
                ComboGift();
                OpenGift(() => Click(Gift + "BtnBg"));
            }
            Click(BoxIcon);
            // The wallet's reply comes on a worker thread and is handled within the wait.
            Booted.Do("wait 0.1");
            Assert.True(Find(CanvasUI + "BoxTxUI").activeSelf);
            Transform options = Find(Tx + "WithdrawOptions/Scroll View/Viewport/Content").transform;
            // Exactly five withdrawal options must be listed.
            Assert.Equal(5, options.childCount);

            // The terms toggle starts agreed, so this first click unticks it and the draw is
            // refused for the terms; the next click ticks it again.
            Click(Tx + "UserRuleCon/RightBg");
            Click(Tx + "GetBtn");
            Assert.Equal("请先同意提现协议", Tip(Tx + "TipsCon"));
            Click(Tx + "UserRuleCon/RightBg");
            // The last option exceeds the balance and gets the insufficient-balance tip; the first
            // option, 0.3, is then chosen.
            Click(options.GetChild(4).gameObject);
            Click(Tx + "GetBtn");
            Assert.Equal("余额不足", Tip(Tx + "TipsCon"));
            Click(options.GetChild(0).gameObject);
            Click(Tx + "GetBtn");
            // Confirming the empty form must first ask for an account.
            Click(Tx + "InfoCon/SureBtn");
            Assert.Equal("请输入账号", Tip(Tx + "TipsCon"));
            string[] form = { "NumNum", "TrueName", "PhoneNum" }, typed = { "pay@example.com", "Li Lei", "1380013" };
            for (int i = 0; i < 3; i++)
            {
                // Do returns an empty string when typing into the field succeeds.
                Assert.Equal("", Booted.Do("type " + Tx + "InfoCon/DownBg/" + form[i] + " " + typed[i]));
            }
            Click(Tx + "InfoCon/SureBtn");
            // A 7-digit phone is rejected; the 11-digit number typed next passes.
            Assert.Equal("请输入正确的手机号", Tip(Tx + "TipsCon"));
            Booted.Do("type " + Tx + "InfoCon/DownBg/PhoneNum 13800138000");
            double balance = Model.myEat.wallet.balance;
            Click(Tx + "InfoCon/SureBtn");
            Assert.True(Booted.Until(() => Find(Tx + "GetSuccCon").activeSelf));
            // The order number must start with W, and the account line must echo the typed
            // account.
            Assert.StartsWith("W", Text(Tx + "GetSuccCon/CenterBg/YourOderNumText"));
            Assert.Equal("账号：pay@example.com", Text(Tx + "GetSuccCon/CenterBg/SmallNumNumText"));
            // The order deducts 0.3 from the saved balance, rounded to cents.
            Assert.Equal(Math.Round(balance - 0.3, 2), Model.myEat.wallet.balance);

            Click(Tx + "TriangleNumCon/TriangleHistory");
            const string History = CanvasUI + "BoxTxUI/ScreenAdaption_Triangle_Center_History/HistooryCon/";
            Assert.True(Booted.Until(() => Find(History + "ValueBg/Scroll View/Viewport/Content").transform.childCount > 0));
            Click(History + "CloseBtn");
            // Back must be pressed twice before BoxTxUI is inactive.
            for (int i = 0; i < 2; i++)
            {
                Click(CanvasUI + "BoxTxUI/ScreenAdaption_Triangle_LeftUp/BackBtn");
            }
            Assert.False(Find(CanvasUI + "BoxTxUI").activeSelf);
        }

        [Fact]
        public void KeyBoxOpensWhenClearedLevelsBringTheThirdKeyChestsGiveTableRewardsAndAdAddsKeys()
        {
            const string Key = CanvasUI + "KeyBoxUI/ScreenAdaption_OverUI_Center/";
            // A level cleared shows the key; the next goal ball collects it. The third key opens the box.
            FreshBoard();
            // Each pass places a ball one id below the current mission's goal ball and merges it,
            // then waits 6 s for the result. The box must open within 4 passes.
            for (int goals = 0; !Find(CanvasUI + "KeyBoxUI").activeSelf; goals++)
            {
                Assert.True(goals < 4);
                MergeInto(Place(GameDefManager.INSTANCE.GetMissionDef(Model.GetMission()).GoalBallId - 1, 0.6f));
                Booted.Do("wait 6");
            }
            Transform chests = Find(Key + "Center/BoxCon/Scroll View/Viewport/Content").transform;
            string[] icons = { "TurnUI_ColorBall", "TurnUI_Bomb", "TurnUI_Coin" };
            // Six chests are opened. Keys run 3, 2, 1, then the ad click before the fourth chest
            // adds three more, so they run 3, 2, 1 again.
            for (int i = 0; i < 6; i++)
            {
                if (i == 3)
                {
                    Click(Key + "BtnCon/AdCon/AdBtn");
                }
                Assert.Equal(3 - i % 3, Model.GetKeyBoxKeyNum());
                int[] before = { Model.GetPropBall_Fuse(), Model.GetPropBall_Bomb(), Model.GetCoin() };
                Click(chests.GetChild(i).Find("Bg").gameObject);
                KeyBoxItem got = Model.GetKeyBoxList()[i];
                // The icon name's position in icons gives the reward type, 1 fuse ball, 2 bomb or
                // 3 coin, the same order as before.
                int type = Array.IndexOf(icons, got.iconName) + 1;
                // Uses the definition whose count range holds the chest's 1-based number; the
                // fourth chest needs minCount ≤ 4 ≤ maxCount.
                KeyBoxDef def = GameDefManager.INSTANCE.GetKeyBoxDefs().First(d => d.minCount <= i + 1 && i + 1 <= d.maxCount);
                Assert.Contains((type, got.num), new[] { (def.type1, def.number1), (def.type2, def.number2), (def.type3, def.number3) });
                // Only the counter of the granted type must grow, and by exactly the reward.
                Assert.Equal(before[type - 1] + got.num, new[] { Model.GetPropBall_Fuse(), Model.GetPropBall_Bomb(), Model.GetCoin() }[type - 1]);
                Booted.Do("wait 0.6");
                // The 0.6 s wait lets the chest reveal its number, which must equal the granted
                // amount.
                Assert.Equal(got.num.ToString(), chests.GetChild(i).Find("Bg/ShowReward/NumText").GetComponent<Text>().text);
            }
            Click(Key + "BtnCon/AdCon/GiveUpBtn");
            // Giving up must close the key box.
            Assert.False(Find(CanvasUI + "KeyBoxUI").activeSelf);
            CloseScreens();
        }
    }
}
