/*
 * Boots the game and checks three foundation services. The first is a task queue that finishes
 * only once its condition turns true and reports progress as a fraction. The second is the prompt
 * layer, where a later prompt cancels the earlier one's pending hide. The third is the system time
 * manager, whose IsToday judges days by the server clock. Each test calls Booted.Start first and
 * advances simulated frames with Booted.Do and Booted.Until.
 */
using System;
using com.bribevex;
using com.bribevex.Common;
using com.bribevex.Context.UI;
using com.bribevex.SDK;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class FoundationTests
    {
        [Fact]
        public void QueueMadeAsLoadSceneCommandMakesItEndsOnlyOnceItsConditionHolds()
        {
            Booted.Start();
            bool started = false, ready = false, done = false;
            // The task's start action sets started and its condition reads ready; the two null
            // arguments and the trailing 0 are passed as they stand.
            TaskQueue queue = ManagerMediator.TaskQueueManager.Create()
                .AddTaskQueue(() => started = true, null, null, () => ready, 0);
            queue.Start(() => done = true);

            // The start action runs inside Start itself, so started is already true before any
            // frame has advanced.
            Assert.True(started);
            Booted.Do("wait 1");
            // After a simulated second with the condition still false, the queue must not have
            // finished and its progress must not have crept above 0.
            Assert.False(done);
            Assert.Equal(0f, queue.ProcessedPercent);
            ready = true;
            // Until polls for at most 1 second, so the queue must notice ready and call the
            // completion callback within that window.
            Assert.True(Booted.Until(() => done, 1f));
            Assert.Equal(1f, queue.ProcessedPercent);
        }

        [Fact]
        public void SecondPromptCancelsTheFirstOnesHideThroughStopGroup()
        {
            Booted.Start();
            // The prompt object is fetched from the End sorting layer once, so every assertion
            // watches the same instance.
            GameObject prompt = Singleton<UIModel>.Instance.GetLayerObject(SortingLayerType.End, "Prompt");

            Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("first");
            Booted.Do("wait 1.5");
            Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("second");
            // The first prompt's hide (due at 2 s) was in the same group and is cancelled.
            Booted.Do("wait 1");
            Assert.True(prompt.activeSelf);
            Assert.Equal("second", prompt.GetComponent<Text>().text);
            // By 3.6 s the second prompt's own hide, due 2 s after its dispatch at 1.5 s, has run,
            // so the layer must now be inactive.
            Booted.Do("wait 1.1");
            Assert.False(prompt.activeSelf);
        }

        [Fact]
        public void TodayFollowsTheServerClockNotTheLocalOne()
        {
            Booted.Start();
            SystemTimeManager time = ManagerMediator.SystemTimeManager;
            long before = time.ServerTime;
            long noon = new DateTimeOffset(new DateTime(2031, 6, 10, 12, 0, 0, DateTimeKind.Local)).ToUnixTimeMilliseconds();
            try
            {
                time.ServerTime = noon;
                Booted.Do("wait 2");
                // After 2 simulated seconds the assigned server time must have advanced by about
                // 2000 ms, give or take 100 ms, so ServerTime keeps ticking from the value set.
                Assert.InRange(time.ServerTime - noon, 1900, 2100);
                // Noon minus 11 hours is 01:00 on the same day and counts as today; noon minus 13
                // hours is 23:00 on the day before and does not.
                Assert.True(time.IsToday(noon - 11 * 3600 * 1000L));
                Assert.False(time.IsToday(noon - 13 * 3600 * 1000L));
                Assert.False(time.IsToday(before));
            }
            finally
            {
                // Restores the real clock plus the time that passed during the test, so later
                // tests see a continuous server time.
                time.ServerTime = before + (time.ServerTime - noon);
            }
        }
    }
}
