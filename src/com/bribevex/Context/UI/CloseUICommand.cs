using com.bribevex.Common;

namespace com.bribevex.Context.UI
{
    /// <summary>
    /// Hides an open screen (it goes to the cache) and takes it out of ActiveUIViews. Closing the
    /// current full screen opens the former one of the back stack again.
    /// </summary>
    public class CloseUICommand : CommandBase
    {
        [Inject]
        public UIDefine.Name UIName { get; set; }

        public override void Execute()
        {
            UILoadState loadState = UIModel.ActiveUIViews.Find(state => state.UIName == UIName);
            if (null == loadState)
            {
                return;
            }
            UIModel.ActiveUIViews.Remove(loadState);
            loadState.UIView.Hide();
            int last = UIModel.FullScreenUINames.Count - 1;
            if (UIDefine.OpenType.FullScreen == loadState.UIData.Type && last >= 0 && UIModel.FullScreenUINames[last] == UIName)
            {
                UIModel.FullScreenUINames.RemoveAt(last);
                UIModel.PopupUINames.Remove(UIName);
                UISignalManager.BackOpenFormerUIsSignal.Dispatch(TypeUtils.GetEnumInvalid<UIDefine.Name>());
            }
        }
    }
}
