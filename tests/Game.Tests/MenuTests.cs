/*
 * Checks the menu over the board. The restart button toggles the settings panel, which switches
 * music and vibration and leads to a restart confirmation screen. Landed balls must be saved into
 * BASE_INFO in PlayerPrefs and rebuilt by Game.LoadBalls after being destroyed.
 */
using System.Linq;
using com.bribevex;
using com.bribevex.Common;
using com.bribevex.Context.UI;
using LitJson;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    using static Game.Tests.Booted;

    // The Ball2k menu over the board: the settings panel and the saved board.
    public class MenuTests
    {
        const string Menu = "ContextView/CanvasUI/Menu/";

        [Fact]
        public void SettingsPanelTogglesMusicAndVibrationAndRestarts()
        {
            FreshBoard();
            GameObject panel = Find(Menu + "settingUI");
            bool shown = panel.activeSelf, music = ManagerMediator.GameRecord.System.IsMusicOn;
            int shock = Model.baseInfo.Isshoc;
            Booted.Do("click " + Menu + "ScreenAdaption_Menu_RightUp/RestartButton");
            // The restart button toggles the panel, so the test only asserts a change from the
            // starting visibility.
            Assert.NotEqual(shown, panel.activeSelf);

            // Each pass clicks both switches. After the first pass both settings are flipped and
            // after the second they are back: Isshoc 0 becomes 1, then 0 again.
            for (int i = 1; i <= 2; i++)
            {
                Booted.Do("click " + Menu + "settingUI/musicBtn");
                Booted.Do("click " + Menu + "settingUI/shockBtn");
                Assert.Equal(music != (i == 1), ManagerMediator.GameRecord.System.IsMusicOn);
                Assert.Equal(i == 1 ? 1 - shock : shock, Model.baseInfo.Isshoc);
            }

            // Restart closes the panel and asks first, on the ReStart screen (whose restart clears).
            Booted.Do("click " + Menu + "settingUI/rStartBtn");
            Assert.False(panel.activeSelf);
            Assert.True(Singleton<UIModel>.Instance.IsUIActive(UIDefine.Name.ReStart));
            Assert.False(Model.isGameOverToOverUI);
            Booted.Do("click UIRoot/ReStart/ReStart/CloseBtn");
            Assert.False(Singleton<UIModel>.Instance.IsUIActive(UIDefine.Name.ReStart));
        }

        [Fact]
        public void BoardIsSavedInBaseInfoAndRestoredOnTheNextStart()
        {
            FreshBoard();
            Ball[] landed = LandTwo();
            BaseInfo saved = JsonMapper.ToObject<BaseInfo>(PlayerPrefs.GetString("BASE_INFO"));
            // CurBallsInfo holds semicolon-separated records of colon-separated fields. The fourth
            // field of each record must equal the landed ball's powerNum, in order; a record
            // a:b:c:8 matches a ball of power 8.
            Assert.Equal(landed.Select(b => b.powerNum), saved.CurBallsInfo.Split(';', System.StringSplitOptions.RemoveEmptyEntries).Select(r => int.Parse(r.Split(':')[3])));

            // The next start rebuilds the saved balls from it.
            var looks = landed.Select(b => (b.powerNum, b.transform.parent.localPosition)).ToArray();
            foreach (Ball ball in landed)
            {
                // Destroying the parents means LoadBalls must rebuild the balls from the save. The
                // 0.1 s wait lets Unity finish the destroy, which it defers to the end of the
                // frame.
                Object.Destroy(ball.transform.parent.gameObject);
            }
            Booted.Do("wait 0.1");
            Game.LoadBalls();
            Booted.Do("wait 0.6");
            // Only fired balls are compared, pairing power and parent local position in order with
            // the snapshot taken before destruction.
            Assert.Equal(looks, Balls.Where(b => b.isFire).Select(b => (b.powerNum, b.transform.parent.localPosition)));
        }
    }
}
