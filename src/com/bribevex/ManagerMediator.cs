/*
 * Static shortcuts to managers held by two other objects. The Common group reads from
 * Singleton<CommonManager>.Instance, several of them through its DataManager, and the SDK group
 * reads from UnitySDKManager.Instance. Every property is read-only and evaluates its chain on each
 * access, so it returns whatever the owner holds at that moment; nothing is cached here. The
 * single field SceneCameraTemp is a plain public static that other code sets and reads directly.
 */
using com.bribevex.Common;
using com.bribevex.SDK;
using com.bribevex.SDK.Audio;
using com.bribevex.SDK.UI;
using UnityEngine;

namespace com.bribevex
{
    public static class ManagerMediator
    {
        // temp code

        public static Camera SceneCameraTemp;

        #region Common

        #region DataManager
        /// <summary>
        /// Returns the DataManager held by the CommonManager singleton; ConfigManager and TextDict
        /// below are read through this same object.
        /// </summary>
        public static DataManager DataManager
        {
            get { return Singleton<CommonManager>.Instance.DataManager; }
        }

        public static ConfigManager ConfigManager
        {
            // Reads through DataManager on every call, so it reflects a DataManager that has been
            // replaced on CommonManager.
            get { return Singleton<CommonManager>.Instance.DataManager.ConfigManager; }
        }

        public static TextDict TextDict
        {
            get { return Singleton<CommonManager>.Instance.DataManager.TextDict; }
        }
        #endregion

        public static GuidGenerator GuidGenerator
        {
            get { return Singleton<CommonManager>.Instance.GuidGenerator; }
        }

        #region TimeTree
        public static SystemTimeManager SystemTimeManager
        {
            get { return Singleton<CommonManager>.Instance.SystemTimeManager; }
        }

        /// <summary>
        /// A second SystemTimeManager held under its own property on CommonManager, separate from
        /// the one returned by SystemTimeManager.
        /// </summary>
        public static SystemTimeManager CentreServerSystemTimeManager
        {
            get { return Singleton<CommonManager>.Instance.CentreServerSystemTimeManager; }
        }

        public static HttpManager HttpManager
        {
            get { return Singleton<CommonManager>.Instance.HttpManager; }
        }

        public static TaskQueueManager TaskQueueManager
        {
            get { return Singleton<CommonManager>.Instance.TaskQueueManager; }
        }

        public static DailyRefreshTimeManager DailyRefreshTimeManager
        {
            get { return Singleton<CommonManager>.Instance.DailyRefreshTimeManager; }
        }

        /// <summary>
        /// Has its own type and its own property on CommonManager, apart from
        /// DailyRefreshTimeManager.
        /// </summary>
        public static CentreServerDailyRefreshTimeManager CentreServerDailyRefreshTimeManager
        {
            get { return Singleton<CommonManager>.Instance.CentreServerDailyRefreshTimeManager; }
        }
        #endregion

        #endregion

        #region SDK

        public static Camera SceneCamera
        {
            get { return UnitySDKManager.Instance.SceneCamera; }
        }

        /// <summary>
        /// Returns UnitySDKManager's SceneCamera, the same object that SceneCamera returns.
        /// </summary>
        public static Camera KaiChangCamera
        {
            get { return UnitySDKManager.Instance.SceneCamera; }
        }

        public static ScreenDevice ScreenDevice
        {
            get { return UnitySDKManager.Instance.ScreenDevice; }
        }

        public static GameRecord GameRecord
        {
            get { return UnitySDKManager.Instance.GameRecord; }
        }

        public static UIDynamicEffectManager UIDynamicEffectManager
        {
            get { return UnitySDKManager.Instance.UIDynamicEffectManager; }
        }

        public static AudioManager AudioManager
        {
            get { return UnitySDKManager.Instance.AudioManager; }
        }

        public static VideoManager VideoManager
        {
            get { return UnitySDKManager.Instance.VideoManager; }
        }

        public static EffectManager EffectManager
        {
            get { return UnitySDKManager.Instance.EffectManager; }
        }

        public static EffectSegmentManager EffectSegmentManager
        {
            get { return UnitySDKManager.Instance.EffectSegmentManager; }
        }

        public static DynamicSceneManager DynamicSceneManager
        {
            get { return UnitySDKManager.Instance.DynamicSceneManager; }
        }

        /// <summary>
        /// The first of three PrefabPoolManager instances on UnitySDKManager; the two below are
        /// separate pools of the same type.
        /// </summary>
        public static PrefabPoolManager PrefabPoolManager
        {
            get { return UnitySDKManager.Instance.PrefabPoolManager; }
        }

       /// <summary>
       /// Returns UnitySDKManager's ScenePreloadedPrefabPoolManager, not the general
       /// PrefabPoolManager.
       /// </summary>
       public static PrefabPoolManager ScenePreloadedPrefabPoolManager
        {
            get { return UnitySDKManager.Instance.ScenePreloadedPrefabPoolManager; }
        }

        /// <summary>
        /// Returns UnitySDKManager's UIModelPreloadedPrefabPoolManager, a third pool separate from
        /// the two above.
        /// </summary>
        public static PrefabPoolManager UIModelPreloadedPrefabPoolManager
        {
            get { return UnitySDKManager.Instance.UIModelPreloadedPrefabPoolManager; }
        }

        public static ActorObjectManager ActorObjectManager
        {
            get { return UnitySDKManager.Instance.ActorObjectManager; }
        }

        #endregion
    }
}
