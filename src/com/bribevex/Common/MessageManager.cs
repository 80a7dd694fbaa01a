/*
 * Routes the game's client–server traffic. Send methods build request objects and call their
 * SendMessage, while Update takes one buffered reply per frame, reads its errorCode and dispatches
 * it by message type to an overloaded HandleMessage. Those handlers write into TowerModel,
 * ActivityModel and similar singletons and fire UI signals. Login is a chain: SendWeChatLogin's
 * reply stores the player's identity and calls SendLoginMsg, whose reply builds the player info,
 * syncs server time and sets IsInitSuccess. Callers can attach callbacks through two string-keyed
 * listener tables, which some handlers invoke and then remove. Init must run first, because Update
 * stays idle until it has started NetworkManager.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using System.Net.Sockets;
using System.Text;
using DG.Tweening;
using com.bribevex.Activity;
using com.bribevex.ChannelSDK;
using com.bribevex.Context.Game.RedPacket;
using com.bribevex.Context.Game.Tower;
using com.bribevex.Context.Game.Login;
using com.bribevex.Context.UI;
using com.bribevex.SDK.Http;
using com.bribevex.SDK.RedPacket;

namespace com.bribevex.Common
{
    public class MessageManager : MonoBehaviour
    {
        /// <summary>
        /// Set by the first Awake only; components that wake later leave it pointing at the first
        /// one.
        /// </summary>
        public static MessageManager Instance;
        
        /// <summary>
        /// Holds the last login code that was sent. SendWeChatLogin overwrites it on each call, and
        /// the retry box in Init resends it.
        /// </summary>
        public string code = "YOUR_WECHAT_LOGIN_CODE";
        
        /// <summary>
        /// Parameterless callbacks keyed by message type, one per key. HandleError empties this
        /// table on every server error.
        /// </summary>
        private Dictionary<string, Action> msgHandleDic = new Dictionary<string, Action>();
        /// <summary>
        /// Callbacks that receive the reply object, keyed the same way. ClearListener does not
        /// touch this table, so entries here outlive server errors and go away only through
        /// RemoveListener.
        /// </summary>
        private Dictionary<string, Action<GCBase>> msgHandleDicPara = new Dictionary<string, Action<GCBase>>();

        public static bool IsInitSuccess; //是否连接成功
        /// <summary>
        /// Error code of the reply most recently parsed in Update; zero means the typed handler
        /// ran.
        /// </summary>
        public int errorCode;
        /// <summary>
        /// Read by IsConnectServer; nothing in this class assigns it.
        /// </summary>
        public string PlayerId;
        /// <summary>
        /// Guards Init against running twice and keeps Update idle until networking has been
        /// started.
        /// </summary>
        private bool IsInit;
        public bool IsOpenLog;
        public string Url;
        public DeviceInfo deviceInfo;
        /// <summary>
        /// Success callback from the latest SendVideo call; ReceiveVideoResult runs it and then
        /// clears it.
        /// </summary>
        private Action _videoAction;
        /// <summary>
        /// Counts network errors that happen before login completes while the main tower view is
        /// closed. Nothing in this class resets it, so once it reaches two, every further such
        /// error opens the retry box.
        /// </summary>
        private int _reconnectTimes;

        /// <summary>
        /// The first instance registers itself and caches DeviceInfo. A second instance returns
        /// early, so its deviceInfo field stays unset.
        /// </summary>
        void Awake()
        {
            if (Instance != null)
            {
                return;
            }
            Instance = this;
            deviceInfo = DeviceInfo.Instance;
        }

        public void SetIsOpenLog(bool state)
        {
            IsOpenLog = state;
        }
        
        private string fakerPackName;

        /// <summary>
        /// Returns the stored package name, filling it lazily with the app identifier when it is
        /// null or empty. Passing null or an empty string to SetFakerPackName therefore makes the
        /// next call fall back to the identifier again.
        /// </summary>
        public string GetFakerPackName()
        {
            if (string.IsNullOrEmpty(fakerPackName))
            {
                fakerPackName = Application.identifier;
            }
            return fakerPackName;
        }
        
        public void SetFakerPackName(string name)
        {
            fakerPackName = name;
        }

        /// <summary>
        /// Runs only once. It starts NetworkManager, hooks the network error handler, registers the
        /// redPackDraw result listener, reads the server URL and initialises RedPacketModel. The
        /// listener and the two interval values (defaults 50 and 30) are passed to RedPacketModel
        /// unchanged.
        /// </summary>
        public void Init(RedPacketListener listener=null, float _successRedPacketInterval = 50, float _failedRedPacketInterval = 30)
        {
            if (IsInit)
            {
                return;
            }

            print(UnityMainThreadDispatcher.Instance.name);
            
            NetworkManager.Init();
            // Once this is set, Update starts polling the network buffer on the next frame.
            IsInit = true;
            
            // On every network error the waiting indicator and the raycast blocker are hidden, so
            // the UI is not left locked.
            NetworkManager.errorHandlerAction += () =>
            {
                Singleton<UIModel>.Instance.IsShowWaitServerResponse = false;
                Singleton<UIModel>.Instance.UIBlockRaycastShow = false;
                // Before login completes and outside the main tower view, errors count toward the
                // retry box. After login, or with that view open, only a short failure prompt is
                // shown.
                if (!IsInitSuccess && !Singleton<UIModel>.Instance.IsUIActive(UIDefine.Name.TowerMain))
                {
                    _reconnectTimes++;
                    // The first failure passes silently; the second and every later one open the
                    // message box.
                    if (_reconnectTimes >= 2)
                    {
                        Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new com.bribevex.Context.UI.OpenUICommand.CommandParam
                        {
                            UIName = UIDefine.Name.MessageBox1,
                            ShowParams = new OpenMessageBoxCommand.CommandParam[]
                            {
                                new OpenMessageBoxCommand.CommandParam
                                {
                                    // Confirming resends the stored code, which restarts the whole
                                    // login chain from the first step.
                                    ConfirmAction = () =>
                                    {
                                        SendWeChatLogin(code);
                                    }
                                }
                            }
                        });
                    }
                }
                else
                {
                    Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("网络连接失败!");
                }
            };
            
            // ReceiveSubResult takes the reply object, so it goes into the parameter table, which
            // HandleError's clearing does not reach.
            AddListener("redPackDraw",ReceiveSubResult);
            
            Url = ConfigManager.AppInfoConfig.ServerBaseURL;
            // The caller's listener and both interval values are handed on unchanged.
            RedPacketModel.Instance.Init(listener, _successRedPacketInterval, _failedRedPacketInterval);
        }

        /// <summary>
        /// Starts login by storing the code for later retries and sending it. The juniorWeixinLogin
        /// reply continues the chain in HandleMessage(GCWeixinLogin).
        /// </summary>
        public void SendWeChatLogin(string code)
        {
            this.code = code;
            CGWeixinLogin cgWeixinLogin = new CGWeixinLogin(code);
            cgWeixinLogin.SendMessage();
        }
        
        /// <summary>
        /// The juniorWeixinCash reply is handled using TowerModel's current tab type, charge id and
        /// selected index. Those values should describe this request by the time the reply arrives.
        /// </summary>
        public void SendWeChatCash(int _chargeId)
        {
            CGWeChatCash cgWeChatCash = new CGWeChatCash(_chargeId);
            cgWeChatCash.SendMessage();
        }

        /// <summary>
        /// Second login step, called from the login reply handler; its LOGIN reply rebuilds
        /// playerInfo.
        /// </summary>
        public void SendLoginMsg()
        {
            CGPlayerLogin cgPlayerLogin = new CGPlayerLogin();
            cgPlayerLogin.SendMessage();
        }
        
        public void SendTenDaySign()
        {
            // Both sign requests use CGSevenDaySign and differ only in the flag, 1 here and 0 in
            // SendSevenDaySign. The SIGN reply handler chooses its branch from
            // TowerModel.signState, not from this flag.
            CGSevenDaySign cgSevenDaySign = new CGSevenDaySign(1);
            cgSevenDaySign.SendMessage();
        }
        
        public void SendSevenDaySign()
        {
            CGSevenDaySign cgSevenDaySign = new CGSevenDaySign(0);
            cgSevenDaySign.SendMessage();
        }
        
        /// <summary>
        /// Also sent automatically after a SIGN reply when signState is 7, using the returned
        /// sign-day count as the reward id.
        /// </summary>
        public void SendSignReward(int _rewardId)
        {
            CGSignReward cgSignReward= new CGSignReward(_rewardId);
            cgSignReward.SendMessage();
        }
        
        /// <summary>
        /// The UPGRADE reply raises the grade by one on the client and replaces the task list.
        /// </summary>
        public void SendLevelUp()
        {
            CGLevelUp cgLevelUp = new CGLevelUp();
            cgLevelUp.SendMessage();
        }

        public void SendClientData(string _data)
        {
            CGClientData cgClientData = new CGClientData(_data);
            cgClientData.SendMessage();
        }
        
        public void SendWalletFreeReward()
        {
            CGWalletFreeReward cgWalletFreeReward = new CGWalletFreeReward();
            cgWalletFreeReward.SendMessage();
        }
        
        /// <summary>
        /// Stores the callback and registers ReceiveVideoResult under VIDEO before sending, so the
        /// reply handler can find it. The callback runs only when the reply's type is NORMAL, while
        /// the listener is removed for every type.
        /// </summary>
        public void SendVideo(VideoType _videoType, int _taskId = 0, Action successfunc = null)
        {
            _videoAction = successfunc;
            CGVideo cgVideo = new CGVideo(_videoType, _taskId);
            AddListener("VIDEO", ReceiveVideoResult);
            cgVideo.SendMessage();
        }
        
        /// <summary>
        /// The TASK_WORK reply replaces and sorts the task list and resets the online time.
        /// </summary>
        public void SendWork(int _taskId)
        {
            CGStartWork cgStartWork = new CGStartWork(_taskId);
            cgStartWork.SendMessage();
        }
        
        public void SendWorkOrPlanReward(int _taskId)
        {
            CGWorkOrPlanReward cgWorkOrPlanReward = new CGWorkOrPlanReward(_taskId);
            cgWorkOrPlanReward.SendMessage();
        }

        /// <summary>
        /// The RED_PACK_COIN reply stores the returned record array and saves base info without
        /// opening a view.
        /// </summary>
        public void SendGetRedCoinWay(long _coin, string _reason)
        {
            CGGetRedCoinWay cgGetRedCoinWay = new CGGetRedCoinWay(_coin, _reason);
            cgGetRedCoinWay.SendMessage();
        }
        
        /// <summary>
        /// The reply stores the records and opens the red packet record view.
        /// </summary>
        public void SendGetRedCoinRecord()
        {
            CGGetRedCoinRecord cgGetRedCoinRecord = new CGGetRedCoinRecord();
            cgGetRedCoinRecord.SendMessage();
        }

        public void SendUseBomb()
        {
            CGUseBomb cgUseBomb = new CGUseBomb();
            cgUseBomb.SendMessage();
        }
        
        /// <summary>
        /// Also sent after a successful cash-out on tab 2, so that the LEGAL_MONEY reply refreshes
        /// the amount shown there.
        /// </summary>
        public void SendLegalMoney()
        {
            CGLegalMoney cgLegalMoney = new CGLegalMoney();
            cgLegalMoney.SendMessage();
        }
        
        /// <summary>
        /// Forwards a redPackDraw reply to the red packet view signal. The as-cast yields null when
        /// the object is some other GCBase type.
        /// </summary>
        private void ReceiveSubResult(GCBase msg)
        {
            Singleton<RedPacketSignalManager>.Instance.ViewSignalManager.RedPacketReceiveSubResultSignal
                .Dispatch(msg as GCRedPackDraw);
        }

		/// <summary>
		/// Runs the stored video callback at most once, then clears it so a later reply cannot run
		/// it again.
		/// </summary>
		private void ReceiveVideoResult()
		{
			_videoAction?.Invoke();
			_videoAction = null;
		}

		/// <summary>
		/// Handles at most one buffered message per frame. The payload is decoded with
		/// Encoding.Default and parsed first as GCBase to read errorCode. Any nonzero code goes to
		/// HandleError and skips the typed handler, and types not listed in the switch are dropped.
		/// </summary>
		void Update()
        {
            if (!IsInit)
            {
                return;
            }
            if (!NetworkManager.HasBufferedMessage()) {
	            return;
            }
            Message msg = NetworkManager.GetBufferedMessage();
            // Every reply, whether it succeeded or failed, lifts the raycast blocker.
            Singleton<UIModel>.Instance.UIBlockRaycastShow = false;
            string _encodeString = Encoding.Default.GetString(msg.Payload);
            
            // The JSON is parsed twice: here for the shared errorCode, and again below as the
            // concrete reply type.
            GCBase gcBase = JsonUtility.FromJson<GCBase>(_encodeString);
            errorCode = gcBase.errorCode;
            if (errorCode != 0)
            {
                HandleError(errorCode);
                return;
            }
            
            switch (msg.Type)
            {
                case "juniorWeixinLogin":
                {
                    GCWeixinLogin gcWeixinLogin = JsonUtility.FromJson<GCWeixinLogin>(_encodeString);
                    HandleMessage(gcWeixinLogin);
                    break;
                }
                case "juniorWeixinCash":
                {
                    GCWeChatCash gcWeChatCash = JsonUtility.FromJson<GCWeChatCash>(_encodeString);
                    HandleMessage(gcWeChatCash);
                    break;
                }    
                case "LOGIN":
                {
                    GCBallLogin gcBallLogin = JsonUtility.FromJson<GCBallLogin>(_encodeString);
                    HandleMessage(gcBallLogin);
                    break;
                }
                case "SIGN":
                {
                    GCSevenDaySign gcSevenDaySign = JsonUtility.FromJson<GCSevenDaySign>(_encodeString);
                    HandleMessage(gcSevenDaySign);
                    break;
                }
                case "SIGN_REWARD":
                {
                    GCSignReward gcSignReward = JsonUtility.FromJson<GCSignReward>(_encodeString);
                    HandleMessage(gcSignReward);
                    break;
                }
                case "PAPER_MONEY_FREE":
                {
                    GCWalletFreeReward gcWalletFreeReward = JsonUtility.FromJson<GCWalletFreeReward>(_encodeString);
                    HandleMessage(gcWalletFreeReward);
                    break;
                }
                case "VIDEO":
                {
                    GCVideo gcVideo = JsonUtility.FromJson<GCVideo>(_encodeString);
                    HandleMessage(gcVideo);
                    break;
                }
                case "TASK_WORK":
                {
                    GCWork gcWork = JsonUtility.FromJson<GCWork>(_encodeString);
                    HandleMessage(gcWork);
                    break;
                }
                case "TASK_REWARD":
                {
                    GCWorkOrPlanReward gcWorkOrPlanReward = JsonUtility.FromJson<GCWorkOrPlanReward>(_encodeString);
                    HandleMessage(gcWorkOrPlanReward);
                    break;
                }
                case "RED_PACK_COIN":
                {
                    GCGetRedCoinWay gcGetRedCoinWay = JsonUtility.FromJson<GCGetRedCoinWay>(_encodeString);
                    HandleMessage(gcGetRedCoinWay);
                    break;
                }
                case "RED_PACK_COIN_RECORD":
                {
                    GCGetRedCoinRecord gcGetRedCoinRecord = JsonUtility.FromJson<GCGetRedCoinRecord>(_encodeString);
                    HandleMessage(gcGetRedCoinRecord);
                    break;
                }
                case "USE_WELFARE":
                {
                    GCUseBomb gcUseBomb = JsonUtility.FromJson<GCUseBomb>(_encodeString);
                    HandleMessage(gcUseBomb);
                    break;
                }
                case "UPGRADE":
                {
                    GCLevelUp gcLevelUp = JsonUtility.FromJson<GCLevelUp>(_encodeString);
                    HandleMessage(gcLevelUp);
                    break;
                }
                case "LEGAL_MONEY":
                {
                    GCLegalMoney gcLegalMoney = JsonUtility.FromJson<GCLegalMoney>(_encodeString);
                    HandleMessage(gcLegalMoney);
                    break;
                }
                // Red packet replies go to RedPacketHandleMessage instead of the overloads in this
                // class.
                case "redPackInfo":
                    {
                        GCRedPackInfo gc = JsonUtility.FromJson<GCRedPackInfo>(_encodeString);
                        RedPacketHandleMessage.HandleRedPackMessage(gc);
                        break;
                    }
                case "redPackRand":
                    {
                        GCRedPackRand gc = JsonUtility.FromJson<GCRedPackRand>(_encodeString);
                        RedPacketHandleMessage.HandleRedPackMessage(gc);
                        break;
                    }
                case "redPackGain":
                    {
                        GCRedPackGain gc = JsonUtility.FromJson<GCRedPackGain>(_encodeString);
                        RedPacketHandleMessage.HandleRedPackMessage(gc);
                        break;
                    }
                case "redPackDraw":
                    {
                        GCRedPackDraw gc = JsonUtility.FromJson<GCRedPackDraw>(_encodeString);
                        RedPacketHandleMessage.HandleRedPackMessage(gc);
                        break;
                    }
                case "redPackDrawRecord":
                    {
                        GCRedPackDrawRecord gc = JsonUtility.FromJson<GCRedPackDrawRecord>(_encodeString);
                        RedPacketHandleMessage.HandleRedPackMessage(gc);
                        break;
                    }
                // Phone replies are passed to ChipHandleMessage.
                case "PHONE_INIT_V2":
                {
                    GCPhoneInit gc = JsonUtility.FromJson<GCPhoneInit>(_encodeString);
                    ChipHandleMessage.HandleMessage(gc);
                    break;
                }
                case "PHONE_SIGN_V2":
                {
                    GCPhoneSign gc = JsonUtility.FromJson<GCPhoneSign>(_encodeString);
                    ChipHandleMessage.HandleMessage(gc);
                    break;
                }
                case "PHONE_DRAW_V2":
                {
                    GCPhoneDraw gc = JsonUtility.FromJson<GCPhoneDraw>(_encodeString);
                    ChipHandleMessage.HandleMessage(gc);
                    break;
                }
                // These three replies serve the newer-award requests below; the first two fire the
                // callbacks those requests registered.
                case "BEGINNER_DRAW_INFO":
                {
                    GCNewerAward gcNewerAward = JsonUtility.FromJson<GCNewerAward>(_encodeString);
                    HandleMessage(gcNewerAward);
                    break;
                }
                case "BEGINNER_DRAW":
                {
                    GCNewerAwardProgress gcNewerAwardProgress = JsonUtility.FromJson<GCNewerAwardProgress>(_encodeString);
                    HandleMessage(gcNewerAwardProgress);
                    break;
                }
                case "BEGINNER_DRAW_RECORD":
                {
                    GCNewerAwardRecord gcNewerAwardRecord = JsonUtility.FromJson<GCNewerAwardRecord>(_encodeString);
                    HandleMessage(gcNewerAwardRecord);
                    break;
                }
            }   

        }
        
        /// <summary>
        /// Registers a one-shot callback. It runs when BEGINNER_DRAW_INFO arrives, after the
        /// activity data has been stored, and is then removed.
        /// </summary>
        public void SendNewerAwardInitMsg(Action action)
        {
            CGNewerAward cgNewerAward = new CGNewerAward();
            AddListener("BEGINNER_DRAW_INFO", action);
            cgNewerAward.SendMessage();
        }
        
        /// <summary>
        /// Registers the callback for BEGINNER_DRAW. The handler runs it without removing it, so it
        /// stays until it is replaced, removed or cleared by a server error.
        /// </summary>
        public void SendNewerAwardDrawMsg(int taskId, Action action)
        {
            CGNewerAwardProgress cgNewerAwardProgress = new CGNewerAwardProgress(taskId);
            AddListener("BEGINNER_DRAW", action);
            cgNewerAwardProgress.SendMessage();
        }
        
        /// <summary>
        /// The reply rebuilds the award record list and opens the record view.
        /// </summary>
        public void SendNewerAwardRecordMsg()
        {
            CGNewerAwardRecord cgNewerAwardRecord = new CGNewerAwardRecord();
            cgNewerAwardRecord.SendMessage();
        }

        

        #region 消息接收处理
        
        /// <summary>
        /// Clears the parameterless listener table first, so callbacks waiting from SendVideo and
        /// the newer-award calls are dropped on any error, including 21. Code 21 then shows
        /// nothing. Other codes are looked up in the wrong-text table; when no row exists the
        /// prompt names the code, for example "not exist code:5".
        /// </summary>
        private void HandleError(int errorCode)
        {
            ClearListener();
            if (errorCode == 21)
            {
                return;
            }
            TableTemplateWrongTextDict wrongInfo = ManagerMediator.DataManager.GetTableData<TableTemplateWrongTextDict>(errorCode);
            if (wrongInfo == null)
            {
                Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("not exist code:"+errorCode);
                return;
            }
            Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch(wrongInfo.Content);
        }
        
        /// <summary>
        /// Both success and userInfoReqSuccess must be true before openid, token, avatar, nickname
        /// and player id are stored in TowerModel and SendLoginMsg continues the chain. Otherwise a
        /// failure prompt is shown and login stops at this step.
        /// </summary>
        private void HandleMessage(GCWeixinLogin gcWeChat)
        {
            if (gcWeChat.success)
            {
                if (gcWeChat.userInfoReqSuccess)
                {
                    Singleton<TowerModel>.Instance.SetOpenId(gcWeChat.openid);
                    Singleton<TowerModel>.Instance.SetAccessToken(gcWeChat.access_token);
                    Singleton<TowerModel>.Instance.SetAvatar(gcWeChat.avatar);
                    Singleton<TowerModel>.Instance.SetNickName(gcWeChat.nickName);
                    Singleton<TowerModel>.Instance.SetPlayerID(gcWeChat.playerId);
                    SendLoginMsg();
                }
                else
                {
                    Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("用户信息获取失败");
                }
            }
            else
            {
                Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("微信登录失败");
            }    
        }
        
        /// <summary>
        /// A cash-out reply has three outcomes. If it is not permitted, a check is reported, the
        /// under-review text is shown and the method returns. Success updates local balances
        /// according to the tab, and failure shows a prompt and reports. Tab types 1 and 2 are
        /// matched directly, and every other value takes the piggy bank branch.
        /// </summary>
        private void HandleMessage(GCWeChatCash gcWeChatCash)
        {
            if (!gcWeChatCash.permit)
            {
                // Each report tag is the cash-out type concatenated with platformMoney's string
                // form.
                if (Singleton<TowerModel>.Instance.curTiXianTabType == 1) AllSDKManager.CashOutCheckReport(CashOutType.REDMONEY + gcWeChatCash.platformMoney.ToString());
                else if (Singleton<TowerModel>.Instance.curTiXianTabType == 2) AllSDKManager.CashOutCheckReport(CashOutType.LINGHUAQIAN + gcWeChatCash.platformMoney.ToString());
                else AllSDKManager.CashOutCheckReport(CashOutType.PIGGY_BANK + gcWeChatCash.platformMoney.ToString());
                Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch(ManagerMediator.TextDict.GetString(TextDictType.RedPacketShenHeZhong));
                return;
            }
            if (gcWeChatCash.success)
            {
                Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch(ManagerMediator.TextDict.GetString(TextDictType.CashAdvanceRecordSuccess));
                if (Singleton<TowerModel>.Instance.curTiXianTabType == 1)
                {
                    AllSDKManager.CashOutSuccessReport(CashOutType.REDMONEY + gcWeChatCash.platformMoney.ToString());
                    
                    // Records the charge id as paid and deducts the chosen amount locally,
                    // indexing tiXianMoney1 with the 1-based curSelectIndex. Example: if index 2
                    // holds 0.3, the product is 3000 and is truncated to long before it is
                    // subtracted.
                    Singleton<TowerModel>.Instance.playerInfo.intListData.paymentList.Add(Singleton<TowerModel>.Instance.curChargeID);
                    Singleton<TowerModel>.Instance.playerInfo.longData.redPackCoin -= (long)(Singleton<TowerModel>.Instance.tiXianMoney1[Singleton<TowerModel>.Instance.curSelectIndex-1] * 10000);
                    Singleton<TowerSignalManager>.Instance.ViewSignalManager.RefreshTiXianTab1Signal.Dispatch();
                }
                else if (Singleton<TowerModel>.Instance.curTiXianTabType == 2)
                {
                    AllSDKManager.CashOutSuccessReport(CashOutType.LINGHUAQIAN + gcWeChatCash.platformMoney.ToString());
                    // Tab 2's balance is not changed locally; it is fetched again, and the
                    // LEGAL_MONEY reply refreshes tab 2.
                    SendLegalMoney();
                }
                else
                {
                    // Only wallet type 1 is reported and marks entry 1 as paid. The type is then
                    // reset to 0 whatever it was.
                    if (Singleton<TowerModel>.Instance.curWalletTiXianType == 1)
                    {
                        AllSDKManager.CashOutSuccessReport(CashOutType.PIGGY_BANK + gcWeChatCash.platformMoney.ToString());
                        Singleton<TowerModel>.Instance.playerInfo.intListData.paymentList.Add(1);
                    }
                    
                    Singleton<TowerModel>.Instance.curWalletTiXianType = 0;
                    Singleton<TowerSignalManager>.Instance.ViewSignalManager.RefreshWalletInfoSignal.Dispatch();
                }
                // Runs for every successful tab and pushes the current coin total and red-dot
                // state to the views.
                Singleton<TowerSignalManager>.Instance.ViewSignalManager.TowerMainRedPacketMoneySignal.Dispatch(Singleton<TowerModel>.Instance.playerInfo.longData.redPackCoin);
                Singleton<TowerSignalManager>.Instance.ViewSignalManager.RefreshTiXianRedDotSignal.Dispatch();
            }
            else
            {
                Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("提现失败");
                if (Singleton<TowerModel>.Instance.curTiXianTabType == 1) AllSDKManager.CashOutFailReport(CashOutType.REDMONEY + gcWeChatCash.platformMoney.ToString());
                else if (Singleton<TowerModel>.Instance.curTiXianTabType == 2) AllSDKManager.CashOutFailReport(CashOutType.LINGHUAQIAN + gcWeChatCash.platformMoney.ToString());
                else AllSDKManager.CashOutFailReport(CashOutType.PIGGY_BANK + gcWeChatCash.platformMoney.ToString());
            }
        }
        
        /// <summary>
        /// Replaces playerInfo wholesale with the LOGIN reply's fields, sorts the tasks and syncs
        /// server time. It then sets the init flag before handing off to LoginModel.GotoLogin.
        /// </summary>
        private void HandleMessage(GCBallLogin gcPlayerInfo)
        {
            Singleton<TowerModel>.Instance.playerInfo = new BallPlayerInfo
            {
                createTime = gcPlayerInfo.createTime,
                serverTime = gcPlayerInfo.serverTime,
                taskList = gcPlayerInfo.taskList,
                
                intData = gcPlayerInfo.intData,
                intListData = gcPlayerInfo.intListData,
                longData = gcPlayerInfo.longData,
                stringData = gcPlayerInfo.stringData,
                timeData = gcPlayerInfo.timeData,
                intKeyValueListData = gcPlayerInfo.intKeyValueListData,
                data = gcPlayerInfo.data
            };
            
            Singleton<TowerModel>.Instance.SortTaskList(Singleton<TowerModel>.Instance.playerInfo.taskList);
            
            ManagerMediator.SystemTimeManager.ServerTime = gcPlayerInfo.serverTime;
            // From here on, network errors show the short prompt instead of the retry box.
            IsInitSuccess = true;
            Singleton<LoginModel>.Instance.GotoLogin();
        }
        
        /// <summary>
        /// A signState of 7 selects the coin sign-in: it stores the days with status 1, then
        /// requests the reward for that day count. Any other signState stores cash sign days,
        /// refreshes that view and shows a prompt. Both paths refresh the sign red dot.
        /// </summary>
        private void HandleMessage(GCSevenDaySign gcSevenDaySign)
        {
            if (Singleton<TowerModel>.Instance.signState == 7)
            {
                Singleton<TowerModel>.Instance.playerInfo.intData.redPackCoinSignDays = gcSevenDaySign.signDays;
                Singleton<TowerModel>.Instance.playerInfo.intData.redPackCoinSignStatus = 1;
                
                SendSignReward(gcSevenDaySign.signDays);
            }
            else
            {
                Singleton<TowerModel>.Instance.playerInfo.intData.cashSignDays = gcSevenDaySign.signDays;
                Singleton<TowerModel>.Instance.playerInfo.intData.cashSignStatus = 1;
                Singleton<TowerSignalManager>.Instance.ViewSignalManager.RefreshTenSignSignal.Dispatch();
                Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("签到成功");
            }
            
            Singleton<TowerSignalManager>.Instance.ViewSignalManager.RefreshSignRedDotSignal.Dispatch();
        }
        
        private void HandleMessage(GCSignReward gcSignReward)
        {
            // The coin total is overwritten with the server value rather than added to. The reward
            // amount is cast to int for the reward view.
            Singleton<TowerModel>.Instance.playerInfo.longData.redPackCoin = gcSignReward.redPackCoin;
            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new com.bribevex.Context.UI.OpenUICommand.CommandParam
            {
                UIName = UIDefine.Name.GetCoinReward,
                ShowParams = new object[]
                {
                    (int)gcSignReward.reward,
                    false
                }
            });
            Singleton<TowerSignalManager>.Instance.ViewSignalManager.RefreshSevenSignSignal.Dispatch();
            Singleton<TowerSignalManager>.Instance.ViewSignalManager.TowerMainRedPacketMoneySignal.Dispatch(Singleton<TowerModel>.Instance.playerInfo.longData.redPackCoin);
        }
        
        /// <summary>
        /// Copies the server's paper money level, amount, free count and free time, then opens the
        /// view with the free amount and PAPER_MONEY_FREE_VIDEO as its video type.
        /// </summary>
        private void HandleMessage(GCWalletFreeReward gCWalletFreeReward)
        {
            Singleton<TowerModel>.Instance.playerInfo.intData.paperMoneyLevel = gCWalletFreeReward.paperMoneyLevel;
            Singleton<TowerModel>.Instance.playerInfo.longData.paperMoney = gCWalletFreeReward.paperMoney;
            Singleton<TowerModel>.Instance.playerInfo.intData.paperMoneyFreeCount = gCWalletFreeReward.paperMoneyFreeCount;
            Singleton<TowerModel>.Instance.playerInfo.timeData.paperMoneyFreeTime = gCWalletFreeReward.paperMoneyFreeTime;
            
            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new com.bribevex.Context.UI.OpenUICommand.CommandParam
            {
                UIName = UIDefine.Name.GetPaperCoin,
                ShowParams = new object[]
                {
                    (int)gCWalletFreeReward.paperMoneyFree,
                    VideoType.PAPER_MONEY_FREE_VIDEO
                }
            });
            Singleton<TowerSignalManager>.Instance.ViewSignalManager.RefreshWalletInfoSignal.Dispatch();
            Singleton<TowerSignalManager>.Instance.ViewSignalManager.RefreshWalletRedDotSignal.Dispatch();
        }
        
        private void HandleMessage(GCVideo gCVideo)
        {
            // videoCount is stored for every type, including type values that no case matches.
            Singleton<TowerModel>.Instance.playerInfo.intData.videoCount = gCVideo.videoCount;
            switch (gCVideo.type)
            {
                // TASK also replaces and sorts the tasks, refreshes the plan and work views and
                // plays both reward effects with a fixed 1500.
                case VideoType.TASK:
                    Singleton<TowerModel>.Instance.playerInfo.intData.paperMoneyLevel = gCVideo.paperMoneyLevel;
                    Singleton<TowerModel>.Instance.playerInfo.longData.paperMoney = gCVideo.paperMoney;
                    Singleton<TowerModel>.Instance.playerInfo.intData.paperMoneyVideoCount = gCVideo.paperMoneyVideoCount;
                    Singleton<TowerModel>.Instance.playerInfo.taskList = gCVideo.taskList;
                    Singleton<TowerModel>.Instance.SortTaskList(Singleton<TowerModel>.Instance.playerInfo.taskList);
                    
                    Singleton<TowerSignalManager>.Instance.ViewSignalManager.RefreshWalletInfoSignal.Dispatch();
                    Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIDefine.Name.GetPaperCoin);
                    
                    Singleton<TowerSignalManager>.Instance.ViewSignalManager.RefreshPlanViewSignal.Dispatch();
                    Singleton<TowerSignalManager>.Instance.ViewSignalManager.RefreshWorkViewSignal.Dispatch();
                    Singleton<TowerSignalManager>.Instance.ViewSignalManager.PlanRewardEffectSignal.Dispatch(1500);
                    Singleton<TowerSignalManager>.Instance.ViewSignalManager.WorkRewardEffectSignal.Dispatch(1500);
                    break;
                    
                case VideoType.PAPER_MONEY_VIDEO:
                    Singleton<TowerModel>.Instance.playerInfo.intData.paperMoneyLevel = gCVideo.paperMoneyLevel;
                    Singleton<TowerModel>.Instance.playerInfo.longData.paperMoney = gCVideo.paperMoney;
                    Singleton<TowerModel>.Instance.playerInfo.intData.paperMoneyVideoCount = gCVideo.paperMoneyVideoCount;
                    Singleton<TowerModel>.Instance.playerInfo.taskList = gCVideo.taskList;
                    Singleton<TowerModel>.Instance.SortTaskList(Singleton<TowerModel>.Instance.playerInfo.taskList);
                    
                    Singleton<TowerSignalManager>.Instance.ViewSignalManager.RefreshWalletInfoSignal.Dispatch();
                    break;
                    
                case VideoType.PAPER_MONEY_FREE_VIDEO:
                    Singleton<TowerModel>.Instance.playerInfo.intData.paperMoneyLevel = gCVideo.paperMoneyLevel;
                    Singleton<TowerModel>.Instance.playerInfo.longData.paperMoney = gCVideo.paperMoney;
                    Singleton<TowerModel>.Instance.playerInfo.intData.paperMoneyVideoCount = gCVideo.paperMoneyVideoCount;
                    
                    Singleton<TowerSignalManager>.Instance.ViewSignalManager.RefreshWalletInfoSignal.Dispatch();
                    Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIDefine.Name.GetPaperCoin);
                    break;
                    
                // The reply is passed as the argument, so a parameter-table entry for VIDEO would
                // take precedence. Otherwise the parameterless ReceiveVideoResult registered by
                // SendVideo runs.
                case VideoType.NORMAL:
                    InvokeListener<GCBase>("VIDEO", gCVideo);
                    Singleton<TowerSignalManager>.Instance.ViewSignalManager.RefreshWalletInfoSignal.Dispatch();
                    break;
            }
            
            Singleton<TowerSignalManager>.Instance.ViewSignalManager.RefreshWalletRedDotSignal.Dispatch();
            
            // Removed for every reply type, so a callback stored by SendVideo runs only on a
            // NORMAL reply.
            RemoveListener("VIDEO");
        }

        private void HandleMessage(GCWork gCWork)
        {
            // Code 1 shows the already-working prompt and leaves the task list and online time
            // untouched.
            if (gCWork.errorCode == 1)
            {
                Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("正在打工中");
                return;
            }

            Singleton<TowerModel>.Instance.playerInfo.taskList = gCWork.taskList;
            Singleton<TowerModel>.Instance.SortTaskList(Singleton<TowerModel>.Instance.playerInfo.taskList);
            Singleton<TowerModel>.Instance.ReSetOnlineTime();

            Singleton<TowerSignalManager>.Instance.ViewSignalManager.RefreshWorkViewSignal.Dispatch();
        }
        
        private void HandleMessage(GCWorkOrPlanReward gCWorkOrPlanReward)
        {
            Singleton<TowerModel>.Instance.playerInfo.taskList = gCWorkOrPlanReward.taskList;
            Singleton<TowerModel>.Instance.SortTaskList(Singleton<TowerModel>.Instance.playerInfo.taskList);

            // The amount shown is the server's paper money minus the local value, computed before
            // the local value is overwritten. Example: local 1000 and server 1200 give 200 for
            // both reward effects.
            long addPaperMoney =
                gCWorkOrPlanReward.paperMoney - Singleton<TowerModel>.Instance.playerInfo.longData.paperMoney;
            Singleton<TowerModel>.Instance.playerInfo.longData.paperMoney = gCWorkOrPlanReward.paperMoney;
            Singleton<TowerModel>.Instance.playerInfo.intData.paperMoneyLevel = gCWorkOrPlanReward.paperMoneyLevel;

            Singleton<TowerSignalManager>.Instance.ViewSignalManager.RefreshPlanViewSignal.Dispatch();
            Singleton<TowerSignalManager>.Instance.ViewSignalManager.RefreshWorkViewSignal.Dispatch();
            Singleton<TowerSignalManager>.Instance.ViewSignalManager.RefreshWalletInfoSignal.Dispatch();
            Singleton<TowerSignalManager>.Instance.ViewSignalManager.RefreshWalletRedDotSignal.Dispatch();
            Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIDefine.Name.GetPaperCoin);
            Singleton<TowerSignalManager>.Instance.ViewSignalManager.PlanRewardEffectSignal.Dispatch((int)addPaperMoney);
            Singleton<TowerSignalManager>.Instance.ViewSignalManager.WorkRewardEffectSignal.Dispatch((int)addPaperMoney);
        }
        
        private void HandleMessage(GCGetRedCoinWay gCGetRedCoinWay)
        {
            Singleton<TowerModel>.Instance.redCoinRecrodArray = gCGetRedCoinWay.redPackCoinRecord;
            Singleton<TowerModel>.Instance.SaveBaseInfo();
        }

        private void HandleMessage(GCGetRedCoinRecord gCGetRedCoinRecord)
        {
            Singleton<TowerModel>.Instance.redCoinRecrodArray = gCGetRedCoinRecord.redPackCoinRecord;
            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new com.bribevex.Context.UI.OpenUICommand.CommandParam
            {
                UIName = UIDefine.Name.RedPackRecord
            });
        }
        
        /// <summary>
        /// Only replaces and sorts the task list; no view is refreshed here.
        /// </summary>
        private void HandleMessage(GCUseBomb gcUseBomb)
        {
            Singleton<TowerModel>.Instance.playerInfo.taskList = gcUseBomb.taskList;
            Singleton<TowerModel>.Instance.SortTaskList(Singleton<TowerModel>.Instance.playerInfo.taskList);
        }

        private void HandleMessage(GCLevelUp gcLevelUp)
        {
            // The grade is raised by one on the client instead of being read from the reply. The
            // reward view then receives 10000 and 4.
            Singleton<TowerModel>.Instance.playerInfo.intData.grade += 1;
            Singleton<TowerModel>.Instance.playerInfo.taskList = gcLevelUp.taskList;
            Singleton<TowerModel>.Instance.SortTaskList(Singleton<TowerModel>.Instance.playerInfo.taskList);
            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new com.bribevex.Context.UI.OpenUICommand.CommandParam
            {
                UIName = UIDefine.Name.GetRedCoin,
                ShowParams = new object[]
                {
                    10000,
                    4  //升级
                }
            });
        }

        private void HandleMessage(GCLegalMoney gcLegalMoney)
        {
            // legalMoney is divided by 100 as a float; for example, 250 becomes 2.5.
            Singleton<TowerModel>.Instance.LingHuaMoney = gcLegalMoney.legalMoney/ 100.0f;
            Singleton<TowerSignalManager>.Instance.ViewSignalManager.RefreshTiXianTab2Signal.Dispatch();
        }
        
        

        private void HandleMessage(GCNewerAward gcNewerAward)
        {
            // The data is stored before invoking so the callback can read it. Because no argument
            // is passed, only a parameterless listener can run, and it is removed afterwards.
            Singleton<ActivityModel>.Instance.serverActivityData.gcNewerAward = gcNewerAward;
            InvokeListener<GCBase>("BEGINNER_DRAW_INFO");
            RemoveListener("BEGINNER_DRAW_INFO");
        }
        
        private void HandleMessage(GCNewerAwardProgress gcNewerAwardProgress)
        {
            // Invokes without removing the listener; the reply's content is not stored anywhere.
            InvokeListener<GCBase>("BEGINNER_DRAW");
        }
        
        private void HandleMessage(GCNewerAwardRecord gcNewerAwardRecord)
        {
            // Clears the old list before copying each record's task id and notice time, so the
            // list mirrors the latest reply.
            Singleton<ActivityModel>.Instance.serverActivityData.awardRecords.Clear();
            foreach (var record in gcNewerAwardRecord.records)
            {
                Singleton<ActivityModel>.Instance.serverActivityData.awardRecords
                    .Add(new AwardRecord(record.taskId, record.noticeTime));
            }

            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new com.bribevex.Context.UI.OpenUICommand.CommandParam
            {
                UIName = UIDefine.Name.NewerAwardRecord
            });
        }
        
        #endregion

        #region 监听抽象

        /// <summary>
        /// Adds or replaces the entry. Each key holds one callback, so registering again for the
        /// same message discards the earlier one.
        /// </summary>
        public void AddListener(string msgPath, Action action)
        {
            if (!msgHandleDic.ContainsKey(msgPath))
            {
                msgHandleDic.Add(msgPath, action);
            }
            else
            {
                msgHandleDic[msgPath] = action;
            }
        }
        
        /// <summary>
        /// Same replace-on-duplicate rule for the table of callbacks that receive the reply.
        /// </summary>
        public void AddListener(string msgPath, Action<GCBase> action)
        {
            
            if (!msgHandleDicPara.ContainsKey(msgPath))
            {
                msgHandleDicPara.Add(msgPath, action);
            }
            else{
                msgHandleDicPara[msgPath] = action;
            }
            
        }
        
        /// <summary>
        /// Removes the key from both tables; a key that is missing from either is ignored.
        /// </summary>
        public void RemoveListener(string msgPath)
        {
            if (msgHandleDic.ContainsKey(msgPath))
            {
                msgHandleDic.Remove(msgPath);
            }

            if (msgHandleDicPara.ContainsKey(msgPath))
            {
                msgHandleDicPara.Remove(msgPath);
            }
        }

        /// <summary>
        /// A parameter callback runs only when one exists and cgBase is non-null, and in that case
        /// the parameterless callback for the key is skipped. Otherwise the parameterless one runs
        /// if present. The cast to T throws when cgBase is not a T; every caller here uses GCBase.
        /// </summary>
        public void InvokeListener<T>(string msgPath, GCBase cgBase = null) where T : GCBase
        {
            if (msgHandleDicPara.ContainsKey(msgPath) && cgBase != null)
            {
                msgHandleDicPara[msgPath]((T)cgBase);
                return;
            }

            if (msgHandleDic.ContainsKey(msgPath))
            {
                msgHandleDic[msgPath]?.Invoke();
            }
        }

        /// <summary>
        /// Empties only the parameterless table; callbacks that receive the reply remain
        /// registered.
        /// </summary>
        private void ClearListener()
        {
            msgHandleDic.Clear();
        }

        #endregion

        public bool IsConnectServer()
        {
            // True once PlayerId holds any value, even an empty string.
            return PlayerId != null;
        }
        
        /// <summary>
        /// 获取ms时间戳
        /// </summary>
        /// <returns></returns>
        public static long GetTimeStamp()
        {
            // Milliseconds elapsed since the Unix epoch in UTC, rounded by Convert.ToInt64 to a
            // whole number.
            return Convert.ToInt64((DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalMilliseconds);
        }
        
        /// <summary>
        /// Hashes the UTF-8 bytes of the input with MD5 and writes each of the 16 bytes as two
        /// lowercase hex digits, producing 32 characters. A byte of 10 becomes "0a", and the zero
        /// padding keeps every byte at two digits.
        /// </summary>
        public static string GetMd5Sign(string _str)
        {
            StringBuilder pwd = new StringBuilder();
            System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create();
            //加密Byte[]数组
            byte[] s = md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(_str));
            //byte类型数组转换为字符串
            for (int i = 0; i < s.Length; i++)
            {
                //16进制转换
                pwd = pwd.Append(s[i].ToString("x2"));
            }
            return pwd.ToString();
        }
    }
}
