/*
 * Checks table lookups: a missing id gives no row, mission lookup falls back or refuses 0, and
 * start balls are drawn by the mission's weights.
 */
using System;
using System.Linq;
using com.bribevex;
using com.bribevex.Common;
using Xunit;

namespace Game.Tests
{
    public class ConfigTests
    {
        [Fact]
        public void AMissingTableIdHasNoRow()
        {
            Booted.Start();
            Assert.Null(ManagerMediator.DataManager.GetTableData<TableTemplatePiggyBankLevel>(99));
        }

        [Fact]
        public void MissionLookupAndStartBallFollowTheMetadataWeights()
        {
            MissionDef mission = GameDefManager.INSTANCE.GetMissionDef(1);
            Assert.Equal(6, mission.GoalBallId);
            // An id past the table gets the default mission; 0 is refused.
            Assert.Equal(10, GameDefManager.INSTANCE.GetMissionDef(999).GoalBallId);
            Assert.Throws<ArgumentException>(() => GameDefManager.INSTANCE.GetMissionDef(0));

            // Mission 1: balls 1..4 at weights 40/30/20/10.
            int[] counts = new int[5];
            for (int i = 0; i < 4000; i++)
            {
                counts[GameDefManager.INSTANCE.RandomMissionStartBall(1)]++;
            }
            // Start-ball ids begin at 1, so no draw lands in slot 0.
            Assert.Equal(0, counts[0]);
            foreach (MissionStartBall ball in mission.StartBalls)
            {
                // Weight times 40 is its expected share of 4000 draws when weights sum to 100;
                // weight 40 expects 1600, accepted from 1400 to 1800.
                Assert.InRange(counts[ball.BallId], ball.Weight * 40 - 200, ball.Weight * 40 + 200);
            }
            // Every draw is one of the mission's listed start balls.
            Assert.Equal(4000, mission.StartBalls.Sum(b => counts[b.BallId]));
        }
    }
}
