/*
 * Holds the engine-bound managers, reached through UnitySDKManager.Instance, and builds them once
 * in Awake on the instance the persistent-singleton base keeps. A duplicate component builds
 * nothing, so each manager exists only once. GameRecord is made before AudioManager because
 * AudioManager is handed it along with this object.
 */
using com.bribevex.SDK;
using com.bribevex.SDK.Audio;
using com.bribevex.SDK.UI;
using UnityEngine;

namespace com.bribevex.Common
{
    /// <summary>
    /// The managers that need the engine (audio sources, pools, effects, the saved record), on one
    /// persistent object. Made on first use of Instance, or by the boot adding it to its object.
    /// </summary>
    public class UnitySDKManager : UnitySingletonPersistent<UnitySDKManager>
    {
        /// <summary>
        /// This is the only property with a public setter; the managers below are set only in
        /// Awake.
        /// </summary>
        public Camera SceneCamera { get; set; }
        public ScreenDevice ScreenDevice { get; private set; }
        public GameRecord GameRecord { get; private set; }
        public UIDynamicEffectManager UIDynamicEffectManager { get; private set; }
        public AudioManager AudioManager { get; private set; }
        public VideoManager VideoManager { get; private set; }
        public EffectManager EffectManager { get; private set; }
        public EffectSegmentManager EffectSegmentManager { get; private set; }
        public DynamicSceneManager DynamicSceneManager { get; private set; }
        public PrefabPoolManager PrefabPoolManager { get; private set; }
        /// <summary>
        /// These are three separate PrefabPoolManager instances, so scene-preloaded and
        /// UI-model-preloaded prefabs stay apart from the general pool.
        /// </summary>
        public PrefabPoolManager ScenePreloadedPrefabPoolManager { get; private set; }
        public PrefabPoolManager UIModelPreloadedPrefabPoolManager { get; private set; }
        public ActorObjectManager ActorObjectManager { get; private set; }

        protected override void Awake()
        {
            base.Awake();
            // For a second copy, base.Awake has already queued it for destruction and Instance
            // still names the first. This return stops the copy from building a second set of
            // managers.
            if (Instance != this)
            {
                return;
            }
            ScreenDevice = new ScreenDevice();
            GameRecord = new GameRecord();
            UIDynamicEffectManager = new UIDynamicEffectManager(transform);
            AudioManager = new AudioManager(gameObject, GameRecord);
            VideoManager = new VideoManager();
            EffectManager = new EffectManager();
            EffectSegmentManager = new EffectSegmentManager();
            DynamicSceneManager = new DynamicSceneManager();
            PrefabPoolManager = new PrefabPoolManager();
            ScenePreloadedPrefabPoolManager = new PrefabPoolManager();
            UIModelPreloadedPrefabPoolManager = new PrefabPoolManager();
            ActorObjectManager = new ActorObjectManager();
        }
    }
}
