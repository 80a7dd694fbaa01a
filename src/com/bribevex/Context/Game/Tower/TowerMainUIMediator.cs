/*
 * Mediator for the tower main screen that connects its view to app-wide signals. OnRegister
 * subscribes view methods to red-packet, activity-tip, red-dot, experience, level and coin
 * signals. It then maps each button to its handler and calls the base last. OnRemove calls the
 * base first, then removes every listener it added, passing the same delegates, and clears the
 * button map. Coin amounts from the two coin signals are cut to whole numbers and added to the
 * global model.
 */
using System;
using System.Collections.Generic;
using com.bribevex.Activity;
using com.bribevex.Common;
using com.bribevex.Context.Game.RedPacket;
using com.bribevex.Context.UI;
using static com.bribevex.Context.UI.OpenUICommand;
using static com.bribevex.Context.UI.UIDefine;
using com.bribevex.SDK.UI;
using com.bribevex.SDK.UI.UIAnimation;
using strange.extensions.mediation.impl;

namespace com.bribevex.Context.Game.Tower
{
    public class TowerMainUIMediator : TowerBaseUIMediator
    {
        /// <summary>
        /// The injection framework fills this before OnRegister runs, so every handler below can
        /// reach the view.
        /// </summary>
        [Inject]
        public TowerMainUIView View
        {
            get;
            set;
        }

