/*
 * Drives the Tower screens by clicking hierarchy paths, then checks the shown text against the
 * model singletons and the server's replies. Each test starts on the main screen and reads the
 * model values it needs before clicking. It then waits with Booted.Until wherever a server reply
 * or a timed effect must land first. Several tests undo what they changed, such as the settings
 * toggles, the free-claim count, the server clock or the wheel's daily count.
 */
using com.bribevex;
using com.bribevex.Common;
using com.bribevex.Context.Game.RedPacket;
using com.bribevex.Context.Game.Scene;
using com.bribevex.Context.Game.Tower;
using com.bribevex.Context.UI;
using com.bribevex.SDK;
using GameServerStandIn;
using Host;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using N = com.bribevex.Context.UI.UIDefine.Name;

namespace Game.Tests
{
    using static Game.Tests.Booted;

    // The Tower screens, clicked through the host against the stand-in server.
    public class TowerTests
    {
        /// <summary>
        /// Each prefix ends with a slash so a child name can be appended directly. Act nests under
        /// Main, so the activity buttons live in the TowerMain top bar.
        /// </summary>
        internal const string Main = "UIRoot/TowerMain/TowerMain/Top/", Act = Main + "Activity/", Red = "UIRoot/GetRedCoin/GetRedCoin/Bg/",
            Reward = "UIRoot/GetCoinReward/GetCoinReward/Bg/", Wallet = "UIRoot/Wallet/Wallet/", Paper = "UIRoot/GetPaperCoin/GetPaperCoin/Bg/",
            Wheel = "UIRoot/TurnTable/TurnTable/ContentPanel/";
        internal static TowerModel Tower => Singleton<TowerModel>.Instance;
        /// <summary>
        /// Coins is the red-packet coin balance the Tower screens show. Gold is the coin count of
        /// the global Model, which ClaimItem and the wheel pay into.
        /// </summary>
        internal static long Coins => Tower.playerInfo.longData.redPackCoin;
        static int Gold => global::Model.instance.GetCoin();

        [Fact]
        public void MainScreenShowsTheLoginStateAndItsSettingsPersist()
        {
            StartOnMain();
            // Both settings are read first so the assertions can expect their inverse, whatever
            // state earlier tests left.
            bool music = ManagerMediator.GameRecord.System.IsMusicOn;
            int shake = Tower.GetIsShake();
            Click(Main + "SettingBtn");
            Click(Main + "Setting/MusicBtn");
            Click(Main + "Setting/ShakeBtn");
            Open(N.TowerMain);
            Assert.Equal(!music, ManagerMediator.GameRecord.System.IsMusicOn);
            // A newly built GameRecord must report the flipped music flag too, not only the shared
            // instance.
            Assert.Equal(!music, new GameRecord().System.IsMusicOn);
            // Shake is a 0/1 flag, so 1 - shake is its toggle, looked for in the JSON under
            // BASE_INFO. For example, shake 1 expects "Isshoc":0.
            Assert.Contains("\"Isshoc\":" + (1 - shake), PlayerPrefs.GetString("BASE_INFO"));
            // Clicking both toggles again and closing the settings puts back what the test found.
            Click(Main + "Setting/MusicBtn");
            Click(Main + "Setting/ShakeBtn");
            Click(Main + "SettingBtn");

            var view = (TowerMainUIView)View(N.TowerMain);
            // The head icon arrives later, so the wait ends only once a sprite 132 wide is set.
            Assert.True(Booted.Until(() => view.HeadIcon.sprite != null && view.HeadIcon.sprite.rect.width == 132));
            Assert.Equal(Coins.ToString(), Text(Main + "MoneyNum/Value"));
            // The ratio is computed in the types GetCurExp and curLevelMaxExp return and then
            // cast, so it must match the view's own arithmetic exactly.
            Assert.Equal((float)(Tower.GetCurExp() / global::Model.instance.curLevelMaxExp), view.ExpBarValue.fillAmount);
            // Shown again with a sign-in to do, the sign-in screen comes up by itself.
            Assert.Equal(Tower.GetSignRedDotState(), view.SignRedDot.activeSelf);
            Assert.Equal(Tower.GetSignRedDotState(), IsOpen(N.SevenDaySign));
            // Closed through the UI signal so it does not stay over the main screen for the shop
            // click.
            Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(N.SevenDaySign);

            Click(Main + "ShopBtn/ShopBtnIcon");
            Assert.True(Find("ContextView/CanvasUI/NewShopUI").activeSelf);
            Click("ContextView/CanvasUI/NewShopUI/Bg/title/exit");
        }

