/*
 * Exercises the red-envelope lottery screens end to end. It covers the home list of the day's
 * rounds, envelope progress and joining, the history of finished rounds, the winners banner, the
 * rules page and the once-a-day welcome. Helpers open the home view through the menu's box button
 * and return its list rows, block until the wall clock falls inside a round, and fetch the quest
 * running now. Tests compare round definitions and user quests, read from repositories through
 * StrangeIocUtils, against the texts in the view.
 */
using System;
using System.Linq;
using com.bribevex.Common;
using Mmo;
using Mmo.Data;
using RedLottery;
using UnityEngine;
using Xunit;
using Assert = Xunit.Assert;

namespace Game.Tests
{
    using static Game.Tests.Booted;

    // The red-envelope lottery: the day's rounds of Config/metadata-lottery, progress by collected envelopes.
    public class LotteryTests
    {
        const string Lottery = "ContextView/CanvasUI/LotteryView/", Home = Lottery + "_homeView/";

        static GameObject[] OpenHome()
        {
            // The short wait that follows lets the view build its rows before Children reads them.
            Booted.Do("click ContextView/CanvasUI/Menu/ScreenAdaption_Menu_DownLeft/BoxBtn");
            Booted.Do("wait 0.1");
            return Children(Home + "_questItemList");
        }

        // No round runs from the last one's end (23:59) to midnight: a test that needs one waits for the next day's first.
        static void AwaitARound()
        {
            Booted.Start();
            // Round definitions are read once; the loop only rechecks the clock against their
            // begin and end parts for today.
            RoundDef[] rounds = StrangeIocUtils.GetInstance<RoundDefRepository>().FindAll().ToArray();
            while (!rounds.Any(r => DateTime.Now >= DateTime.Today.AddTimePart(r.beginTimePart) && DateTime.Now < DateTime.Today.AddTimePart(r.endTimePart)))
            {
                // Sleeps in real time rather than running game frames, because the condition
                // depends on DateTime.Now, which only moves with the wall clock.
                System.Threading.Thread.Sleep(500);
            }
        }

        static UserQuest Running()
        {
            return StrangeIocUtils.GetInstance<UserQuestRepository>().FindOne(q => q.IsInRunningTimeNow);
        }

        [Fact]
        public void HomeListsTheDaysRoundsWithTheRunningOneByTheClock()
        {
            AwaitARound();
            GameObject[] rows = OpenHome();

            RoundDef[] rounds = StrangeIocUtils.GetInstance<RoundDefRepository>().FindAll().OrderBy(r => r.id).ToArray();
            // The running index uses the same window test as AwaitARound, and the rows are
            // expected in the same id order as the sorted rounds.
            int running = Array.FindIndex(rounds, r => DateTime.Now >= DateTime.Today.AddTimePart(r.beginTimePart) && DateTime.Now < DateTime.Today.AddTimePart(r.endTimePart));
            Assert.Equal(rounds.Length, rows.Length);
            // The running row's time text is the begin part, a dash, the end part, then the
            // in-progress suffix.
            Assert.Equal(rounds[running].beginTimePart + "-" + rounds[running].endTimePart + "正在进行", Text(rows[running], "_timeText"));
            Assert.Equal("t" + rounds[running].id + "h", Text(rows[running], "_roundText"));
            // The displayed ID is the numeric user id written in hexadecimal, so user 255 shows as
            // ff.
            Assert.Equal("我的ID:" + Convert.ToString(int.Parse(StrangeIocUtils.GetInstance<Model>().UserId), 16), Text(Home + "_userIdText"));
            Booted.Do("click " + Home + "_closeButton");
        }

        [Fact]
        public void EnvelopesRaiseTheRunningRoundKeptInPlayerPrefsUntilItCanBeJoined()
        {
            AwaitARound();
            // Single fails unless exactly one row carries the in-progress suffix.
            GameObject row = OpenHome().Single(r => Text(r, "_timeText").EndsWith("正在进行"));
            int progress = Running().progress;
            // Joining before progress is complete must be refused with the not-qualified tip, not
            // joined.
            if (!Running().IsProgressFinished)
            {
                Click(Find(row, "_joinButton"));
                Assert.Contains("您未达到参与条件", Tips());
            }

            CollectRedEnvelope();
            // Progress is read through a separately created repository rather than through
            // Running; if progress was 3, one envelope must make it 4.
            Assert.Equal(progress + 1, new DefaultRepositoryFactory().GetRepository<UserQuestResultRepository>().FindById(Running().id).progress);
            while (!Running().IsProgressFinished)
            {
                CollectRedEnvelope();
            }
            // A quest that is already joined skips the wait for the qualified text; otherwise that
            // text must appear within 1 second.
            Assert.True(Running().IsJoined || Booted.Until(() => Text(row, "_progressText") == "您已达成抽奖条件", 1));
            Click(Find(row, "_joinButton"));

            Assert.True(Booted.Until(() => Text(row, "_progressText") == "等待开奖", 1));
            Booted.Do("click " + Home + "_closeButton");
        }

