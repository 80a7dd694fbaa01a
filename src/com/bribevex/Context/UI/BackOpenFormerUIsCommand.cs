using System.Collections.Generic;
using com.bribevex.Common;

namespace com.bribevex.Context.UI
{
    /// <summary>
    /// Opens again the last full screen of the back stack that CanBackOpenTo allows, then the
    /// popups that were open over it; with none left, opens the given screen if it is valid.
    /// </summary>
    public class BackOpenFormerUIsCommand : CommandBase
    {
        [Inject]
        public UIDefine.Name DefaultUIName { get; set; }

        public override void Execute()
        {
            List<UIDefine.Name> fullScreens = UIModel.FullScreenUINames;
            while (fullScreens.Count > 0)
            {
                UIDefine.Name former = fullScreens[fullScreens.Count - 1];
                if (UIView.CanBackOpenTo(former))
                {
                    if (!UIModel.IsUIActive(former))
                    {
                        List<UIDefine.Name> popups;
                        UIModel.PopupUINames.TryGetValue(former, out popups);
                        UIModel.PopupUINames.Remove(former);
                        Open(former);
                        foreach (UIDefine.Name popup in popups ?? new List<UIDefine.Name>())
                        {
                            Open(popup);
                        }
                    }
                    return;
                }
                fullScreens.RemoveAt(fullScreens.Count - 1);
                UIModel.PopupUINames.Remove(former);
            }
            if (TypeUtils.IsEnumDefined(DefaultUIName))
            {
                UISignalManager.OpenUISignal.Dispatch(new OpenUICommand.CommandParam { UIName = DefaultUIName });
            }
        }

        private void Open(UIDefine.Name uiName)
        {
            UISignalManager.OpenUISignal.Dispatch(new OpenUICommand.CommandParam { UIName = uiName, IsBackOpen = true });
        }
    }
}
