/*
 * Runs at the first scene and keeps its object across scene loads. Awake builds the game in order:
 * saved data, engine managers, one object per context root, the message manager, the SDK callback
 * object, then the seven models handed to ModelManager, which loads their data. Start follows all
 * of that. Each frame ticks the common manager and then the models, and quitting clears the
 * models.
 */
using com.bribevex.Common;
using com.bribevex.Context.Game.Activity;
using com.bribevex.Context.Game.GuangBo;
using com.bribevex.Context.Game.Player;
using com.bribevex.Context.Game.RedPacket;
using com.bribevex.Context.Game.Scene;
using com.bribevex.Context.Game.Tower;
using com.bribevex.Context.UI;
using UnityEngine;

namespace com.bribevex
{
    /// <summary>
    /// The entrance of the first scene: creates the managers, the config and tables, the UI root, the
    /// context roots and the message manager, ticks managers and models every frame, and starts the login.
    /// </summary>
    public class GameRoot : MonoBehaviour
    {
        /// <summary>
        /// The value is static, so it outlives the object. Awake resets it, and quitting sets it
        /// before the models are cleared.
        /// </summary>
        public static bool IsApplicationQuited { get; private set; }

        void Awake()
        {
            IsApplicationQuited = false;
            ContextEntranceUtils.Entrance = Entrance.Game;
            ContextEntranceUtils.EntranceRoot = this;
            DontDestroyOnLoad(gameObject);

            // Data is loaded before any root is created, so the roots' Awake and the models'
            // OnLoadData run after it.
            Singleton<CommonManager>.Instance.DataManager.Load();
            gameObject.AddComponent<UnitySDKManager>();

            // UIRoot is created first. Its Awake runs as the component is added, so UIModel.Root
            // and the UI context exist before the other roots.
            new GameObject("UIRoot", typeof(RectTransform)).AddComponent<UIRoot>();
            new GameObject("SceneRoot").AddComponent<SceneRoot>();
            new GameObject("PlayerRoot").AddComponent<PlayerRoot>();
            new GameObject("TowerRoot").AddComponent<TowerRoot>();
            new GameObject("RedPacketRoot").AddComponent<RedPacketRoot>();
            new GameObject("ActivityRoot").AddComponent<ActivityRoot>();
            new GameObject("GuangBoRoot").AddComponent<GuangBoRoot>();
            gameObject.AddComponent<MessageManager>();
            GameObject callBack = new GameObject("AllSDKCallBack");
            DontDestroyOnLoad(callBack);
            callBack.AddComponent<AllSDKCallBack>();

            ModelManager.Init(Singleton<ActivityModel>.Instance, Singleton<GuangBoModel>.Instance,
                Singleton<PlayerModel>.Instance, Singleton<RedPacketModel>.Instance, Singleton<SceneModel>.Instance,
                Singleton<TowerModel>.Instance, Singleton<UIModel>.Instance);
            ModelManager.OnLoadData();
        }

        void Start()
        {
            Singleton<RedPacketModel>.Instance.MessageInit();
            SDKInteractionManager.weixinLogin();
        }

        void Update()
        {
            Singleton<CommonManager>.Instance.Tick(Time.deltaTime);
            ModelManager.Tick(Time.deltaTime);
        }

        void OnApplicationQuit()
        {
            IsApplicationQuited = true;
            ModelManager.Clear();
        }
    }
}