        [Fact]
        public void EveryFifteenSecondsAVideoRedCoinIsOfferedThatTheVideoTriples()
        {
            StartOnMain();
            int packets = Tower.GetVideoRecRedNum();
            long coins = Coins;
            // After 15 seconds of game time, one more packet is counted on RedPackBtn and the
            // GetRedCoin popup shows its amount.
            Booted.Do("wait 15");
            Assert.Equal("x" + (packets + 1), Text(Act + "RedPackBtn/Text"));
            int amount = int.Parse(Text(Red + "Reward/Num"));
            Assert.InRange(amount, 3000, 4000);
            Click(Red + "ThreeRecBtn");
            Opened(N.GetCoinReward);
            // ThreeRecBtn pays three times the shown amount. For example, 3500 shown adds 10500
            // coins, and the reward text quotes 10500.
            Assert.Equal(coins + 3 * amount, Coins);
            Assert.Equal("获取<color=#FB4445>" + 3 * amount + "</color>", Text(Reward + "Text1"));
            // Claiming uses up the offered packet, so the count falls back to its value before the
            // wait.
            Assert.Equal("x" + packets, Text(Act + "RedPackBtn/Text"));
            Click(Reward + "RecBtn");
        }

        [Fact]
        public void FreeRedCoinIsOneOfFiveADayAndTheServerRecordsIt()
        {
            StartOnMain();
            int free = Tower.GetFreeRecRedNum();
            long coins = Coins;
            Click(Act + "RecRedBtn");
            int amount = int.Parse(Text(Red + "Reward/Num"));
            Assert.InRange(amount, 8000, 10000);
            Click(Red + "RecBtn");
            // The main balance label is updated right after RecBtn, before the server's record is
            // checked.
            Assert.Equal((coins + amount).ToString(), Text(Main + "MoneyNum/Value"));
            Assert.Equal("剩余" + (free - 1) + "次", Text(Act + "RecRedBtn/RemainNum/Text"));
            // The server's reply puts this claim first in the record list; Until waits for it.
            Assert.True(Booted.Until(() => Tower.redCoinRecrodArray.Count > 0 && Tower.redCoinRecrodArray[0].coin == amount));
            Click(Reward + "RecBtn");
            // Forcing the count to 0 shows the used-up prompt without spending real claims. The
            // count is then set to what the claim left, free - 1.
            Tower.SetFreeRecRedNum(0);
            Assert.Equal("今天次数已用完", PromptOf(Act + "RecRedBtn"));
            Tower.SetFreeRecRedNum(free - 1);
        }

        [Fact]
        public void SevenDaySignPaysItsDayAndTheServerRefusesASecondSign()
        {
            StartOnMain();
            const string Sign = "UIRoot/SevenDaySign/SevenDaySign/Bg/Content/SevenSign/";
            // Signed days plus one is today's day, so the first sign is day 1 and pays index 0 of
            // redPackCoinSignReward.
            int day = Tower.playerInfo.intData.redPackCoinSignDays + 1;
            long coins = Coins;
            Click(Act + "SignBtn");
            Click(Sign + "SignBtn");
            Opened(N.GetCoinReward);
            int reward = Tower.playerInfo.intListData.redPackCoinSignReward[day - 1];
            Assert.Equal(coins + reward, Coins);
            Assert.Equal("获取<color=#FB4445>" + reward + "</color>", Text(Reward + "Text1"));
            // Gou is the mark on that day's cell.
            Assert.True(Find(Sign + "Day" + day + "/Gou").activeSelf);
            Click(Reward + "RecBtn");
            Assert.Equal("已签到", PromptOf(Sign + "SignBtn"));
            // Sending the sign message directly skips the button. The server's refusal shows as
            // the prompt and the day count stays where the first sign left it.
            MessageManager.Instance.SendSevenDaySign();
            Assert.True(Booted.Until(() => Text("UIRoot/Prompt") == "今日次数已用完"));
            Assert.Equal(day, Tower.playerInfo.intData.redPackCoinSignDays);
            Click("UIRoot/SevenDaySign/SevenDaySign/Bg/Content/CloseBtn");
        }

