/*
 * Exercises the UI layer through UISignalManager's signals, clicks on the screen hierarchy and the
 * UIModel singleton. Each test starts the game with StartOnMain or Booted.Start, opens and closes
 * screens, and advances frames with Booted.Do before checking UIModel's active views, its cache of
 * closed views, the full-screen stack and the popups recorded under each full screen. The covered
 * paths are view and mediator binding, reuse and expiry of cached views, a full screen hiding and
 * restoring the one beneath it, and the two ways of opening a message box.
 */
using com.bribevex.Common;
using com.bribevex.Context.Game.Tower;
using com.bribevex.Context.UI;
using Xunit;

namespace Game.Tests
{
    using static Game.Tests.Booted;

    public class UITests
    {
        static UIModel UI => Singleton<UIModel>.Instance;

        static void Close(UIDefine.Name name)
        {
            // The dispatch is followed by a short wait so the closing has run before the caller
            // asserts.
            Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(name);
            Booted.Do("wait 0.1");
        }

        [Fact]
        public void OpenedScreenGetsItsMediatorRunsClicksAndReopensFromTheCache()
        {
            StartOnMain();

            Click(TowerTests.Act + "WalletBtn");
            Assert.True(UI.IsUIActive(UIDefine.Name.Wallet));
            Assert.True(UI.IsUIActive(UIDefine.Name.TowerMain));
            WalletUIView view = (WalletUIView)View(UIDefine.Name.Wallet);
            // Exactly one mediator is attached on the first opening.
            Assert.Single(view.GetComponents<WalletUIMediator>());

            // The plan button: the mediator maps its listener to PlanBtnEvent.
            Click(TowerTests.Wallet + "Bg/TopContent/PlanBtn");
            Assert.True(UI.IsUIActive(UIDefine.Name.Plan));
            Click("UIRoot/Plan/Plan/Bg/CloseBtn");

            // The close button closes it; the view waits in the cache and comes back from there.
            Click(TowerTests.Wallet + "Bg/CloseBtn");
            Assert.False(UI.IsUIActive(UIDefine.Name.Wallet));
            // A closed view is kept in CachedUIViewDict instead of being destroyed straight away.
            Assert.True(UI.CachedUIViewDict.ContainsKey(UIDefine.Name.Wallet));
            Click(TowerTests.Act + "WalletBtn");
            // Reopening returns the same instance and takes it out of the cache; the next check
            // shows no second mediator was added.
            Assert.Same(view, View(UIDefine.Name.Wallet));
            Assert.False(UI.CachedUIViewDict.ContainsKey(UIDefine.Name.Wallet));
            Assert.Single(view.GetComponents<WalletUIMediator>());
            Click(TowerTests.Wallet + "Bg/TopContent/PlanBtn");
            Assert.True(UI.IsUIActive(UIDefine.Name.Plan));
            Click("UIRoot/Plan/Plan/Bg/CloseBtn");
            Click(TowerTests.Wallet + "Bg/CloseBtn");

            // Once its cache time is up (30 s for each showing), the closed view is destroyed; the next
            // opening makes a new one.
            Booted.Do("wait 61");
            // Two showings give 60 s of cache time, so after 61 s the entry is gone and the
            // following click builds a new view.
            Assert.False(UI.CachedUIViewDict.ContainsKey(UIDefine.Name.Wallet));
            Click(TowerTests.Act + "WalletBtn");
            Assert.NotSame(view, View(UIDefine.Name.Wallet));
            Click(TowerTests.Wallet + "Bg/CloseBtn");

            // A screen with no config row opens nothing.
            int active = UI.ActiveUIViews.Count;
            // The request is dropped, so the count of active views does not change.
            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam { UIName = UIDefine.Name.EditorBuilder });
            Assert.Equal(active, UI.ActiveUIViews.Count);
        }

        [Fact]
        public void FullScreenCoversTheFormerOneAndClosingItBringsItBackWithItsPopups()
        {
            StartOnMain();
            Click(TowerTests.Act + "WalletBtn");

            Open(UIDefine.Name.Login);
            Assert.True(UI.IsUIActive(UIDefine.Name.Login));
            Assert.False(UI.IsUIActive(UIDefine.Name.TowerMain));
            Assert.False(UI.IsUIActive(UIDefine.Name.Wallet));
            // The covered Wallet is recorded as a popup of TowerMain, which is how it comes back
            // when Login closes.
            Assert.Contains(UIDefine.Name.Wallet, UI.PopupUINames[UIDefine.Name.TowerMain]);

            Close(UIDefine.Name.Login);
            Assert.True(UI.IsUIActive(UIDefine.Name.TowerMain));
            Assert.True(UI.IsUIActive(UIDefine.Name.Wallet));
            // The last entry of FullScreenUINames is the top of the stack.
            Assert.Equal(UIDefine.Name.TowerMain, UI.FullScreenUINames[UI.FullScreenUINames.Count - 1]);
            // TowerMain's own show opens the sign-in popup while a sign-in is unclaimed.
            Close(UIDefine.Name.SevenDaySign);
            Close(UIDefine.Name.Wallet);
            Assert.True(UI.IsUIActive(UIDefine.Name.TowerMain));
        }

        [Fact]
        public void MessageBoxConfirmRunsItsActionCancelOnlyCloses()
        {
            Booted.Start();
            int confirmed = 0;

            // The signal's form (IOSCallBack.onExit): the texts come on screen; cancel just closes.
            Singleton<UISignalManager>.Instance.OpenMessageBoxSignal.Dispatch(new OpenMessageBoxCommand.CommandParam(
                MessageBoxDictType.ExitTishi, () => confirmed++, title: "T", content: "C", cancelText: "No"));
            Booted.Do("wait 0.1");
            // show returns a text dump of the hierarchy with each path and its quoted text, which
            // the asserts match by substring.
            string screen = Booted.Do("show UIRoot/MessageBox");
            Assert.Contains("Panel/Title \"T\"", screen);
            Assert.Contains("Panel/Content \"C\"", screen);
            Assert.Contains("Panel/Cancel/Text \"No\"", screen);
            Booted.Do("click UIRoot/MessageBox/MessageBox/Panel/Cancel");
            // Cancel closes the box without running the confirm action, so the count stays 0.
            Assert.False(UI.IsUIActive(UIDefine.Name.MessageBox));
            Assert.Equal(0, confirmed);

            // The open form of MessageManager's retry box: confirm closes it and runs the action.
            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam
            {
                UIName = UIDefine.Name.MessageBox1,
                ShowParams = new[] { new OpenMessageBoxCommand.CommandParam { ConfirmAction = () => confirmed++ } }
            });
            Booted.Do("wait 0.1");
            Booted.Do("click UIRoot/MessageBox1/MessageBox1/Panel/Confirm");
            Assert.False(UI.IsUIActive(UIDefine.Name.MessageBox1));
            // Confirm both closes MessageBox1 and runs the action passed in ShowParams, raising
            // the count to 1.
            Assert.Equal(1, confirmed);
        }
    }
}
