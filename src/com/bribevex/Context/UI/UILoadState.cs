/*
 * Bundles one UI's name, config row, view and resource loader; DoDispose destroys the view if
 * present and otherwise does nothing.
 */
using UnityEngine.Assertions;
using com.bribevex.SDK;

namespace com.bribevex.Context.UI
{
    public class UILoadState
    {
        public UIDefine.Name UIName;
        public UIConfig.UIData UIData;
        public UIView UIView;
        public AbstractResourceLoader UIResourceLoader;

        public void DoDispose()
        {
            if (null == UIView)
            {
                return;
            }
            UIView.DestroyUI();
        }
    }
}
