namespace com.bribevex.Context.UI
{
    /// <summary>
    /// Before a scene change: hides every open screen but the loading screen and empties the back
    /// stack (ChangeSceneCommand has saved it for a return).
    /// </summary>
    public class CloseAllUIBeforeChangeSceneCommand : CommandBase
    {
        public override void Execute()
        {
            foreach (UILoadState loadState in UIModel.ActiveUIViews.ToArray())
            {
                if (UIDefine.Name.SceneLoading != loadState.UIName)
                {
                    UIModel.ActiveUIViews.Remove(loadState);
                    loadState.UIView.Hide(false);
                }
            }
            UIModel.FullScreenUINames.Clear();
            UIModel.PopupUINames.Clear();
        }
    }
}
