using System;
using System.Collections.Generic;
using com.bribevex.Common;
using UnityEngine;

namespace com.bribevex.Context.UI
{
    /// <summary>
    /// State of the screens: the open ones (topmost last), the hidden ones kept for reuse, the
    /// back stack, and the UI root with one template canvas per SortingLayerType.
    /// </summary>
    public class UIModel : Singleton<UIModel>, IModelSingleton
    {
        public class CachedUIView
        {
            public UILoadState UILoadState;
            public long DestroyTimeInSeconds;
        }

        public readonly List<UILoadState> ActiveUIViews = new List<UILoadState>();
        public readonly Dictionary<UIDefine.Name, CachedUIView> CachedUIViewDict = new Dictionary<UIDefine.Name, CachedUIView>();

        /// <summary>
        /// Cached screens that the tick destroys once their time is up.
        /// </summary>
        public readonly List<UIDefine.Name> NextCheckDestroyedCachedUIViews = new List<UIDefine.Name>();

        /// <summary>
        /// The back stack: full screens in opening order (the current one last), and for a covered
        /// full screen the popups that were open over it.
        /// </summary>
        public readonly List<UIDefine.Name> FullScreenUINames = new List<UIDefine.Name>();
        public readonly Dictionary<UIDefine.Name, List<UIDefine.Name>> PopupUINames = new Dictionary<UIDefine.Name, List<UIDefine.Name>>();

        private readonly Dictionary<UIDefine.Name, UIView.ShowParam> _stateKeepParams = new Dictionary<UIDefine.Name, UIView.ShowParam>();
        private readonly Dictionary<SortingLayerType, Canvas> _canvases = new Dictionary<SortingLayerType, Canvas>();
        private readonly Dictionary<string, GameObject> _layerObjects = new Dictionary<string, GameObject>();
        private readonly Dictionary<UIDefine.Name, Camera> _ui3DActorCameras = new Dictionary<UIDefine.Name, Camera>();
        private GameObject _root;
        private GameObject _guangBoColumn;

        public bool IsShowWaitServerResponse { get; set; }
        public bool UIBlockRaycastShow { get; set; }
        public bool IsUIMaskShow { get; set; }

        /// <summary>
        /// Time the last open started; Show sets it back to -1.
        /// </summary>
        public float OpenUIStartTime { get; set; } = -1;

        /// <summary>
        /// The object the UI lives under; made on first use when the boot gave none.
        /// </summary>
        public GameObject Root
        {
            get
            {
                if (null == _root)
                {
                    _root = new GameObject("UIRoot");
                }
                return _root;
            }
            set { _root = value; }
        }

        public Camera UI2DCamera
        {
            get { return TouchChild<Camera>("UICamera"); }
        }

        public Canvas BattleCanvas
        {
            get { return TouchChild<Canvas>("BattleCanvas"); }
        }

        /// <summary>
        /// The broadcast ticker; GuangBoModel shows it.
        /// </summary>
        public GameObject GuangBoColumn
        {
            get
            {
                if (null == _guangBoColumn)
                {
                    _guangBoColumn = TouchChild<Transform>("GuangBoColumn").gameObject;
                    _guangBoColumn.SetActive(false);
                }
                return _guangBoColumn;
            }
        }

        /// <summary>
        /// The inactive template canvas of a layer; each screen gets a copy of it.
        /// </summary>
        public Canvas GetCanvas(SortingLayerType sortingLayerType)
        {
            if (!Enum.IsDefined(typeof(SortingLayerType), sortingLayerType))
            {
                return null;
            }
            Canvas canvas;
            if (!_canvases.TryGetValue(sortingLayerType, out canvas) || null == canvas)
            {
                canvas = TouchChild<Canvas>(sortingLayerType.ToString());
                canvas.sortingLayerName = sortingLayerType.ToString();
                canvas.gameObject.SetActive(false);
                _canvases[sortingLayerType] = canvas;
            }
            return canvas;
        }