        [Fact]
        public void ServerKeepsThePlayerOverARestartAndTheNextDaySignPaysTheNextDay()
        {
            StartOnMain();
            const string Sign = "UIRoot/SevenDaySign/SevenDaySign/Bg/Content/SevenSign/";
            // The port is kept so the server can come back where the client expects it.
            int day = Tower.playerInfo.intData.redPackCoinSignDays + 1, port = Scene.Server.Port;
            long coins = Coins;
            // The real clock is kept so the finally block can restore it.
            System.Func<System.DateTime> clock = GameServer.Clock;
            // The game logs in again, as at a new launch, once the server is back and on the next day.
            System.Action login = () =>
            {
                // The old main view is captured so the wait requires a new TowerMain view with its
                // mediator attached and no scene change in progress.
                UIView main = View(N.TowerMain);
                MessageManager.Instance.SendLoginMsg();
                Assert.True(Booted.Until(() => IsOpen(N.TowerMain) && View(N.TowerMain) != main
                    && View(N.TowerMain).GetComponents<TowerMainUIMediator>().Length > 0 && !Singleton<SceneModel>.Instance.IsChangeScene));
            };
            try
            {
                // Restarting the server checks that the player survives it. Moving the clock one
                // day on makes the next sign-in due.
                Scene.Server.Stop();
                Scene.Server.Start(port);
                GameServer.Clock = () => clock().AddDays(1);
                login();
                // Logging in changed nothing: coins and signed days are as before the restart.
                Assert.Equal(coins, Coins);
                Assert.Equal(day - 1, Tower.playerInfo.intData.redPackCoinSignDays);
                Click(Act + "SignBtn");
                Click(Sign + "SignBtn");
                Opened(N.GetCoinReward);
                Assert.Equal(day, Tower.playerInfo.intData.redPackCoinSignDays);
                // The next day pays its own entry, for example index 1 when the earlier sign was
                // day 1.
                Assert.Equal(coins + Tower.playerInfo.intListData.redPackCoinSignReward[day - 1], Coins);
                Click(Reward + "RecBtn");
                Click("UIRoot/SevenDaySign/SevenDaySign/Bg/Content/CloseBtn");
            }
            finally
            {
                // The clock goes back and the game logs in again, so later tests run on the real
                // date. The short wait lets the sign-in screen, if it opens by itself, be closed.
                GameServer.Clock = clock;
                login();
                Booted.Do("wait 0.1");
                Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(N.SevenDaySign);
            }
        }

        [Fact]
        public void ClaimItemRateButtonPaysTheTableRateAfterTheVideo()
        {
            StartOnMain();
            const string Ten = "UIRoot/ClaimItem/ClaimItem/ContentPanel/BottomPanel/ClaimBtnContainer/TenClaimBtn";
            int gold = Gold;
            // The claim screen opens for 100 gold in the ten-fold state.
            Open(N.ClaimItem, ItemType.GOLD, 100.0, ClaimState.TenRate);
            Assert.Equal("金币x100", Text("UIRoot/ClaimItem/ClaimItem/ContentPanel/ItemPanel/ItemNumImg/ItemNumTxt"));
            // The screen stays open right after the click, while the video runs, and then closes
            // by itself. Gold rises by 10 × 100 = 1000.
            Click(Ten);
            Assert.True(IsOpen(N.ClaimItem));
            Assert.True(Booted.Until(() => !IsOpen(N.ClaimItem)));
            Assert.Equal(gold + 1000, Gold);
        }