        [Fact]
        public void HistoryListsMyJoinedFinishedRounds()
        {
            Booted.Start();
            DateTime day = DateTime.Today.AddDays(-1);
            RoundDef round = StrangeIocUtils.GetInstance<RoundDefRepository>().FindById(2);
            // Seeds a joined, fully progressed quest for round 2 dated yesterday, with its begin
            // and end times built from the round's parts on that day, so history has a finished
            // round to list.
            StrangeIocUtils.GetInstance<UserQuestResultRepository>().Save(new UserQuest
            {
                id = UserQuest.GenerateId(day, 2), questDate = day, roundDef = round, joinState = 1, progress = round.funcParam0,
                questBeginTime = day.AddTimePart(round.beginTimePart), questEndTime = day.AddTimePart(round.endTimePart),
            });
            OpenHome();

            Booted.Do("click " + Home + "_historyButton");
            Booted.Do("wait 0.1");

            GameObject first = Children(Lottery + "_historyView/_historyList")[0];
            // The reward amount is cast to int before the currency suffix is added, so 5.8 would
            // show as 5.
            Assert.Equal((int)round.rewardAmount + "元", Text(first, "_rewardCashText"));
            // The time text is the round's end on that day formatted as month, day and hour with
            // unit characters; an end at 23:59 shows hour 23.
            Assert.Equal(day.AddTimePart(round.endTimePart).ToString("MM月dd日HH时") + " 已开奖", Text(first, "_timeText"));
            Booted.Do("click " + Lottery + "_historyView/_closeButton");
            Booted.Do("click " + Home + "_closeButton");
        }

        [Fact]
        public void BannerShowsTheDaysWinnersOneEachFiveSeconds()
        {
            OpenHome();
            var winners = StrangeIocUtils.GetInstance<LotteryManager>().FindWinningUsers();
            Func<int, string> shown = i =>
            {
                string hex = Convert.ToString(winners[i].userId, 16);
                // Keeps the first two and the last hex characters and puts a star for each one
                // between. For example, hex 12345 shows as 12**5, wrapped in color tags before the
                // reward amount.
                return "恭喜<color='#ffe74b'>" + hex.Substring(0, 2) + new string('*', hex.Length - 3) + hex[^1] + "</color>获得<color='#ffe74b'>" + winners[i].questRewardAmount + "元红包</color>";
            };

            Assert.Equal(shown(0), Text(Home + "_noticeText"));
            // Waits up to 8 seconds, which covers the five-second rotation, for the text to
            // change; the next winner must then be shown.
            Assert.True(Booted.Until(() => Text(Home + "_noticeText") != shown(0), 8));
            Assert.Equal(shown(1), Text(Home + "_noticeText"));
            Booted.Do("click " + Home + "_closeButton");
        }

        [Fact]
        public void RulesShowTheRuleMessagesAndCloseToHome()
        {
            OpenHome();
            Booted.Do("click " + Home + "_ruleButton");

            Assert.Equal("活动规则", Text(Lottery + "_ruleView/_titleText"));
            Assert.StartsWith("每场领取足够的红包", Text(Lottery + "_ruleView/_bodyText"));
            Booted.Do("click " + Lottery + "_ruleView/_closeButton");
            // Closing the rules must return to the home view with it still active.
            Assert.True(Find(Home).activeSelf);
            Booted.Do("click " + Home + "_closeButton");
        }

        [Fact]
        public void WelcomeOpensOnceADayWhenTheEnvelopeBoxCloses()
        {
            const string close = "click ContextView/CanvasUI/NewMenu/BoxGiftUI/BoxGiftUICenter/UpCon/NewBoxCon/NewBoxBg/TimeShowCloseBtn";
            // 86401 seconds is one day plus one second, just past the once-a-day threshold.
            PlayerPrefs.SetInt("LastRedTime", StringUtils.GetTimeStamp() - 86401); // last shown a day ago
            do
            {
                CollectRedEnvelope();
            }
            while (Player.getTimes < 2);

            Booted.Do(close);
            Assert.True(Find(Lottery + "_welcomeView").activeSelf);
            // The welcome's close button starts hidden and appears after a delay, so the test
            // waits 2.1 s before clicking it.
            Assert.False(Find(Lottery + "_welcomeView/_closeButton").activeSelf);
            Booted.Do("wait 2.1");
            Booted.Do("click " + Lottery + "_welcomeView/_closeButton");
            CollectRedEnvelope();
            Booted.Do(close);
            // A second close on the same day must not reopen the welcome.
            Assert.False(Find(Lottery + "_welcomeView").activeSelf);
        }
    }
}
