using com.bribevex.Context.UI;
using com.bribevex.Common;
using Xunit;

namespace Game.Tests
{
    public class BootTests
    {
        [Fact]
        public void BootStartsBothContextWorldsAndMediatesTheirViews()
        {
            Booted.Start();

            // StartCommand ran on START: the relays exist and saving is on.
            Assert.True(ApplicationCmd.ifDisPatchSaveData);
            Assert.Single(Host.Commands.Find("ContextView/CanvasUI/Menu").GetComponents<MenuMediator>());
            Assert.Single(Host.Commands.Find("ContextView/ScriptsController").GetComponents<GameMediator>());
            // The com.bribevex side: the UI root made its canvases.
            Assert.NotNull(Singleton<UIModel>.Instance.GetCanvas(SortingLayerType.Begin));
        }
    }
}