        [Fact]
        public void WalletFreeCollectIsTwentyfoldWithTheVideoAndVideosRaiseWealth()
        {
            StartOnMain();
            Click(Act + "WalletBtn");
            int free = Tower.playerInfo.intData.paperMoneyFreeCount;
            long money = Tower.playerInfo.longData.paperMoney;
            Click(Wallet + "Bottom/FreeBtn");
            Opened(N.GetPaperCoin);
            // got is what FreeBtn added straight away; the popup's button offers twenty times
            // that.
            long got = Tower.playerInfo.longData.paperMoney - money;
            Assert.Equal("领取 " + got * 20, Text(Paper + "RecBtn/Text"));
            Click(Paper + "RecBtn");
            Assert.True(Booted.Until(() => !IsOpen(N.GetPaperCoin)));
            // After the claim, the total is money + 20 × got. For example, with got 5 the balance
            // ends 100 above money, not 105.
            Assert.Equal(money + 20 * got, Tower.playerInfo.longData.paperMoney);
            // The label shows 2 minus the count read before the collect, for example 2 when it was
            // 0.
            Assert.Equal("今日剩余" + (2 - free) + "次", Text(Wallet + "Bottom/FreeBtn/Bg/Num"));

            money = Tower.playerInfo.longData.paperMoney;
            Click(Wallet + "Bottom/VideoBtn");
            Assert.True(Booted.Until(() => Tower.playerInfo.longData.paperMoney > money));
            // The wealth label's target is the next level's targetNum from the piggy-bank table.
            var next = ManagerMediator.DataManager.GetTableData<TableTemplatePiggyBankLevel>(Tower.playerInfo.intData.paperMoneyLevel + 1);
            Assert.Equal("财富：" + Tower.playerInfo.longData.paperMoney + "/" + next.targetNum, Text(Wallet + "Bg/TopContent/Progress/Money"));
            Click(Wallet + "Bg/CloseBtn");
        }

        [Fact]
        public void WorkCountsDownOnlineTimeAndItsPayCompletesThePlanTask()
        {
            StartOnMain();
            const string Job = "UIRoot/Work/Work/Bg/ScrollRect/Viewport/Content/WorkElement";
            Click(Act + "WalletBtn");
            Click(Wallet + "Bg/TopContent/WorkBtn");
            long money = Tower.playerInfo.longData.paperMoney;
            Click(Job + "0/WorkBtn");
            // taskList[4].time is non-empty while a job runs; Until waits for the server to start
            // it.
            Assert.True(Booted.Until(() => Tower.playerInfo.taskList[4].time != ""));
            Booted.Do("wait 2");
            // Two seconds in, the first job shows 58 seconds left, so it lasts one minute.
            Assert.Equal("发传单 (00:00:58)", Text(Job + "0/Con"));
            // While one job runs, another job's button only prompts.
            Assert.Equal("正在打工中", PromptOf(Job + "1/WorkBtn"));
            // The remaining 58 seconds finish the job, and its button then opens the pay popup.
            Booted.Do("wait 58");
            Click(Job + "0/WorkBtn");
            Opened(N.GetPaperCoin);
            Booted.Do("wait 3");
            Click(Paper + "CloseBtn");
            // Closing the popup ends the job: time is cleared and 50 paper money is added.
            Assert.True(Booted.Until(() => Tower.playerInfo.taskList[4].time == ""));
            Assert.Equal(money + 50, Tower.playerInfo.longData.paperMoney);
            Click("UIRoot/Work/Work/Bg/CloseBtn");
            Click(Wallet + "Bg/TopContent/PlanBtn");
            Booted.Do("wait 0.1");
            // The finished job fills the first plan task, 1 of 1.
            Assert.Equal("1/1", Text("UIRoot/Plan/Plan/Bg/ScrollRect/Viewport/Content/PlanElement1/WorkBtn/Text"));
            Click("UIRoot/Plan/Plan/Bg/CloseBtn");
            Click(Wallet + "Bg/CloseBtn");
        }