        /// <summary>
        /// A shown copy of a layer's canvas named name, made once (the prompt, the background).
        /// </summary>
        public GameObject GetLayerObject(SortingLayerType sortingLayerType, string name)
        {
            GameObject go;
            if (!_layerObjects.TryGetValue(name, out go) || null == go)
            {
                Canvas template = GetCanvas(sortingLayerType);
                _layerObjects[name] = go = UnityEngine.Object.Instantiate(template.gameObject, Root.transform);
                go.name = name;
            }
            return go;
        }

        private T TouchChild<T>(string name) where T : Component
        {
            Transform child = Root.transform.Find(name);
            if (null == child)
            {
                child = new GameObject(name).transform;
                child.SetParent(Root.transform, false);
            }
            return child.gameObject.TouchComponent<T>();
        }

        public bool IsUIActive(UIDefine.Name uiName)
        {
            return ActiveUIViews.Exists(state => state.UIName == uiName && null != state.UIView && state.UIView.IsActive);
        }

        public UILoadState GetTopActiveUI()
        {
            return ActiveUIViews.Count > 0 ? ActiveUIViews[ActiveUIViews.Count - 1] : null;
        }

        /// <summary>
        /// Parameters a screen keeps across its openings, e.g. for a back-open.
        /// </summary>
        public UIView.ShowParam GetStateKeepParam(UIDefine.Name uiName)
        {
            UIView.ShowParam param;
            if (!_stateKeepParams.TryGetValue(uiName, out param))
            {
                _stateKeepParams[uiName] = param = new UIView.ShowParam(null);
            }
            return param;
        }

        public Camera GetUI3DActorCamera(UIDefine.Name uiName)
        {
            Camera camera;
            if (!_ui3DActorCameras.TryGetValue(uiName, out camera) || null == camera)
            {
                _ui3DActorCameras[uiName] = camera = TouchChild<Camera>("UI3DCamera" + uiName);
            }
            return camera;
        }

        public void RemoveUI3DActorCamera(UIDefine.Name uiName)
        {
            Camera camera;
            if (_ui3DActorCameras.TryGetValue(uiName, out camera))
            {
                _ui3DActorCameras.Remove(uiName);
                if (null != camera)
                {
                    UnityEngine.Object.Destroy(camera.gameObject);
                }
            }
        }

        public void DestroyAllCachedUIViews()
        {
            foreach (CachedUIView cached in new List<CachedUIView>(CachedUIViewDict.Values))
            {
                cached.UILoadState.DoDispose();
            }
            CachedUIViewDict.Clear();
            NextCheckDestroyedCachedUIViews.Clear();
        }

        #region IModelSingleton

        public void Init()
        {
        }

        public void Clear()
        {
        }

        public void OnLoadData()
        {
        }

        public void OnHumanLogin()
        {
        }

        public void OnHumanLoginAfter()
        {
        }

        public void AfterEnterHallScene()
        {
        }

        /// <summary>
        /// Ticks every open view and destroys the cached views whose time is up.
        /// </summary>
        public void Tick(float deltaTimeInSecond)
        {
            foreach (UILoadState state in ActiveUIViews.ToArray())
            {
                if (null != state.UIView && state.UIView.IsActive)
                {
                    state.UIView.OnTickSignal.Dispatch(deltaTimeInSecond);
                }
            }
            long now = ManagerMediator.SystemTimeManager.GetCurrentRunTimeBySeconds();
            for (int i = NextCheckDestroyedCachedUIViews.Count - 1; i >= 0; i--)
            {
                CachedUIView cached;
                UIDefine.Name uiName = NextCheckDestroyedCachedUIViews[i];
                if (CachedUIViewDict.TryGetValue(uiName, out cached) && cached.DestroyTimeInSeconds > now)
                {
                    continue;
                }
                NextCheckDestroyedCachedUIViews.RemoveAt(i);
                if (null != cached)
                {
                    CachedUIViewDict.Remove(uiName);
                    cached.UILoadState.DoDispose();
                }
            }
        }

        #endregion
    }
}
