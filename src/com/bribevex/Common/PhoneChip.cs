/*
 * Activity icon for the phone-chip event. Initialize binds the ActivityModel phone-chip data and
 * listens for RefreshPhoneChipIconSignal, which ChipMainUIView dispatches after recounting draws.
 * RefreshUI shows the number of available actions and a red dot, and a click opens the ChipMain
 * UI. When the app reports the next version, Initialize returns before binding anything or calling
 * the base.
 */
using com.bribevex.Context.Game.Activity;
using com.bribevex.Context.Game.Tower;
using com.bribevex.Context.UI;
using static com.bribevex.Context.UI.OpenUICommand;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using DG.Tweening;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace com.bribevex.Common
{
    using UnityEngine;

    public class PhoneChip : ActivityIconBase
    {
        #region Serialized Variables   
        [SerializeField] private GameObject redDot;
        [SerializeField] private Text numTxt;
        #endregion
        #region Private Variables
        /// <summary>
        /// Set only in Initialize; RefreshUI reads serverData and localData.
        /// </summary>
        private ActivityModel localModel;
        private PhoneChipLocalData localData;
        private PhoneChipServerData serverData;
        #endregion

        #region Mono Callbacks
        protected override void Awake()
        {
            base.Awake();
        }
        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Removes the listener added in Initialize, so the singleton signal no longer calls
            // this icon.
            Singleton<ActivitySignalManager>.Instance.ViewSignalManager.RefreshPhoneChipIconSignal.RemoveListener(RefreshUI);
        }

        protected override void Initialize()
        {
            // The early return skips the data binding, the listener and base.Initialize.
            if (ConfigManager.AppInfoConfig.IsNextVersion())
            {
                return;
            }
            localModel = Singleton<ActivityModel>.Instance;
            localData = localModel.localActivityData.phoneChipLocalData;
            serverData = localModel.serverActivityData.phoneChipServerData;
            Singleton<ActivitySignalManager>.Instance.ViewSignalManager.RefreshPhoneChipIconSignal.AddListener(RefreshUI);
            base.Initialize();
        }

        void Start()
        {
        }

        void Update()
        {
        }
        #endregion
        public override void OpenViewClick()
        {
            base.OpenViewClick();
            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new CommandParam
            {
                UIName = UIDefine.Name.ChipMain,
            });
        }

        protected override void RefreshUI()
        {
            base.RefreshUI();
            var isToday = ManagerMediator.SystemTimeManager.IsToday(serverData.phoneSignMs);
            // The count is remaining draws plus one while today's sign is undone, e.g. 2 draws and
            // not yet signed shows 3.
            numTxt.text = (localData.haveChouJiangTimes + (isToday ? 0 : 1)).ToString();
            // The red dot, mirrored in isRedDotShow, shows when a draw remains or today's sign is
            // still pending.
            if (localData.haveChouJiangTimes > 0 || !isToday)
            {
                redDot.SetActiveSilent(true);
                isRedDotShow = true;
                return;
            }
            redDot.SetActiveSilent(false);
            isRedDotShow = false;
        }
    }
}
