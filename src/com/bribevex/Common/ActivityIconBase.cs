/*
 * Gives the main-screen activity icons a shared lifecycle: waking hooks the click to
 * OpenViewClick, subscribes to the two activity view signals and draws once. Subclasses override
 * Initialize and RefreshUI. OnDestroy removes both listeners, so overrides of Awake or OnDestroy
 * need to call base to keep the subscriptions paired.
 */
using System;
using com.bribevex.Context.Game.Activity;
using com.bribevex.SDK.UI;
using UnityEngine;
using UnityEngine.EventSystems;

namespace com.bribevex.Common
{
    /// <summary>
    /// Base of the main screen's activity icons: a click on the icon opens its activity. It draws
    /// itself when it wakes, again on InitActivityIconSignal, and on RefreshRedDotSignal for its
    /// own type.
    /// </summary>
    public abstract class ActivityIconBase : MonoBehaviour
    {
        /// <summary>
        /// Set by subclasses in RefreshUI; this class never reads it.
        /// </summary>
        protected bool isRedDotShow;

        protected virtual void Awake()
        {
            gameObject.TouchComponent<EventTriggerListener>().OnClickDelegate = OnIconClick;
            ActivitySignalManager.ViewManager signals = Singleton<ActivitySignalManager>.Instance.ViewSignalManager;
            signals.InitActivityIconSignal.AddListener(Initialize);
            signals.RefreshRedDotSignal.AddListener(OnRefreshRedDot);
            // Drawn after subscribing, so the icon shows the current state without waiting for
            // InitActivityIconSignal.
            Initialize();
        }

        protected virtual void OnDestroy()
        {
            ActivitySignalManager.ViewManager signals = Singleton<ActivitySignalManager>.Instance.ViewSignalManager;
            signals.InitActivityIconSignal.RemoveListener(Initialize);
            signals.RefreshRedDotSignal.RemoveListener(OnRefreshRedDot);
        }

        protected virtual void Initialize()
        {
            RefreshUI();
        }

        protected virtual void RefreshUI()
        {
        }

        public virtual void OpenViewClick()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
        }

        private void OnIconClick(GameObject go, PointerEventData eventData)
        {
            OpenViewClick();
        }

        private void OnRefreshRedDot(Type iconType)
        {
            // Exact type match: a LevelRedPacket signal does not redraw a VideoRedPacket, nor the
            // reverse.
            if (iconType == GetType())
            {
                RefreshUI();
            }
        }
    }
}
