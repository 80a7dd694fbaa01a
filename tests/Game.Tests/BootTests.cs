using com.bribevex.Common;
using com.bribevex.Context.Game.Scene;
using com.bribevex.Context.UI;
using Xunit;

namespace Game.Tests
{
    public class BootTests
    {
        [Fact]
        public void BootStartsBothContextWorldsSignsInAndOpensTowerMain()
        {
            Booted.Start();

            // Ball2k: StartCommand ran on START (relays, saving on, sign-in), views got their mediators.
            Assert.True(ApplicationCmd.ifDisPatchSaveData);
            Assert.False(string.IsNullOrEmpty(AccessTokenHolder.AccessToken));
            Assert.Single(Host.Commands.Find("ContextView/CanvasUI/Menu").GetComponents<MenuMediator>());
            Assert.Single(Host.Commands.Find("ContextView/ScriptsController").GetComponents<GameMediator>());
            // The menu hears the board's launch check: a fresh player (no level counted since a key) sees no key icon.
            Assert.DoesNotContain("KeyBoxKey", Booted.Launch);
            // com.bribevex: WeChat sign-in -> LOGIN -> GotoLogin -> hall scene with TowerMain, loading closed.
            Assert.True(Singleton<UIModel>.Instance.IsUIActive(UIDefine.Name.TowerMain));
            Assert.False(Singleton<UIModel>.Instance.IsUIActive(UIDefine.Name.SceneLoading));
            Assert.Equal(SceneId.Hall, Singleton<SceneModel>.Instance.CurrentSceneId);
        }
    }
}
