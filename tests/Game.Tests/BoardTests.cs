using System.Linq;
using com.bribevex.Common;
using com.bribevex.Context.Game.Tower;
using com.bribevex.Context.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    using static Game.Tests.Booted;

    // The merge-ball board, driven as a player: press/release to aim and drop, collide for contacts.
    public class BoardTests
    {
        const string Menu = "ContextView/CanvasUI/Menu/", Props = Menu + "ScreenAdaption_Menu_";

        // The host's path of a ball: its wrapper is the N-th "Ball(Clone)" on the board.
        static string PathOf(Ball ball)
        {
            Transform wrapper = ball.transform.parent;
            int n = wrapper.parent.Cast<Transform>().Where(t => t.name == wrapper.name).ToList().IndexOf(wrapper) + 1;
            return "ContextView/CanvasGame/GameSpart/" + wrapper.name + "#" + n + "/" + ball.name;
        }

        [Fact]
        public void DroppedBallLeavesSpawnAndTwoOfEqualPowerMergeIntoScoreExpAndBest()
        {
            for (int attempt = 0; ; attempt++)
            {
                FreshBoard();
                Ball first = Fire(0);
                // Aimed to the left wall and dropped under gravity; landed on the floor, it is saved with the board.
                Assert.Equal(-1.9f, first.transform.position.x, 3);
                Assert.True(first.GetComponent<Rigidbody>().useGravity);
                Assert.Equal("", Booted.Do("collide " + PathOf(first) + " ContextView/CanvasGame/Floor"));
                Booted.Do("wait 0.2");
                Assert.Single(Model.GetCurBallsInfo().Split(';', System.StringSplitOptions.RemoveEmptyEntries));
                Booted.Do("wait 2");
                Assert.Equal(new Vector3(0, 330, 0), Aimed.transform.parent.localPosition);
                Ball second = Drop(700);
                if (first.powerNum != second.powerNum)
                {
                    Assert.True(attempt < 30);
                    continue;
                }
                BallDef def = GameDefManager.INSTANCE.GetBallDef(first.powerNum);
                Model.SetHighestScore(0);
                Assert.Equal("", Booted.Do("collide " + PathOf(second) + " " + PathOf(first)));
                Booted.Do("wait 1.5");
                Assert.Equal(def.Id + 1, Balls.Single(b => b.isFire).powerNum);
                Assert.Equal(def.RewardScore, Model.GetScore());
                Assert.Equal(def.RewardExp, Model.GetCurExp());
                Assert.Equal(def.RewardScore, Model.GetHighestScore());
                // The menu follows: score, best, and the exp bar (which moves there in steps).
                Assert.Equal(def.RewardScore.ToString(), Text(Menu + "curScoreText"));
                Assert.Equal(def.RewardScore.ToString(), Text(Menu + "bestScoreText"));
                Image bar = Find(Props + "Up/ExpProBar/ExpBarValue").GetComponent<Image>();
                Assert.Equal(def.RewardExp / (float)Model.curLevelMaxExp, bar.fillAmount, 4);
                return;
            }
        }

        [Fact]
        public void ExpPastTheLevelNeedRaisesTheLevelAndOpensEnd()
        {
            FreshBoard();
            int level = Model.GetLevel();
            Model.SetCurExp(Model.curLevelMaxExp);
            MergeInto(Place(1, 0.6f));
            Assert.Equal(level + 1, Model.GetLevel());
            Assert.Equal(0, Model.GetCurExp());
            Assert.Equal(GameDefManager.INSTANCE.GetPlayerLevelDef(level + 1).LevelUpExp, Model.curLevelMaxExp);
            Assert.True(IsOpen(UIDefine.Name.End));
            Assert.Equal((level + 1).ToString(), Text(Props + "Up/LastLevel/LastLevelText"));
            CloseScreens();
        }

        [Fact]
        public void GoalBallAdvancesTheMissionTellsTheServerCountsAKeyBoxLevelAndTheLastWraps()
        {
            FreshBoard();
            int missions = GameDefManager.INSTANCE.GetAllMissionDefList().Count;
            // No key shown and none held: the first goal brings the key, each later one collects it.
            Game.dispatcher.Dispatch("Menu_ShowKeyBoxIcon", false);
            Model.SetKeyBoxKeyNum(0);
            for (int mission = 1; mission <= missions; mission++)
            {
                int grade = Singleton<TowerModel>.Instance.playerInfo.intData.grade;
                int next = mission % missions + 1;
                MergeInto(Place(GameDefManager.INSTANCE.GetMissionDef(mission).GoalBallId - 1, 0.6f));
                Assert.Equal(next, Model.GetMission());
                // One level counted since the last key (or the restart).
                Assert.Equal(1, Model.GetKeyBoxLevelNumCount());
                // The server hears of each new mission; the wrap to the first clears score and exp.
                Assert.True(Booted.Until(() => Singleton<TowerModel>.Instance.playerInfo.intData.grade == grade + (next == 1 ? 0 : 1)));
                Assert.Equal(next == 1 ? 0 : 1, System.Math.Sign(Model.GetScore()));
                // The level-clear fall ends with a new ball to aim on the new board, the old one gone.
                Booted.Do("wait 6");
                Assert.True(Game.isCanVictoryFall);
                Assert.Same(GameObject.FindGameObjectWithTag("CanvasGame").transform.Find("GameSpart"), Aimed.transform.parent.parent);
                Assert.Null(GameObject.FindGameObjectWithTag("CanvasGameOld"));
                Assert.Equal("第" + next + "关", Text("ContextView/CanvasBg/Mission/Text"));
                Assert.True(Find(Menu + "ScreenAdaption_Menu_Down/KeyBoxKey").activeSelf);
                Assert.Equal(mission - 1, Model.GetKeyBoxKeyNum());
                // The board is saved as it is after the clearance.
                Assert.False(Model.GetIsDroping());
                Assert.Equal(Balls.Count(b => b.isFire), Model.GetCurBallsInfo().Split(';').Length - 1);
            }
            CloseScreens();
        }

        // Every check point reports the resting ball in it, then a ball lands on the landing one (bigger than a
        // dropped ball can be, so they do not merge): game over.
        static void FillCheckPoints(Ball ball, Ball landing)
        {
            foreach (Transform point in Find("ContextView/CheckLayer").transform)
            {
                EngineLoop.Collide(point.gameObject, ball.gameObject);
            }
            EngineLoop.Collide(Drop(0).gameObject, landing.gameObject);
            Booted.Do("wait 0.2");
            Assert.True(IsOpen(UIDefine.Name.ReStart));
        }

        // A ball lands on the resting one and the game goes on.
        static void PlaysOn(Ball resting)
        {
            EngineLoop.Collide(Drop(0).gameObject, resting.gameObject);
            Booted.Do("wait 0.2");
            Assert.False(IsOpen(UIDefine.Name.ReStart));
        }

        [Fact]
        public void FullCheckPointsOpenReStartWhereContinueRemovesSmallBallsAndRestartClears()
        {
            FreshBoard();
            int start = GameDefManager.INSTANCE.GetMissionDef(1).GetMaxCreatBall();
            Ball big = Place(start + 1, 1.5f);
            FillCheckPoints(Place(start, 0.6f), big);
            // Continue (after a video): the fired balls of start powers go, the bigger one stays,
            // and the check points they filled are free again.
            Booted.Do("click UIRoot/ReStart/ReStart/ContinueBtn");
            Assert.True(Booted.Until(() => !IsOpen(UIDefine.Name.ReStart)));
            Booted.Do("wait 1");
            Assert.Equal(new[] { big }, Balls.Where(b => b.isFire));
            PlaysOn(big);

            // Restart: the board, its save and the score are cleared, the best is kept.
            int best = Model.GetHighestScore();
            FillCheckPoints(big, big);
            Booted.Do("click UIRoot/ReStart/ReStart/CloseBtn");
            Assert.Equal(0, Model.GetScore());
            Assert.Equal(best, Model.GetHighestScore());
            Assert.Equal("", Model.GetCurBallsInfo());
            Booted.Do("wait 0.1");
            Assert.False(Aimed.isFire);
            Assert.Single(Balls);
            PlaysOn(Place(start + 1, 1.5f));
        }

        [Fact]
        public void BombAndRandomBallButtonsSpendAPropOrGrantOneByVideo()
        {
            FreshBoard();
            Ball resting = Place(3, 0.6f);
            // Bomb: the aimed ball becomes a bomb; dropped it spends one and clears itself on contact.
            Model.SetPropBall_Bomb(2);
            Booted.Do("click " + Props + "DownRight/BombBtn");
            Ball bomb = Aimed;
            Assert.Equal(BuffTypeEnum.weightBuffType, bomb.buffType);
            Drop(360);
            Assert.Equal("X1", Text(Props + "DownRight/BombBtn/BombBtnTipsBg/BombBtnTipsText"));
            EngineLoop.Collide(bomb.gameObject, resting.gameObject);
            Booted.Do("wait 0.5");
            Assert.False(bomb);
            Assert.Equal(3, resting.powerNum);

            // Random ball: it takes the power of the ball it hits and merges with it.
            MergeInto(resting);
            Assert.Equal(0, Model.GetPropBall_Fuse());
            Assert.Equal(4, Balls.Single(b => b.isFire).powerNum);

            // Without props the buttons play a video that grants one.
            Model.SetPropBall_Bomb(0);
            Booted.Do("click " + Props + "DownRight/BombBtn");
            Assert.Equal(BuffTypeEnum.noBuff, Aimed.buffType);
            Assert.True(Booted.Until(() => Model.GetPropBall_Bomb() == 1));
            Booted.Do("click " + Props + "DownLeft/RandomBallBtn");
            Assert.True(Booted.Until(() => Model.GetPropBall_Fuse() == 1));
            Assert.Equal("X1", Text(Props + "DownLeft/RandomBallBtn/RandomBallTipsBg/RandomBallTipsText"));
            CloseScreens();
        }
    }
}
