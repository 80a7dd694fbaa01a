/*
 * Drives the running game through its activity screens by clicking UI paths and waiting, then
 * checks the screens against the live singleton models (ActivityModel, the base info's coins, the
 * saved broadcast index). The phone-chip test signs in by video, spends every free spin, and then
 * buys one more spin by video. The server-gift test raises the player's level for a while and
 * restores it in a finally block, so the later steps run at the real level. The broadcast test
 * sets the marquee's start row and timer, then counts seconds against the notice table's order.
 */
using System;
using com.bribevex;
using com.bribevex.Activity;
using com.bribevex.Common;
using com.bribevex.Context.Game.Activity;
using com.bribevex.Context.Game.GuangBo;
using com.bribevex.Context.Game.Tower;
using com.bribevex.Context.UI;
using com.bribevex.SDK;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    using static Game.Tests.Booted;

    // The activities (phone chips, server gift, wheel icon) and the marquee.
    public class ActivityTests
    {
        // The activity icons on the main screen.
        const string Icons = "UIRoot/TowerMain/TowerMain/ActivityButtons/";
        const string Chip = "UIRoot/ChipMain/ChipMain/Panel/Activity/Viewport/Content/";
        const string Gift = "UIRoot/ServerGift/ServerGift/Panel/";

        /// <summary>
        /// Each call reads ActivityModel's current data, so a read after a click sees the update
        /// and never a stale copy.
        /// </summary>
        static PhoneChipLocalData Local { get { return Singleton<ActivityModel>.Instance.localActivityData.phoneChipLocalData; } }
        static PhoneChipServerData Server { get { return Singleton<ActivityModel>.Instance.serverActivityData.phoneChipServerData; } }
        /// <summary>
        /// True once the server's last sign-in time falls on today by the game's own time manager.
        /// </summary>
        static bool SignedToday { get { return ManagerMediator.SystemTimeManager.IsToday(Server.phoneSignMs); } }

        // A spin: the server's draw turns the wheel; its prize is paid and shown on ClaimItem.
        static void Spin()
        {
            // The listener captures the draw the server sent, so the expected payout can be worked
            // out from the draw itself. It is removed once the prize screen is open, so listeners
            // do not pile up over repeated spins.
            GCPhoneDraw draw = null;
            Action<GCPhoneDraw> take = gc => draw = gc;
            Singleton<ActivitySignalManager>.Instance.ViewSignalManager.StartChipTurnSignal.AddListener(take);
            // Totals taken before the click. Phone and red chips are summed, so the check below
            // does not depend on which kind the prize adds to.
            int chips = Server.phoneChip + Server.redChip, coins = global::Model.instance.baseInfo.Coin;
            Click(Chip + "Lottery/StartTurn");
            // The prize screen is given up to 8 s to open after the wheel starts.
            Assert.True(Booted.Until(() => IsOpen(UIDefine.Name.ClaimItem), 8f));
            Singleton<ActivitySignalManager>.Instance.ViewSignalManager.StartChipTurnSignal.RemoveListener(take);
            Booted.Do("wait 0.1");
            // The table's slots 2, 4, 6, 8 hold chips, the others coins (PHONE_COIN 100 each).
            int chip = draw.pos % 2 == 0 ? draw.rewardNum : 0;
            Assert.Equal(chips + chip, Server.phoneChip + Server.redChip);
            Assert.Equal(coins + (draw.rewardNum - chip) * 100, global::Model.instance.baseInfo.Coin);
            Click("UIRoot/ClaimItem/ClaimItem/ContentPanel/TitlePanel/CloseBtn");
            Assert.True(Booted.Until(() => !IsOpen(UIDefine.Name.ClaimItem)));
        }

        [Fact]
        public void PhoneChipSignsByVideoSpinsFreeThenByVideoAndTheIconCountsWhatIsLeft()
        {
            Booted.Start();
            // Free draws left, plus one while today's sign-in is still open, as the icon's text.
            // Example: 2 draws and not yet signed in gives "3".
            Func<string> count = () => (Local.haveChouJiangTimes + (SignedToday ? 0 : 1)).ToString();
            Assert.Equal(count(), Text(Icons + "PhoneChip/numTxt"));
            Click(Icons + "PhoneChip");

            // Today's sign-in by video marks the first day taken and credits its coins.
            Assert.False(SignedToday);
            // The video counter and coins before the sign-in. The video counter must rise by
            // exactly one.
            int videos = Videos, coins = global::Model.instance.baseInfo.Coin;
            Assert.Equal("金币x100", Text(Chip + "DailySign/Matters/Matter0/Name/Value"));
            Click(Chip + "DailySign/QianDao");
            Assert.True(Booted.Until(() => Server.phoneSignDay == 1, 5f));
            Assert.Equal(videos + 1, Videos);
            Assert.Equal("已领取", Text(Chip + "DailySign/Matters/Matter0/Name/Value"));
            Assert.Equal(coins + 100, global::Model.instance.baseInfo.Coin);
            Assert.False(Find(Chip + "DailySign/QianDao").activeSelf);
            Assert.Equal(count(), Text(Icons + "PhoneChip/numTxt"));

            // The free spins, then one by video.
            while (Local.haveChouJiangTimes > 0)
            {
                Spin();
            }
            Assert.Equal("看视频抽奖", Text(Chip + "Lottery/StartTurn/Value"));
            videos = Videos;
            // With no free spins left, the button offers a video, and this spin must cost exactly
            // one.
            Spin();
            Assert.Equal(videos + 1, Videos);
            // After signing in and spending every spin, the icon shows 0 and loses its red dot.
            Assert.Equal("0", Text(Icons + "PhoneChip/numTxt"));
            Assert.False(Find(Icons + "PhoneChip/redDot").activeSelf);
            Click("UIRoot/ChipMain/ChipMain/Panel/Close");
        }

        [Fact]
        public void ServerGiftOpensFromFloorFiveUpToTheDayEnteredAndTheWheelIconOpensTheWheel()
        {
            Booted.Start();
            Click(Icons + "Turntable");
            Assert.True(IsOpen(UIDefine.Name.TurnTable));
            Click("UIRoot/TurnTable/TurnTable/ContentPanel/TitlePanel/CloseBtn");
            Assert.True(Booted.Until(() => !IsOpen(UIDefine.Name.TurnTable)));

            BaseInfo info = global::Model.instance.baseInfo;
            int level = info.Level;
            // The level is raised to exactly the opening level. The finally block puts the saved
            // level back even when an assertion throws.
            info.Level = ActivityModel.SERVER_GIFT_OPEN_LEVEL;
            try
            {
                // The icons are rebuilt for the new level, which lights the gift's red dot.
                Singleton<ActivitySignalManager>.Instance.ViewSignalManager.InitActivityIconSignal.Dispatch();
                Assert.True(Find(Icons + "ServerGift/redDot").activeSelf);
                Click(Icons + "ServerGift");
                // Days up to the one entered open; the next is locked.
                int next = Singleton<ActivityModel>.Instance.localActivityData.serverGiftState.playerEnteredDay + 1;
                Assert.Equal("第1天", Text(Gift + "Days/Day1/Text"));
                Click(Gift + "Days/Day" + next);
                Assert.Equal("第" + next + "天开启", Text("UIRoot/Prompt"));
                Click(Gift + "Back");
                Assert.False(IsOpen(UIDefine.Name.ServerGift));
            }
            finally
            {
                info.Level = level;
            }
            // Back at the saved level, the icon gives the lock prompt. This holds only while that
            // level is below the opening level.
            Click(Icons + "ServerGift");
            Assert.Equal("到达5层解锁", Text("UIRoot/Prompt"));
        }

        [Fact]
        public void BroadcastPlaysTheTableNoticesInTurnAndAScreenShownStopsIt()
        {
            Booted.Start();
            Text column = Singleton<UIModel>.Instance.GuangBoColumn.TouchComponent<Text>();
            // A screen shown stops the notice that plays, else starts the marquee 5 s later: two shows start it.
            // (The main screen's red-coin popup, a screen shown every 15 s of play, is held off meanwhile.)
            Singleton<TowerModel>.Instance.curTime = 0;
            // The marquee starts from the table's first row.
            Singleton<GuangBoModel>.Instance.DefaultGuangBoInfoIndex = 0;
            Click(Icons + "PhoneChip");
            Click(Icons + "PhoneChip");
            // 5.5 s, just past the 5 s delay, so the first row is showing.
            Booted.Do("wait 5.5");
            Assert.True(column.gameObject.activeSelf);
            Assert.Equal("欢迎来到游戏，合成大球领红包！", column.text);
            // Shown 5 s, hidden 3 s, then the next row; the place is saved.
            Booted.Do("wait 5");
            Assert.False(column.gameObject.activeSelf);
            Booted.Do("wait 3");
            Assert.Equal("每天签到可领取手机碎片", column.text);
            // The saved index points past the row now shown, so a restart continues from the next
            // one.
            Assert.Equal(2, UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Role.DefaultGuangBoInfoIndex);
            // Showing a screen again hides the notice in mid-play.
            Click(Icons + "PhoneChip");
            Assert.False(column.gameObject.activeSelf);
            Click("UIRoot/ChipMain/ChipMain/Panel/Close");
        }
    }
}