        /// <summary>
        /// Keeps the lambda built at registration so OnRemove can pass this same delegate instance;
        /// a newly written lambda there would not match, and the listener would stay attached.
        /// </summary>
        private Action<string> _showClaimGold;

        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);
            Singleton<RedPacketSignalManager>.Instance.ViewSignalManager.RedPacketMainUIRefreshSignal.AddListener(View.RefreshRedPacket);
            // The red-packet button is wired once, then drawn with what the red-packet SDK said before the screen opened.
            View.RedPacketInit();
            Singleton<RedPacketModel>.Instance.RefreshState();
            //领取红包
            SignalManager.ViewSignalManager.TowerMainRedPacketMoneySignal.AddListener(View.SetRedPacketMoney);
            SignalManager.ViewSignalManager.ShowActivityTipSignal.AddListener(View.ShowActivityTip);
            SignalManager.ViewSignalManager.RefreshSignRedDotSignal.AddListener(View.RefreshSignRedDot);
            SignalManager.ViewSignalManager.RefreshWalletRedDotSignal.AddListener(View.RefreshWalletRedDot);
            SignalManager.ViewSignalManager.RefreshTiXianRedDotSignal.AddListener(View.RefreshTiXianRedDot);
            SignalManager.ViewSignalManager.RefreshFreeRedDotSignal.AddListener(View.RefreshFreeRedDot);
            SignalManager.ViewSignalManager.RefreshVideoRedDotSignal.AddListener(View.RefreshVideoRedDot);
            SignalManager.ViewSignalManager.RefreshFreeRecRedSignal.AddListener(View.RefreshFreeRecRedNum);
            SignalManager.ViewSignalManager.RefreshVideoRecRedSignal.AddListener(View.RefreshVideoRecRedNum);
            // The assignment inside the call stores the handler and subscribes it in one step. The
            // signal's string is handed to the text effect once it plays.
            SignalManager.ViewSignalManager.ShowClaimGoldSignal.AddListener(_showClaimGold = (x)=>
            {
                ManagerMediator.UIDynamicEffectManager.Open(UIDynamicEffectName.TxtClaimGold, null)
                    .Play((txt)=> { txt.GetComponent<TxtClaimGold>().Init(x); });
            });
            SignalManager.ViewSignalManager.ExpBarValueRefreshSignal.AddListener(View.UpdateExpValue);
            SignalManager.ViewSignalManager.LevelRefreshSignal.AddListener(View.UpdateLevelShow);
            SignalManager.ViewSignalManager.ChangeCoinSignal.AddListener(AddCoin);
            SignalManager.ViewSignalManager.GetCoinShowSignal.AddListener(AddCoin);
            // The collection initializer adds entries one by one, so two properties that return
            // the same button would throw ArgumentException. RedPacket and btnCash are separate
            // keys that both open the cash screen. Method groups such as View.LingHuaBtnEvent bind
            // to the current View now, while the lambdas call View when the button fires.
            ViewEventTriggerActions = new Dictionary<EventTriggerListener, Action>
            {
                {View.RedPacket, View.OpenCashEvent},
                {View.btnCash, View.OpenCashEvent},
                {View.SettingBtn, ()=> View.SettingEvent()},
                {View.SignBtn, ()=> View.SignBtnEvent()},
                {View.FreeRecRedBtn, ()=> View.FreeRecRedBtnEvent()},
                {View.WalletBtn, ()=> View.WalletBtnEvent()},
                {View.VideoRedPackBtn, ()=> View.VideoRedPackBtnEvent()},
                {View.MusicBtn, ()=> View.MusicBtnEvent()},
                {View.EffectBtn, ()=> View.EffectBtnEvent()},
                {View.ShakeBtn, ()=> View.ShakeBtnEvent()},
                {View.LingHuaBtn, View.LingHuaBtnEvent},
                {View.ShopBtn, View.ShopBtnEvent},
            };
            // Runs after the map is built, so the base sees it filled rather than null.
            base.OnRegister();
        }
        
        public override void OnRemove()
        {
            // The base is torn down before the listeners, and the map is cleared last.
            base.OnRemove();
            View.OnClickSignal.RemoveListener(OnClick);
            Singleton<RedPacketSignalManager>.Instance.ViewSignalManager.RedPacketMainUIRefreshSignal.RemoveListener(View.RefreshRedPacket);
            SignalManager.ViewSignalManager.TowerMainRedPacketMoneySignal.RemoveListener(View.SetRedPacketMoney);
            SignalManager.ViewSignalManager.ShowActivityTipSignal.RemoveListener(View.ShowActivityTip);
            SignalManager.ViewSignalManager.RefreshSignRedDotSignal.RemoveListener(View.RefreshSignRedDot);
            SignalManager.ViewSignalManager.RefreshWalletRedDotSignal.RemoveListener(View.RefreshWalletRedDot);
            SignalManager.ViewSignalManager.RefreshTiXianRedDotSignal.RemoveListener(View.RefreshTiXianRedDot);
            SignalManager.ViewSignalManager.RefreshFreeRedDotSignal.RemoveListener(View.RefreshFreeRedDot);
            SignalManager.ViewSignalManager.RefreshVideoRedDotSignal.RemoveListener(View.RefreshVideoRedDot);
            SignalManager.ViewSignalManager.RefreshFreeRecRedSignal.RemoveListener(View.RefreshFreeRecRedNum);
            SignalManager.ViewSignalManager.RefreshVideoRecRedSignal.RemoveListener(View.RefreshVideoRecRedNum);
            SignalManager.ViewSignalManager.ShowClaimGoldSignal.RemoveListener(_showClaimGold);
            SignalManager.ViewSignalManager.ExpBarValueRefreshSignal.RemoveListener(View.UpdateExpValue);
            SignalManager.ViewSignalManager.LevelRefreshSignal.RemoveListener(View.UpdateLevelShow);
            SignalManager.ViewSignalManager.ChangeCoinSignal.RemoveListener(AddCoin);
            SignalManager.ViewSignalManager.GetCoinShowSignal.RemoveListener(AddCoin);
            // Dropping the map releases its references to the view's buttons and the lambdas over
            // View.
            ViewEventTriggerActions = null;
        }

        // Gold won on these screens (wheel, claim pop-up, more gold) goes to the board's coins.
        private void AddCoin(double coin)
        {
            // The cast truncates toward zero, so 12.9 adds 12 and -3.7 adds -3. A value outside
            // the int range converts to an unspecified number.
            global::Model.instance.AddCoin((int)coin);
        }

        /// <summary>
        /// Overload resolution matches this overload or the one-argument one to each coin signal by
        /// its parameter types. The start position is ignored, and only the amount reaches the
        /// model.
        /// </summary>
        private void AddCoin(double coin, UnityEngine.Vector3 from)
        {
            AddCoin(coin);
        }
    }
}
