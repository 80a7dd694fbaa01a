/*
 * Base class for UI windows that holds the state and config the UI model assigns, and drives
 * showing, hiding, tweens, auto-close, cache recycling and the UI3D actor preview. Show first
 * moves pop-ups onto a higher sorting-layer canvas when needed, then activates the view and stores
 * the parameters. If StartView has already run once, Show also runs InitAfterShow and
 * AfterInitAfterShow; after that it plays the show tweens, schedules an auto-close and attaches
 * the actor render texture. StartView performs the first initialization when the object is
 * constructed. Hide stops ticking and actor tweens, plays the reverse hide tweens, deactivates the
 * canvas after their duration, and files the view in UIModel's cache with a destroy time.
 * Subclasses extend it by overriding InitAfterShow, UpdateView, OnHide and GetActorShow.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using com.bribevex.Common;
using com.bribevex.Context.Game;
using com.bribevex.Context.Game.GuangBo;
using com.bribevex.Context.Game.Tower;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;
using Wintellect.PowerCollections;
using com.bribevex.SDK;
namespace com.bribevex.Context.UI
{
    /// <summary>
    /// UI视图基类
    /// </summary>
    public class UIView : UIViewBase, IAutoInjectUI
    {
        #region 信号
        /// <summary>
        /// 点击类型的信号,信号参数为触发UI的EventTriggerListener
        /// </summary>
        public readonly ClickSignal OnClickSignal = new ClickSignal();

        #region TICK

        /// <summary>
        /// UIView检查的更新类型的信号,当Active=True时会进行检查,信号第一个参数表明时间间隔
        /// </summary>
        public readonly TickSignal OnTickSignal = new TickSignal();

        #endregion
    
        #endregion
        #region PROP
    
        /// <summary>
        /// UI加载状态
        /// </summary>
        public UILoadState UILoadState { get; set; }
        /// <summary>
        /// 当前UI配置数据
        /// </summary>
        public UIConfig.UIData UIData { get;  set; }
        /// <summary>
        /// 当前UI类型
        /// </summary>
        public UIDefine.Name UIName { get; set; }
        /// <summary>
        /// 是否显示
        /// </summary>
        public bool IsActive { get; set; }

        /// <summary>
        /// View所设置的SortLayerType
        /// </summary>
        public SortingLayerType SortingLayerType { get; set; }
        /// <summary>
        /// 功能窗口的Transform
        /// </summary>
        public Transform Transform
        {
            get { return transform; }
        }
        private Canvas _canvas;
        /// <summary>
        /// UIView所依附的Canvas
        /// </summary>
        public Canvas Canvas
        {
            get { return _canvas; }
            set
            {
                // Assigning also reparents this view under the canvas, so the value must be
                // non-null because its transform is read.
                _canvas = value;
                transform.SetParentSilent(_canvas.transform);
            }
        }

        /// <summary>
        /// 是否可与其他非当前UI进行交互,简单说就是点击了这个UI之后(UI范围内)底下的按钮还能起效果么(End同)
        /// </summary>
        public bool IsBlocksRaycasts
        {
            // Both accessors act on the CanvasGroup of this object, so the raycast setting applies
            // to the whole view hierarchy beneath it.
            get { return gameObject.TouchComponent<CanvasGroup>().blocksRaycasts; }
            set { gameObject.TouchComponent<CanvasGroup>().blocksRaycasts = value; }
        }
        /// <summary>
        /// 是否可见
        /// </summary>
        public bool IsVisible
        {
            // Write-only. Alpha 0 hides the view visually but leaves it active, and it still
            // blocks raycasts unless IsBlocksRaycasts is also false.
            set { gameObject.TouchComponent<CanvasGroup>().alpha = value ? 1 : 0; }
        }

        /// <summary>
        /// Filled lazily on the first read of RectTransform and reused afterwards.
        /// </summary>
        private RectTransform _rectTransform;
        /// <summary>
        /// UI的RectTransform
        /// </summary>
        public RectTransform RectTransform { get { return _rectTransform ?? (_rectTransform = GetComponent<RectTransform>()); } }
        #endregion
        #region Params
    
        /// <summary>
        /// 当前使用的Param,编码时必须以0下标开始
        /// </summary>
        public ShowParam ShowParams { get; private set; }

        /// <summary>
        /// 是否是返回开启
        /// </summary>
        public bool IsBackOpen { get; private set; }

        /// <summary>
        /// 是否能进行返回开启
        /// </summary>
        /// <param name="uiName"></param>
        /// <returns></returns>
        public static bool CanBackOpenTo(UIDefine.Name uiName)
        {
            // The names listed below return false and every other name returns true.
            switch (uiName)
            {
                case UIDefine.Name.RectangleJewel:
                case UIDefine.Name.TankReplace:
                case UIDefine.Name.StairJourney:
                case UIDefine.Name.Boss:
                case UIDefine.Name.GuideTitle:
                case UIDefine.Name.MingJiang:
                case UIDefine.Name.NvShen:
                    return false;
            }
            return true;
        }
    
        /// <summary>
        /// 获得UI保持的参数(编码时StateKeepRefParam为0)
        /// </summary>
        public ShowParam StateKeepParam { get { return Singleton<UIModel>.Instance.GetStateKeepParam(UIName); } }

        public SDK.UI.IUIDynamicEffectController BeginnerGuideView { get; set; }

        /// <summary>
        /// 获得UI3D对应那个RawImage
        /// </summary>
        protected virtual RawImage GetActorShow()
        {
            // The base returns null, which makes InitUIActor and HideActor skip the image. The
            // error is logged only when a non-scene-tank actor exists, because that case needs a
            // subclass to supply the image.
            if (ActorController != null && !(ActorController is SceneTankActorController))
            {
                LogManager.LogError("需要重写RawImage GetActorShow()");
            }
            return null;
        }
        public virtual string GetLightPath()
        {
            return PathUtils.UI3DLightResourcePath;
        }
        /// <summary>
        /// UI3D的RT
        /// </summary>
        public RenderTexture UI3DRenderTexture
        {
            get
            {
                Camera camera = Singleton<UIModel>.Instance.GetUI3DActorCamera(UIName);
                // Null when UIModel has no UI3D camera registered for this UIName.
                return null != camera ? camera.targetTexture : null;
            }
        }
        protected virtual bool IsShowCurrencyItems { get { return true; } }

        #endregion
        #region LIFE CYCLE
        /// <summary>
        /// 是否已经start了
        /// </summary>
        private bool _isViewStartedEver = false;

        /// <summary>
        /// View的开始方法(Start会自动调用)
        /// </summary>
        [PostConstruct]
        public virtual void StartView()
        {
            // Runs before InitAfterShow, so subclass init code finds UIActorGroups already
            // gathered.
            RefreshUIActorGroup(); 
            // Set before init, so it stays true even if init throws. From then on, Show runs
            // InitAfterShow itself on every later call.
            _isViewStartedEver = true;
            // Exceptions from subclass init are logged and swallowed, so construction of the view
            // still completes.
            try
            {
                Singleton<LogManager>.Instance.StartWatch(LogManager.StopWatchType.UI);
                //尝试打开UI
                InitAfterShow();
                AfterInitAfterShow();
                Singleton<LogManager>.Instance.PrintWatch(LogManager.StopWatchType.UI, "InitAfterShow:" + UIName);
                if (IsShowCurrencyItems)
                {
                }
            }
            catch (Exception e)
            {
                LogManager.LogException(e);
            }
        }

        /// <summary>
        /// 销毁UIView
        /// </summary>
        public void DestroyUI()
        {
            //将额外缓存的时间去除
            UIData.ExtraCacheTime = 0;
            //释放加载
            AbstractResourceLoader.Release(ref _currencyTiaoLoader);
            // The load state's loader is released along with the currency loader.
            AbstractResourceLoader.Release(ref UILoadState.UIResourceLoader);
            // The view is parented under this canvas through the Canvas setter, so destroying the
            // canvas also takes the view's objects with it.
            if (null != _canvas)
            {
                //销毁Canvas
                _canvas.gameObject.DestroyImmediate();
                _canvas = null;
            }
        }

        /// <summary>
        /// 用于重使用上一个UiView
        /// </summary>
        public void RecycleUIView()
        {
            // The scene-loading view is not put into the cache.
            if(UIDefine.Name.SceneLoading == UIName)
            {
                return;
            }
            // Dictionary.Add would throw on a duplicate key, so an already cached name is logged
            // and skipped.
            if (Singleton<UIModel>.Instance.CachedUIViewDict.ContainsKey(UIName))
            {
                LogManager.LogError("不能回收已经缓存的UI",UIName);
                return;
            }
            //将UI状态缓存起来
            UIModel.CachedUIView cachedUIView = new UIModel.CachedUIView
            {
                UILoadState = UILoadState,
                DestroyTimeInSeconds = ManagerMediator.SystemTimeManager.GetCurrentRunTimeBySeconds() + (int)UIData.CacheType + UIData.ExtraCacheTime
            };
            // Destroy time is the current run time plus the integer value of CacheType plus
            // ExtraCacheTime. For example, 100 s + 60 + 20 gives 180, assuming CacheType's value
            // is 60.
            Singleton<UIModel>.Instance.CachedUIViewDict.Add(UIName, cachedUIView);
            //将缓存的UI根据销毁时长排序放入最近一检测的销毁Check队列中
            if (UIConfig.CacheType.Cache999 != UIData.CacheType && !Singleton<UIModel>.Instance.NextCheckDestroyedCachedUIViews.Contains(UIName))
            {
                // Cache999 entries never enter the destroy-check list, and a name is added to it
                // at most once.
                Singleton<UIModel>.Instance.NextCheckDestroyedCachedUIViews.Add(UIName);
            }
        }

        /// <summary>
        /// 刷新Sorting Layer Type
        /// </summary>
        private void RefreshSortingLayerType()
        {
            // Parses the canvas's sorting layer name; a name with no matching member yields the
            // enum's invalid value.
            SortingLayerType originSortingLayerType = Canvas.sortingLayerName.ToEnum(TypeUtils.GetEnumInvalid<SortingLayerType>());
            SortingLayerType tarSortingLayerType = originSortingLayerType;

            //还是弹出类型时进行Sorting Layer检查
            if (UIDefine.OpenType.PopUp != UIData.Type || originSortingLayerType < SortingLayerType.Begin || originSortingLayerType >= SortingLayerType.End || Singleton<UIModel>.Instance.ActiveUIViews.Count <= 1) //1是自己
            {
                // Only pop-ups whose layer lies in [Begin, End) are moved, and only while at least
                // one other view is active.
                return;
            }
            // Starts at Count-2 to skip the last entry, which is this view. Walking back from the
            // most recent view, it takes the first one whose layer is in range and has a defined
            // next member, and targets that layer + 1. Example: if the nearest such view is on
            // layer L, this view moves to L+1.
            for (int i = Singleton<UIModel>.Instance.ActiveUIViews.Count - 2; i >= 0; i--)
            {
                UILoadState loadState = Singleton<UIModel>.Instance.ActiveUIViews[i];
                if (null != loadState && null != loadState.UIView && null != loadState.UIView.Canvas)
                {
                    SortingLayerType orderSortingLayerType = loadState.UIView.Canvas.sortingLayerName.ToEnum(TypeUtils.GetEnumInvalid<SortingLayerType>());
                    if (orderSortingLayerType.IsEnumDefined() && ((SortingLayerType)((int)orderSortingLayerType + 1)).IsEnumDefined() && orderSortingLayerType >= SortingLayerType.Begin && orderSortingLayerType < SortingLayerType.End)
                    {
                        tarSortingLayerType = (SortingLayerType)((int)orderSortingLayerType + 1);
                        break;
                    }
                }
            }
            if (tarSortingLayerType != originSortingLayerType)
            {
                // Holds the template canvas for the target layer.
                Canvas neededCanvas = Singleton<UIModel>.Instance.GetCanvas(tarSortingLayerType);
                if (null == neededCanvas)
                {
                    LogManager.LogError("找不到UI对应的Canvas");
                }
                else
                {
                    // Clones the template under the current canvas's parent. The view is
                    // reparented into the clone before the old canvas is destroyed, so it is not
                    // destroyed along with the old canvas.
                    GameObject canvasGo = neededCanvas.gameObject.Instantiate(Canvas.transform.parent);
                    if(null == canvasGo)
                    {
                        LogManager.LogError(UIName, "无法得到Canvas:", tarSortingLayerType);
                    }
                    else
                    {
                        transform.SetParentSilent(canvasGo.transform);
                        Canvas.gameObject.Destroy();
                        Canvas = canvasGo.GetComponent<Canvas>();
                        gameObject.TouchComponent<AutoSetSortingLayerComponent>().AutoReset();
                    }
                }
            }
            else
            {
                // Reached when the layer is unchanged; the component is reset in both branches.
                gameObject.TouchComponent<AutoSetSortingLayerComponent>().AutoReset();
            }
        }

        /// <summary>
        /// 显示UI
        /// </summary>
        /// <param name="isPlayTween"></param>
        /// <param name="showParams"></param>
        /// <param name="isBackOpen">是否是返回打开的UI</param>
        public void Show(bool isPlayTween = true, object[] showParams = null, bool isBackOpen = false)
        {
            Singleton<LogManager>.Instance.StartWatch(LogManager.StopWatchType.UI);
            // Must run before activation. It reads ActiveUIViews, which by this point already
            // counts this view as its last entry.
            RefreshSortingLayerType();
            Canvas.gameObject.SetActiveSilent(true);
            transform.gameObject.SetActiveSilent(true);
            IsBlocksRaycasts = true;
            IsActive = true;
            // A fresh ShowParam is built on each show, so parameters do not carry over between
            // shows; passing null gives an empty list.
            ShowParams = new ShowParam(showParams);
            IsBackOpen = isBackOpen;
            // On the first show StartView has not run yet and performs init itself, so init is
            // skipped here to avoid running twice.
            if (_isViewStartedEver)
            {
                //尝试打开UI
                try
                {
                    InitAfterShow();
                    Singleton<LogManager>.Instance.PrintWatch(LogManager.StopWatchType.UI, "UIView InitAfterShow " + UIName);
                    AfterInitAfterShow();
                    Singleton<LogManager>.Instance.PrintWatch(LogManager.StopWatchType.UI, "UIView AfterInitAfterShow:" + UIName);
                    if (IsShowCurrencyItems)
                    {
                        Singleton<LogManager>.Instance.PrintWatch(LogManager.StopWatchType.UI, "UIView ShowCurrencyItems " + UIName);
                    }
                }
                catch (Exception e)
                {
                    LogManager.LogException(e);
                }
            }

            #region 执行Tweens动画
            if (isPlayTween)
            {
                // Collected once, inactive children included, on the first show that plays tweens.
                // Tweens added to the hierarchy afterwards are not picked up.
                _uiShowTweens =  _uiShowTweens ??  transform.GetComponentsInChildren<UIShowTween>(true);
                if (null != _uiShowTweens)
                    foreach (UIShowTween tween in _uiShowTweens)
                    {
                        // Clears any completion callback left from an earlier run before replaying
                        // each tween.
                        tween.OnStop = null;
                        tween.PerformActing();
                        
                    }
            }
            #endregion

            #region 自动关闭服务
            // Cancels pending work in this view's DelayClose group. Hide uses the same group key
            // for its delayed deactivation, and the auto-close below uses it as well.
            ManagerMediator.TaskQueueManager.StopGroup(StringUtils.LinkText(UIName.ToString(), "DelayClose"));
            // A zero or negative AutoHideTime means no auto-close. Otherwise CloseUISignal is
            // dispatched with this UIName once that delay passes.
            if (UIData.AutoHideTime > 0)
            {
                ManagerMediator.TaskQueueManager.DelayAction(() =>
                {
                    Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIName);
                }, UIData.AutoHideTime, StringUtils.LinkText(UIName.ToString(), "DelayClose"));
            }
            #endregion

            #region 激活显示UI3D的ACTOR
            InitUIActor();
            #endregion
            Singleton<LogManager>.Instance.PrintWatch(LogManager.StopWatchType.UI, "show" + UIName);

            if (!ConfigManager.AppInfoConfig.IsNextVersion())
            {
                Singleton<GuangBoModel>.Instance.PlayGuangBo();
            }

            // Each open adds ExtraCacheTimePerOpen, which lengthens the cache lifetime computed in
            // RecycleUIView; DestroyUI resets it to 0. Three opens add three times the per-open
            // amount.
            UIData.ExtraCacheTime += UIConfig.UIData.ExtraCacheTimePerOpen;

          
            
            // Clears UIModel's open-timing mark and its waiting-for-server flag once the view is
            // shown.
            Singleton<UIModel>.Instance.OpenUIStartTime = -1;
            Singleton<UIModel>.Instance.IsShowWaitServerResponse = false;
        }

        /// <summary>
        /// UIView的每次的刷新初始化方法
        /// </summary>
        protected virtual void InitAfterShow()
        {
            // Removing first keeps UpdateView from being registered twice across repeated shows.
            // Overrides must call the base to keep ticking.
            OnTickSignal.RemoveAllListeners();
            OnTickSignal.AddListener(UpdateView);
            Singleton<TowerSignalManager>.Instance.ViewSignalManager.ShowHandTipSignal.Dispatch();
            // Paired with OnHide, which sets this flag back to true.
            Singleton<TowerModel>.Instance.isCanStartFire = false;
        }

        /// <summary>
        /// UIView的每次的刷新初始化方法
        /// </summary>
        protected virtual void AfterInitAfterShow()
        {
        }

        /// <summary>
        /// UI的帧调用
        /// </summary>
        /// <param name="deltaTimeInSecond"></param>
        protected virtual void UpdateView(float deltaTimeInSecond)
        {

        }

        /// <summary>
        /// UIView隐藏的方法
        /// </summary>
        /// <param name="isPlayTween"></param>
        /// <param name="completeAction"></param>
        public void Hide(bool isPlayTween = true, UnityAction completeAction = null)
        {
            // Ticking stops at once, before any hide tween plays.
            OnTickSignal.RemoveAllListeners();
            OnHide();
            StopPerformUIActorGroup();
            IsBlocksRaycasts = false;
            // Cached on first use in the same way as the show tweens.
            _uiHideTweens = _uiHideTweens ?? transform.GetComponentsInChildren<UIHideTween>(true);
            // Stops a pending auto-close so it cannot fire while the view is hiding.
            ManagerMediator.TaskQueueManager.StopGroup(StringUtils.LinkText(UIName.ToString(), "DelayClose"));
            // The first action plays the reverse hide tweens, but only when tweens are requested
            // and present. The second action runs after the delay: it deactivates the canvas,
            // calls completeAction and clears IsActive. The delay is the first hide tween's
            // TotalTime clamped at 0 when tweens play, otherwise 0. For example, a TotalTime of
            // 0.3 deactivates the canvas 0.3 s later.
            ManagerMediator.TaskQueueManager.DelayAction(()=>
            {
                if (!isPlayTween || null == _uiHideTweens || _uiHideTweens.Length == 0)
                {
                    return;
                }
                for (int i = 0; i < _uiHideTweens.Length; i++)
                {
                    _uiHideTweens[i].PerformReverseActing();
                }
            },()=>
            {
                Canvas.gameObject.SetActiveSilent(false);
                if (null != completeAction)
                    completeAction();//本地方法
                IsActive = false;
            }, isPlayTween && null != _uiHideTweens && _uiHideTweens.Length != 0 ? Math.Max(0, _uiHideTweens[0].TotalTime) : 0, StringUtils.LinkText(UIName.ToString(), "DelayClose"));
            // Cleared immediately as well as in the delayed action, so the view reads as inactive
            // throughout the hide tween.
            IsActive = false;
            //回收缓存的UIView
            RecycleUIView();
        }

        /// <summary>
        /// UIView隐藏的方法
        /// </summary>
        protected virtual void OnHide()
        {
            #region 隐藏显示UI3D的ACTOR
            // Overrides should call the base so the actor, the camera, the guide effect and the
            // fire flag are all cleaned up.
            HideActor();
            #endregion
            #region 移除UI 3D使用的相机
            Singleton<UIModel>.Instance.RemoveUI3DActorCamera(UIName);
            #endregion
            // The guide effect is destroyed only while active, but the reference is cleared in
            // every case.
            if (BeginnerGuideView != null && BeginnerGuideView.Active)
                ManagerMediator.UIDynamicEffectManager.Destroy(BeginnerGuideView);
            BeginnerGuideView = null;
            Singleton<TowerModel>.Instance.isCanStartFire = true;
        }
        #endregion
        #region TWEEN FUNCTIONS
        /// <summary>
        /// One of these holds all TweenGroups of a single UIActorGroupType.
        /// </summary>
        [Serializable]
        public class UIActorGroupList
        {
            public void Clear()
            {
                UIActorGroups.Clear();
            }
            public List<TweenGroup> UIActorGroups = new List<TweenGroup>();
        }
        [NonSerialized]
        private UIShowTween[] _uiShowTweens;
        [NonSerialized]
        private UIHideTween[] _uiHideTweens;
        /// <summary>
        /// Indexed by the integer value of UIActorGroupType. A slot stays null until a group of
        /// that type is registered.
        /// </summary>
        [NonSerialized]
        public  List<UIActorGroupList> UIActorGroups;
        /// <summary>
        /// 刷新UI角色特效的Tween数据(将会按照一定的优先级进行排序),当参数为null时从子节点查询UIEffectGroup,排序也会按照Group指定的类型进行
        /// </summary>
        /// <param name="newGroup"></param>
        public void RefreshUIActorGroup(TweenGroup newGroup = null)
        {
            // Built once with one null slot for each type value below End.
            if (null == UIActorGroups)
            {
                UIActorGroups = new List<UIActorGroupList>();
                for (int i = 0; i < (int)UIActorGroupType.End; i++)
                {
                    UIActorGroups.Add(null);
                }
            }
            // Existing lists are emptied on every call, so groups are gathered fresh rather than
            // appended.
            foreach (var uiActorGroup in UIActorGroups)
            {
                uiActorGroup?.Clear();
            }

            if (null != newGroup)
            {
                // When a single group is passed, it is range-checked and then added to slot 0
                // only; child groups are not rescanned.
                if (newGroup.UiActorGroupType < 0 || newGroup.UiActorGroupType >= (UIActorGroupType)UIActorGroups.Count)
                {
                    LogManager.LogError("The ui dynamic effect type is ", newGroup.UiActorGroupType, ", gameObject is ", newGroup.name);
                    return;
                }
                if (null == UIActorGroups[0])
                    UIActorGroups[0] = new UIActorGroupList();
                UIActorGroups[0].UIActorGroups.Add(newGroup);
                return;
            }
            foreach (var uiActorGroup in UIActorGroups)
            {
                uiActorGroup?.Clear();
            }
            // Includes groups on inactive children.
            var effectGroups = GetComponentsInChildren<TweenGroup>(true);

            if (null == effectGroups)
            {
                return;
            }

            foreach (var effectGroup in effectGroups)
            {
                if(null == effectGroup)
                    continue;
                // Out-of-range types are logged and skipped, and the other groups are still
                // gathered.
                if (effectGroup.UiActorGroupType < 0 || effectGroup.UiActorGroupType >= (UIActorGroupType) UIActorGroups.Count)
                {
                    LogManager.LogError("The ui dynamic effect type is ", effectGroup.UiActorGroupType , ", gameObject is " , effectGroup.name);
                    continue;
                }

                if (null == UIActorGroups[(int) effectGroup.UiActorGroupType])
                    UIActorGroups[(int) effectGroup.UiActorGroupType] = new UIActorGroupList();
                UIActorGroups[(int) effectGroup.UiActorGroupType].UIActorGroups.Add(effectGroup);
            }
        }

        /// <summary>
        ///执行指定类型的UIEffectGroup的动画
        /// </summary>
        /// <param name="uiActorGroupType"></param>
        /// <param name="isReverse">执行反向动画(得先SetFromStart或SetFromComplete)</param>
        public void PerformUIActorGroup(UIActorGroupType uiActorGroupType = UIActorGroupType.Default, bool isReverse = false)
        {
            // Returns silently when the list, the slot or its inner list is missing or the type is
            // out of range. Only enabled groups play.
            if (null == UIActorGroups)
            {
                return;
            }
            if (uiActorGroupType < 0 || (int) uiActorGroupType >= UIActorGroups.Count)
            {
                return;
            }

            if (null == UIActorGroups[(int) uiActorGroupType])
            {
                return;
            }
            if (null == UIActorGroups[(int) uiActorGroupType].UIActorGroups)
            {
                return;
            }
            foreach (var group in UIActorGroups[(int)uiActorGroupType].UIActorGroups)
            {
                if(null == group)
                    continue;
                if (group.enabled)
                {
                    // Per the parameter's doc, reverse playback needs SetFromStart or
                    // SetFromComplete to have been called first.
                    group.Play(isReverse);
                }
            }
        }

        /// <summary>
        ///停止执行指定类型的UIEffectGroup的动画
        /// </summary>
        /// <param name="uiActorGroupType"></param>
        public void StopPerformUIActorGroup(UIActorGroupType uiActorGroupType = UIActorGroupType.Default)
        {
            if (null == UIActorGroups)
            {
                return;
            }
            if (uiActorGroupType < 0 || (int)uiActorGroupType >= UIActorGroups.Count)
            {
                return;
            }

            if (null == UIActorGroups[(int)uiActorGroupType])
            {
                return;
            }
            if (null == UIActorGroups[(int)uiActorGroupType].UIActorGroups)
            {
                return;
            }
            foreach (var group in UIActorGroups[(int)uiActorGroupType].UIActorGroups)
            {
                if(null == group)
                    continue;
                if (group.enabled)
                {
                    // Hide calls this with Default, so only groups of the default type are stopped
                    // on hide.
                    group.StopPlay();
                }
            }
        }

        /// <summary>
        /// 获得指定的UIActorGroupType的组的执行时间(只由时间长的决定,暂未提供执行时间的优化匹配策略)
        /// </summary>
        /// <param name="uiActorGroupType"></param>
        /// <returns></returns>
        public float GetUIActorGroupTime(UIActorGroupType uiActorGroupType = UIActorGroupType.Default)
        {
            if (null == UIActorGroups)
            {
                return 0;
            }
            if (uiActorGroupType < 0 || (int)uiActorGroupType >= UIActorGroups.Count)
            {
                return 0;
            }

            if (null == UIActorGroups[(int)uiActorGroupType])
            {
                return 0;
            }
            if (null == UIActorGroups[(int)uiActorGroupType].UIActorGroups)
            {
                return 0;
            }
            // Returns the longest TimeInSeconds in the slot. Groups of 0.5 s and 1.2 s give 1.2;
            // an empty or missing slot gives 0.
            float lastIndex = 0;
            foreach (var group in UIActorGroups[(int)uiActorGroupType].UIActorGroups)
            {
                if (null == group)
                    continue;
                lastIndex = Math.Max(lastIndex, group.TimeInSeconds);
            }
            return lastIndex;
        }
        public void OnClick(GameObject go, PointerEventData eventData)
        {
            // The signal carries the EventTriggerListener on the clicked object, or null when it
            // has none.
            OnClickSignal.Dispatch(go.GetComponent<SDK.UI.EventTriggerListener>());
        }

        #endregion
        /// <summary>
        /// 是否需要在UIView显示上方条条(显示条条会影响Canvas的最大层数...慎重考虑,关闭此属性时会将显示条条的层数设置为最大值)
        /// </summary>
        /// <returns></returns>
        protected virtual bool NeedShowCurrencyTiaoInUIView()
        {
            return true;
        }
    
        #region TOOLS

        /// <summary>
        /// Released in DestroyUI.
        /// </summary>
        private RInstancePrefabLoader _currencyTiaoLoader;

        #region 设置3DActor
        /// <summary>
        /// Only one actor is held at a time; every show or hide path destroys the current one
        /// first.
        /// </summary>
        protected IActorController ActorController;//UI3D角色

        /// <summary>
        /// 显示UI3D的Actor
        /// </summary>
        public void InitUIActor()
        {
            // Does nothing unless a subclass overrides GetActorShow.
            RawImage actorImage = GetActorShow();
            if (null == actorImage)
            {
                return;
            }
            actorImage.gameObject.SetActiveSilent(true);
            // Assigned even when UI3DRenderTexture is null because no camera is registered.
            actorImage.texture = UI3DRenderTexture;
        }

        public void HideActor()
        {
            // Destroys the actor even when no RawImage exists. The image reset and camera removal
            // below only happen when one exists.
            if (ActorController != null)
            {
                ManagerMediator.ActorObjectManager.DestroyObjectImmediately(ActorController);
                ActorController = null;
            }
            RawImage actorShow = GetActorShow();
            if (null == actorShow)
            {
                return;
            }
            actorShow.texture = null;
            actorShow.gameObject.SetActiveSilent(false);
            Singleton<UIModel>.Instance.RemoveUI3DActorCamera(UIName);
        }

        public IEnumerator ShowUI3DActorAsync(Transform transformData, int modelId)
        {
            // The previous actor is destroyed before the image check, so a missing RawImage still
            // leaves the view with no actor.
            if (ActorController != null)
            {
                ManagerMediator.ActorObjectManager.DestroyObjectImmediately(ActorController);
                ActorController = null;
            }

            RawImage actorShow = GetActorShow();
            if (null == actorShow)
            {
                LogManager.LogError("没有找到RawImage");
                yield break;
            }
            // Created with the UI3D camera registered for this UIName and a transform snapshot
            // taken from transformData.
            ActorController = ManagerMediator.ActorObjectManager.CreateUI3DActor(modelId, Singleton<UIModel>.Instance.GetUI3DActorCamera(UIName), new TransformHelper.TransformData(transformData));
            // The image gets the render texture only after asynchronous instantiation completes.
            yield return ActorController.InstantiateAsync(true, ManagerMediator.UIModelPreloadedPrefabPoolManager, PrefabPoolManager.PrefabPriority.High);
            actorShow.texture = UI3DRenderTexture;
            actorShow.gameObject.SetActiveSilent(true);
        }
        
        public IEnumerator ShowUI3DActorAsync(Transform transformData, string prefabResourcePath)
        {
            // Same sequence as the model-id overload, but the actor is created from a prefab
            // resource path.
            if (ActorController != null)
            {
                ManagerMediator.ActorObjectManager.DestroyObjectImmediately(ActorController);
                ActorController = null;
            }

            RawImage actorShow = GetActorShow();
            if (null == actorShow)
            {
                LogManager.LogError("没有找到RawImage");
                yield break;
            }
            ActorController = ManagerMediator.ActorObjectManager.CreateUI3DActor(prefabResourcePath, Singleton<UIModel>.Instance.GetUI3DActorCamera(UIName), new TransformHelper.TransformData(transformData));
            yield return ActorController.InstantiateAsync(true, ManagerMediator.UIModelPreloadedPrefabPoolManager, PrefabPoolManager.PrefabPriority.High);
            actorShow.texture = UI3DRenderTexture;
            actorShow.gameObject.SetActiveSilent(true);
        }

        #endregion
        #endregion
        #region NESTED CLASSES
        /// <summary>
        /// UI显示时的参数信息类
        /// </summary>
        public class ShowParam
        {
            private readonly List<object> _params;
            /// <summary>
            /// 构造函数
            /// </summary>
            /// <param name="param"></param>
            public ShowParam(object[] param)
            {
                // A null array gives an empty list, so GetParam returns its default for every
                // index.
                if (null == param)
                {
                    _params = new List<object>();
                    return;
                }
                _params = param.ToList();
            }

            /// <summary>
            /// 是否是目标类型
            /// </summary>
            /// <typeparam name="T"></typeparam>
            /// <param name="index"></param>
            /// <returns></returns>
            public bool IsTargetType<T>(int index)
            {
                // Throws for an index outside the list; a null element gives false.
                return _params[index] is T;
            }

            /// <summary>
            /// 获得参数
            /// </summary>
            /// <typeparam name="T"></typeparam>
            /// <param name="index"></param>
            /// <param name="defaultValue"></param>
            /// <returns></returns>
            public T GetParam<T>(int index, T defaultValue)
            {
                // Out-of-range indexes return defaultValue. An in-range element of the wrong type
                // throws on the cast instead of falling back.
                return index >= 0 && index < _params.Count ? (T)_params[index] : defaultValue;
            }
            
            /// <summary>
            /// 设置参数
            /// </summary>
            /// <typeparam name="T"></typeparam>
            /// <param name="index"></param>
            /// <param name="value"></param>
            public void SetParam<T>(int index, T value)
            {
                // Negative indexes are ignored.
                if (index < 0)
                {
                    return;
                }
                if (index < _params.Count)
                {
                    _params[index] = value;
                    return;
                }
                // An index past the end grows the list to index+1 through Resize, whose filler
                // delegate returns value.
                _params.Resize(index + 1 , () => value);
            }
        }


        #endregion
    }

}
