/*
 * Singleton holder for the Tower signals, split into command, view and service groups; only the
 * view group declares signals. Each signal is created once along with the manager. Code that
 * reaches it through Singleton<TowerSignalManager>.Instance and code that receives it by injection
 * therefore use the same objects. For example, the model dispatches the free and video red-dot
 * refresh signals after changing those counts.
 */
using com.bribevex.Common;
using UnityEngine;
using strange.extensions.signal.impl;
using UnityEngine.UI;
using com.bribevex.Activity;
using com.bribevex.SDK.UI;

namespace com.bribevex.Context.Game.Tower
{
    public class TowerSignalManager : Singleton<TowerSignalManager>
    {
        public TowerSignalManager()
        {
        }
        #region 初始化管理器
        /// <summary>
        /// The group fields are readonly, so the group objects can't be replaced after
        /// construction.
        /// </summary>
        public readonly CommandManager CommandSignalManager = new CommandManager();
        public readonly ViewManager ViewSignalManager = new ViewManager();
        public readonly ServiceManager ServiceSignalManager = new ServiceManager();
        public class CommandManager
        {
            public CommandManager()
            {
            }
        }
        /// <summary>
        /// These are plain public fields, so a listener attaches to whichever Signal object a field
        /// holds when it subscribes.
        /// </summary>
        public class ViewManager
        {
            /// <summary>
            /// The type arguments give the payload each listener receives, for example a double
            /// coin amount, or a double plus a Vector3 position for GetCoinShowSignal.
            /// </summary>
            public Signal<SpriteId[]> SetBgSpritesSignal = new Signal<SpriteId[]>();
            public Signal<double> ChangeCoinSignal = new Signal<double>();
            public Signal<double, Vector3> GetCoinShowSignal = new Signal<double, Vector3>();
            public Signal<int> GetWaitTowerShowSignal = new Signal<int>();
            public Signal<long> TowerMainRedPacketMoneySignal = new Signal<long>();
            public Signal RefreshPriceStateSignal = new Signal();
            public Signal RefreshTankPriceSignal = new Signal();
            public Signal GuideClickEventSignal = new Signal();
            public Signal<int, bool> RefreshCrtPassRedPacketCount = new Signal<int, bool>();
            public Signal DestoryCrtDropSinal = new Signal();
            public Signal RefreshShopRedDotSignal = new Signal();
            public Signal<string> ShowClaimGoldSignal = new Signal<string>();
            public Signal<ActivityTipInfo> ShowActivityTipSignal = new Signal<ActivityTipInfo>();//显示活动提示
            #region 日历红点
            public Signal RefreshTenSignSignal = new Signal();
            public Signal RefreshSevenSignSignal = new Signal();
            #endregion
            #region 钱包提现红点
            public Signal RefreshWalletInfoSignal = new Signal();
            public Signal RefreshPlanViewSignal = new Signal();
            public Signal RefreshWorkViewSignal = new Signal();
            public Signal RefreshSignRedDotSignal = new Signal();
            public Signal RefreshWalletRedDotSignal = new Signal();
            public Signal RefreshTiXianRedDotSignal = new Signal();
            /// <summary>
            /// TowerModel's SetFreeRecRedNum and AddFreeRecRedNum dispatch this after changing the
            /// free count.
            /// </summary>
            public Signal RefreshFreeRedDotSignal = new Signal();
            /// <summary>
            /// TowerModel's SetVideoRecRedNum and AddVideoRecRedNum dispatch this after changing
            /// the video count.
            /// </summary>
            public Signal RefreshVideoRedDotSignal = new Signal();
            public Signal RefreshCashListSignal = new Signal();
            public Signal<int> RefreshFreeRecRedSignal = new Signal<int>();
            public Signal<int> RefreshVideoRecRedSignal = new Signal<int>();
            #endregion
            public Signal ShowHandTipSignal = new Signal();
            public Signal HideHandTipSignal = new Signal();
            public Signal RefreshMainViewMissionSignal = new Signal();
            public Signal<Camera> SetcanvasUICanvasCameraSignal = new Signal<Camera>();
            public Signal OnClickShopBtnSignal = new Signal();
            public Signal RefreshTiXianTab1Signal = new Signal();
            public Signal RefreshTiXianTab2Signal = new Signal();
            public Signal<int> PlanRewardEffectSignal = new Signal<int>();
            public Signal<int> WorkRewardEffectSignal = new Signal<int>();
            public Signal<int> LevelRefreshSignal = new Signal<int>();
            public Signal<float> ExpBarValueRefreshSignal = new Signal<float>();
            /// <summary>
            /// Parameterless signals carry no data, so listeners read any state they need from the
            /// model.
            /// </summary>
            public Signal RestartResetGameSignal = new Signal();
            public Signal ContinueGameSignal = new Signal();
        }
        public class ServiceManager
        {
            public ServiceManager()
            {
            }
        }
        #endregion
    }
}
