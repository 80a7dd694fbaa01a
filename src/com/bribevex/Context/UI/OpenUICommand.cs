using System;
using System.Collections.Generic;
using com.bribevex.Common;
using UnityEngine;

namespace com.bribevex.Context.UI
{
    /// <summary>
    /// Opens a screen: its cached view, else its prefab in a copy of its layer's canvas with the
    /// view component of UIDefine.NameDefineDict; then it goes on top of ActiveUIViews and shows.
    /// A full screen covers the former one (hidden, popups remembered) on the back stack.
    /// </summary>
    public class OpenUICommand : CommandBase
    {
        public class CommandParam
        {
            public UIDefine.Name UIName;
            public object[] ShowParams;
            public bool IsBackOpen;
        }

        [Inject]
        public CommandParam Param { get; set; }

        public override void Execute()
        {
            UIDefine.Name uiName = Param.UIName;
            UIConfig.UIData uiData = ManagerMediator.ConfigManager.UIConfig.Find(uiName);
            if (null == uiData)
            {
                return;
            }
            UIModel.OpenUIStartTime = Time.realtimeSinceStartup;
            // An open screen is shown again on top.
            UILoadState loadState = UIModel.ActiveUIViews.Find(state => state.UIName == uiName);
            if (null != loadState)
            {
                UIModel.ActiveUIViews.Remove(loadState);
            }
            else
            {
                loadState = TakeCachedUIView(uiName) ?? LoadUIView(uiName, uiData);
                if (null == loadState)
                {
                    return;
                }
            }
            if (UIDefine.OpenType.FullScreen == uiData.Type)
            {
                CoverFormerFullScreen(uiName);
            }
            UIModel.ActiveUIViews.Add(loadState);
            loadState.UIView.Show(true, Param.ShowParams, Param.IsBackOpen);
            // Show may move the view to a copy of another layer's canvas: that copy keeps the screen's name too.
            loadState.UIView.Canvas.gameObject.name = uiName.ToString();
        }

        private UILoadState TakeCachedUIView(UIDefine.Name uiName)
        {
            UIModel.CachedUIView cached;
            if (!UIModel.CachedUIViewDict.TryGetValue(uiName, out cached))
            {
                return null;
            }
            UIModel.CachedUIViewDict.Remove(uiName);
            UIModel.NextCheckDestroyedCachedUIViews.Remove(uiName);
            return null != cached.UILoadState.UIView ? cached.UILoadState : null;
        }

        private UILoadState LoadUIView(UIDefine.Name uiName, UIConfig.UIData uiData)
        {
            KeyValuePair<Type, GameObject> define;
            GameObject prefab = Resources.Load<GameObject>(uiData.PrefabPath);
            if (!UIDefine.NameDefineDict.TryGetValue(uiName, out define) || null == prefab)
            {
                LogManager.LogError("无法加载UI ", uiName, " ", uiData.PrefabPath);
                return null;
            }
            Canvas template = UIModel.GetCanvas(uiData.SortingLayerType) ?? UIModel.GetCanvas(SortingLayerType.Begin);
            // The copy of the template is inactive, so the view wakes only when Show activates it.
            GameObject canvasGo = UnityEngine.Object.Instantiate(template.gameObject, template.transform.parent);
            canvasGo.name = uiName.ToString();
            GameObject viewGo = UnityEngine.Object.Instantiate(prefab, canvasGo.transform);
            viewGo.name = uiName.ToString();
            UIView view = (UIView)viewGo.GetComponent(define.Key);
            if (null == view)
            {
                view = (UIView)viewGo.AddComponent(define.Key);
            }
            UILoadState loadState = new UILoadState { UIName = uiName, UIData = uiData, UIView = view };
            view.UIName = uiName;
            view.UIData = uiData;
            view.UILoadState = loadState;
            view.SortingLayerType = uiData.SortingLayerType;
            view.Canvas = canvasGo.GetComponent<Canvas>();
            return loadState;
        }

        /// <summary>
        /// Hides what is open (the loading screen stays), remembering the popups over the former
        /// full screen, and puts uiName last on the back stack, dropping what was above it there.
        /// </summary>
        private void CoverFormerFullScreen(UIDefine.Name uiName)
        {
            List<UIDefine.Name> fullScreens = UIModel.FullScreenUINames;
            if (fullScreens.Count > 0 && fullScreens[fullScreens.Count - 1] != uiName)
            {
                List<UIDefine.Name> popups = new List<UIDefine.Name>();
                foreach (UILoadState state in UIModel.ActiveUIViews)
                {
                    if (UIDefine.OpenType.PopUp == state.UIData.Type && UIDefine.Name.SceneLoading != state.UIName)
                    {
                        popups.Add(state.UIName);
                    }
                }
                UIModel.PopupUINames[fullScreens[fullScreens.Count - 1]] = popups;
            }
            foreach (UILoadState state in UIModel.ActiveUIViews.ToArray())
            {
                if (UIDefine.Name.SceneLoading != state.UIName)
                {
                    UIModel.ActiveUIViews.Remove(state);
                    state.UIView.Hide();
                }
            }
            int index = fullScreens.IndexOf(uiName);
            if (index >= 0)
            {
                for (int i = index + 1; i < fullScreens.Count; i++)
                {
                    UIModel.PopupUINames.Remove(fullScreens[i]);
                }
                fullScreens.RemoveRange(index, fullScreens.Count - index);
            }
            fullScreens.Add(uiName);
        }
    }
}