        // One spin after its video, until the wheel stops: the prize of the slice it shows.
        static TableTemplateTurntable Spin(TurntableData data)
        {
            int daily = data.dailyCount;
            Click(Wheel + "BottomPanel/DrawBtn");
            // The spin counts only once the video has run, so the wait is on dailyCount and not on
            // the click.
            Assert.True(Booted.Until(() => data.dailyCount > daily));
            // The extra half second lets the wheel come to rest before its angle is read.
            Booted.Do("wait 0.5");
            Assert.Equal(daily + 1, data.dailyCount);
            float angle = Find(Wheel + "TurnTablePanel/CenterPoint").transform.eulerAngles.z;
            // Eight 45° slices map to table ids 1 to 8. For example, 92° rounds to 2 and gives id
            // 3, while 358° rounds to 8, wraps to 0 and gives id 1.
            return ManagerMediator.DataManager.GetTableData<TableTemplateTurntable>(Mathf.RoundToInt(angle / 45) % 8 + 1);
        }

        [Fact]
        public void WheelPaysTheSliceItStopsOnAndEveryThirdSpinIsARedPacketUntilTheDailyLimit()
        {
            StartOnMain();
            TurntableData data = Singleton<ActivityModel>.Instance.localActivityData.turntableData;
            Open(N.TurnTable);
            // totalCount 1 makes this spin not a third one, so it must not land on the red packet
            // (itemId 2).
            data.totalCount = 1;
            int gold = Gold;
            TableTemplateTurntable prize = Spin(data);
            Assert.NotEqual(2, prize.itemId);
            // Gold grows by the slice's table count multiplied by Tower.ctx.
            Assert.Equal(gold + prize.count * Tower.ctx, Gold);
            Assert.Equal("今日剩余" + (ActivityModel.TURNTABLE_TIME_LIMIT - data.dailyCount) + "次", Text(Wheel + "BottomPanel/TipText"));
            // Closes the ClaimItem popup the prize opened.
            Click("UIRoot/ClaimItem/ClaimItem/ContentPanel/BottomPanel/ClaimBtnContainer/HasClaimedBtn");

            // Every third spin, while the red-packet server holds one, lands on a red packet; its popup
            // (opened anew, then shown again) tells the balance after it.
            RedPacketModel packets = Singleton<RedPacketModel>.Instance;
            for (int i = 0; i < 2; i++)
            {
                // Up to 20 seconds are allowed for the red-packet side to hold a packet again.
                Assert.True(Booted.Until(() => packets.IsHaveRedCash, 20));
                // Setting totalCount to 3 makes the next spin a third spin.
                data.totalCount = 3;
                float money = packets.PlayerMoney;
                Assert.Equal(2, Spin(data).itemId);
                Assert.True(packets.PlayerMoney > money);
                Assert.Equal("余额：" + packets.PlayerMoney + "元", Text("UIRoot/RedPacketMain/RedPacketMain/Panel/OpenedPanel/MoneyNum"));
                Click("UIRoot/RedPacketMain/RedPacketMain/Panel/OpenedPanel/CloseBtn");
            }

            int spins = data.dailyCount;
            // dailyCount is pushed to the limit only to see the refusal prompt, then set back.
            data.dailyCount = ActivityModel.TURNTABLE_TIME_LIMIT;
            Assert.Equal("今日次数已达上限", PromptOf(Wheel + "BottomPanel/DrawBtn"));
            data.dailyCount = spins;
            Click(Wheel + "TitlePanel/CloseBtn");
        }

        [Fact]
        public void EndAndReStartShowTheBoard()
        {
            StartOnMain();
            // UIRoot/End is also the End layer's template canvas: the screen is clicked from its view.
            Open(N.End);
            var end = (EndUIView)View(N.End);
            // The End screen's number is the current level.
            Assert.Equal(Tower.GetLevel() + "", end.Num.text);
            ExecuteEvents.Execute(end.ContinueBtn.gameObject, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);
            Open(N.ReStart);
            // ReStart shows the mission number, and its close button must leave neither screen
            // open.
            Assert.Equal(Tower.getMission() + "", Text("UIRoot/ReStart/ReStart/Bg/Level/Num"));
            Click("UIRoot/ReStart/ReStart/CloseBtn");
            Assert.False(IsOpen(N.End) || IsOpen(N.ReStart));
        }
    }
}
