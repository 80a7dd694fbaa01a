using com.bribevex.Common;
using com.bribevex.Context.Game.Scene;
using com.bribevex.Context.UI;
using Xunit;

namespace Game.Tests
{
    public class SceneFlowTests
    {
        static SceneModel Scene => Singleton<SceneModel>.Instance;
        static UIModel UI => Singleton<UIModel>.Instance;

        // Dispatches a scene change and runs frames until its end action and the loading close;
        // tells whether the loading screen was up when the end action ran.
        static bool ChangeScene(ChangeSceneCommand.CommandParam param)
        {
            bool ended = false, loadingShownAtEnd = false;
            param.EndAction = () =>
            {
                ended = true;
                loadingShownAtEnd = UI.IsUIActive(UIDefine.Name.SceneLoading);
            };
            Singleton<SceneSignalManager>.Instance.CommandSignalManager.ChangeSceneSignal.Dispatch(param);
            Assert.True(Booted.Until(() => ended && !UI.IsUIActive(UIDefine.Name.SceneLoading), 5f));
            return loadingShownAtEnd;
        }

        [Fact]
        public void ChangeSceneRunsToEndActionAndReturnRestoresTheFormerScreens()
        {
            Booted.Start();
            int history = Scene.OpenedScenes.Count;

            // Hall (TowerMain) -> Login scene with the Login screen.
            Assert.True(ChangeScene(new ChangeSceneCommand.CommandParam { SceneId = SceneId.Login, UIName = UIDefine.Name.Login }));
            Assert.Equal(SceneId.Login, Scene.CurrentSceneId);
            Assert.Equal(history + 1, Scene.OpenedScenes.Count);
            SceneModel.OpenedSceneData saved = Scene.OpenedScenes[history];
            Assert.Equal(SceneId.Hall, saved.SceneId);
            Assert.Equal(new[] { UIDefine.Name.TowerMain }, saved.FullScreenUINames);
            Assert.True(UI.IsUIActive(UIDefine.Name.Login));
            Assert.False(UI.IsUIActive(UIDefine.Name.TowerMain));
            Assert.Equal(new[] { UIDefine.Name.Login }, UI.FullScreenUINames);

            // Back to the hall with no screen named: its saved screens open again.
            Assert.True(ChangeScene(new ChangeSceneCommand.CommandParam { SceneId = SceneId.Hall, IsReturnToOldScene = true }));
            Assert.Equal(SceneId.Hall, Scene.CurrentSceneId);
            Assert.Equal(history + 1, Scene.OpenedScenes.Count);
            Assert.True(UI.IsUIActive(UIDefine.Name.TowerMain));
            Assert.False(UI.IsUIActive(UIDefine.Name.Login));
            Assert.Equal(new[] { UIDefine.Name.TowerMain }, UI.FullScreenUINames);
            // TowerMain's own show opens the sign-in popup while a sign-in is unclaimed.
            Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIDefine.Name.SevenDaySign);
        }
    }
}
