/*
 * Holds the Tower game's shared state and helpers as a singleton: reward tables, player info,
 * cached account fields and lists built at load. Most counters live on Model.instance.baseInfo and
 * are read or changed through thin getters and setters, and the red packet count setters dispatch
 * red-dot refresh signals. Account fields come from PlayerPrefsSystem, and an empty or zero
 * default is written when a key is missing. Init runs LoadData, which rebuilds the wallet and
 * random money lists. The red-dot checks read playerInfo, the work table and the online time
 * counter.
 */
using System.Collections.Generic;
using com.bribevex.ALocalStorage;
using com.bribevex.Common;
using com.bribevex.Context.Game.RedPacket;
using UnityEngine;
using com.bribevex.ChannelSDK;
using UnityEngine.UI;
using System;

namespace com.bribevex.Context.Game.Tower
{
    public class TowerModel : Singleton<TowerModel>, IModelSingleton
    {
        public bool isGetRedPacketViewOpen = true;
        public int ctx = 1;
        public int signState = 7;
        public bool isTenSign = true;
        public bool isSevenSign = true;
        /// <summary>
        /// Twelve entries, as many as con2List and con3List; tiXianMoney2 has seven, as many as
        /// con1List.
        /// </summary>
        public float[] tiXianMoney1 = new float[12] { 0.3f, 0.3f, 0.3f, 0.3f, 0.3f, 0.5f, 0.5f, 0.5f, 1f, 2f, 15, 100f };
        public float[] tiXianMoney2 = new float[7] { 0.3f, 0.5f, 1f, 2f, 5, 10, 50 };
        public List<BallPlayerInfo.RedCoinRecord> redCoinRecrodArray = new List<BallPlayerInfo.RedCoinRecord>();
        public int[] con1List = new int[] { 2, 5, 10, 15, 20, 25, 30 };
        public int[] con2List = new int[] { 1, 1, 1, 1, 2, 3, 5, 7, 10, 15, 20, 30 };
        /// <summary>
        /// GetTiXianRedDotState reads con2List and con3List at index _ptIndex - 1, which its range
        /// check keeps between 0 and 7.
        /// </summary>
        public int[] con3List = new int[] { 0, 20, 40, 60, 80, 115, 150, 185, 285, 485, 1685, 3685 };

        /// <summary>
        /// Set from outside this class; the red-dot and count methods dereference it along with its
        /// taskList, intData and intListData.
        /// </summary>
        public BallPlayerInfo playerInfo;

        /// <summary>
        /// Filled by LoadWalletCashData with the TableTemplatePiggyBankLevel rows whose money is
        /// non-zero.
        /// </summary>
        public List<TableTemplatePiggyBankLevel> walletCashData;
        /// <summary>
        /// GetTiXianRedDotState compares this against 0.3; any amount above that turns its dot on
        /// by itself.
        /// </summary>
        public float LingHuaMoney;
        public int curChargeID;//当前充值ID
        public int curSelectIndex;//界面数据变量

        public List<int> freeRecRedMoneyList;//免费领取红包金额
        public List<int> videoRecRedMoneyList;//视频领取红包金额

        public int curTiXianTabType;//当前提现类型
        public int curWalletTiXianType;//当前钱包提现类型

        public float curTime;//当前记录时间戳

        #region  物理大炮参数
        public bool isCanStartFire = true;
        public bool isWorkTimeCountDown = true;
        #endregion

        #region 服务器数据缓存
        /// <summary>
        /// These are backing fields for the account getters below, and each getter overwrites its
        /// field from PlayerPrefsSystem on every call.
        /// </summary>
        private int firstLoginState;
        private int isShowRedView;
        private string playerID;
        private string openId;
        private string accessToken;
        public bool isShowRedCoinView = true;
        private string avatar;
        private string nickName;

        #endregion

        #region 备份本地记住数据

        /// <summary>
        /// Each of these four private properties returns a fixed number on every read.
        /// </summary>
        private int _mergeLevelShowInterstitialAd
        {
            get
            {
                return 6;
            }
        }

        private int _mergeShowInterstitialAdNums
        {
            get
            {
                return 8;
            }
        }

        private int _mergeCheckRedNums
        {
            get { return 5; }
        }

        private int _mergePopRedNums
        {
            get { return 10; }
        }

        /// <summary>
        /// ShowNative sets this flag and CleanNative clears it. The native-load callback checks it,
        /// so a clean that happens before loading finishes stops the delayed show.
        /// </summary>
        public bool _isNeedShowNative = false;
        #endregion

        #region  保存加载数据操作

        public void SaveData()
        {
        }

        /// <summary>
        /// Only when the stored playerInfo string is null or empty does it read
        /// GameConstantsConfig, discarding the value, and call SaveData. In every case it rebuilds
        /// the wallet and random money lists.
        /// </summary>
        public void LoadData()
        {
            if (string.IsNullOrEmpty(ManagerMediator.GameRecord.Role.playerInfo))
            {
                _ = ManagerMediator.DataManager.ConfigManager.GameConstantsConfig;
                SaveData();
            }

            LoadWalletCashData();
            LoadRandomMoneyData();
        }

        //保存玩家数据
        public void SaveBaseInfo()
        {
            // The last free claim time is stamped with the server time before the save, so the
            // saved record carries a time even when no claim was made.
            SetLastFreeRecRedTime(ManagerMediator.SystemTimeManager.ServerTime);//in case first have click
            Model.instance.SaveData();
        }
        #endregion

        #region 常规变量获取和设置操作方法



        // 获取节点是否震动
        public int GetIsShake()
        {
            return Model.instance.baseInfo.Isshoc;
        }

        // 设置节点震动状态
        public void SetIsShake(int _isShake)
        {
            Model.instance.baseInfo.Isshoc = _isShake;
        }


        // 获取节点经验值
        public double GetCurExp()
        {
            return Model.instance.GetCurExp("");
        }

        // 获取节点等级
        public int GetLevel()
        {
            return Model.instance.GetLevel("");
        }

        // 获取节点关卡
        public int getMission()
        {
            return Model.instance.GetMission("");
        }

        // 获取免费领取红包次数
        public int GetFreeRecRedNum()
        {
            return Model.instance.baseInfo.FreeRedCoinNum;
        }

        // 设置免费领取红包次数
        public void SetFreeRecRedNum(int _num)
        {
            Model.instance.baseInfo.FreeRedCoinNum = _num;
            // Dispatched after the write, so listeners see the new count.
            Singleton<TowerSignalManager>.Instance.ViewSignalManager.RefreshFreeRedDotSignal.Dispatch();
        }

        // 增加免费领取红包次数
        public void AddFreeRecRedNum(int _num)
        {
            // Adds to the stored count; a negative _num lowers it, and nothing stops it from going
            // below zero.
            Model.instance.baseInfo.FreeRedCoinNum += _num;
            Singleton<TowerSignalManager>.Instance.ViewSignalManager.RefreshFreeRedDotSignal.Dispatch();
        }

        // 获取视频领取红包次数
        public int GetVideoRecRedNum()
        {
            return Model.instance.baseInfo.VideoRedCoinNum;
        }

        // 设置视频领取红包次数
        public void SetVideoRecRedNum(int _num)
        {
            Model.instance.baseInfo.VideoRedCoinNum = _num;
            // Same pattern as the free count: write first, then dispatch the video refresh signal.
            Singleton<TowerSignalManager>.Instance.ViewSignalManager.RefreshVideoRedDotSignal.Dispatch();
        }

        // 增加视频领取红包次数
        public void AddVideoRecRedNum(int _num)
        {
            Model.instance.baseInfo.VideoRedCoinNum += _num;
            Singleton<TowerSignalManager>.Instance.ViewSignalManager.RefreshVideoRedDotSignal.Dispatch();
        }
        public int GetVideoRecCount()
        {
            return Model.instance.baseInfo.VideoRecCount;
        }
        public void AddVideoRecCount(int _num)
        {
            // Unlike the red packet counts, changing this count dispatches no refresh signal.
            Model.instance.baseInfo.VideoRecCount += _num;
        }
        //设置上次领取时间
        public void SetLastFreeRecRedTime(long _time)
        {
            Model.instance.baseInfo.LastRecFreeRedTime = _time;
        }
        //重置在线时间
        public void ReSetOnlineTime()
        {
            // AddOnlineTime raises this counter by one per call, and the work checks compare it
            // with each work row's taskTime.
            Model.instance.baseInfo.OnLineTime =0;
        }
        public void AddOnlineTime()
        {
            Model.instance.baseInfo.OnLineTime += 1;
        }
        public long GetOnlineTime()
        {
            return Model.instance.baseInfo.OnLineTime;
        }
        //账号相关
        public string GetPlayerID()
        {
            // A missing key is stored with an empty value, so later calls find it; the access
            // token, open id, avatar and nick name getters follow the same pattern.
            if (Singleton<PlayerPrefsSystem>.Instance.HasPref("playerID"))
            {
                playerID = Singleton<PlayerPrefsSystem>.Instance.GetString("playerID", "");
            }
            else
            {
                playerID = "";
                Singleton<PlayerPrefsSystem>.Instance.SetString("playerID", playerID, true);
            }
            return playerID;
        }

        public void SetPlayerID(string _playerID)
        {
            Singleton<PlayerPrefsSystem>.Instance.SetString("playerID", _playerID, true);
        }

        public string GetAccessToken()
        {
            if (Singleton<PlayerPrefsSystem>.Instance.HasPref("accessToken"))
            {
                accessToken = Singleton<PlayerPrefsSystem>.Instance.GetString("accessToken", "");
            }
            else
            {
                accessToken = "";
                Singleton<PlayerPrefsSystem>.Instance.SetString("accessToken", accessToken, true);
            }
            return accessToken;
        }

        public void SetAccessToken(string _accessToken)
        {
            Singleton<PlayerPrefsSystem>.Instance.SetString("accessToken", _accessToken, true);
        }

        public int GetFirstLoginState()
        {
            // A missing key is stored as 0 and 0 is returned; a present key returns its stored
            // value.
            if (Singleton<PlayerPrefsSystem>.Instance.HasPref("firstLoginState"))
            {
                firstLoginState = Singleton<PlayerPrefsSystem>.Instance.GetInt("firstLoginState", -1);
            }
            else
            {
                firstLoginState = 0;
                Singleton<PlayerPrefsSystem>.Instance.SetInt("firstLoginState", firstLoginState, true);
            }
            return firstLoginState;
        }

        public void SetFirstLoginState(int _firstLoginState)
        {
            Singleton<PlayerPrefsSystem>.Instance.SetInt("firstLoginState", _firstLoginState, true);
        }



        public string GetOpenId()
        {
            if (Singleton<PlayerPrefsSystem>.Instance.HasPref("openId"))
            {
                openId = Singleton<PlayerPrefsSystem>.Instance.GetString("openId", "");
            }
            else
            {
                openId = "";
                Singleton<PlayerPrefsSystem>.Instance.SetString("openId", openId, true);
            }
            return openId;
        }

        public void SetOpenId(string _openId)
        {
            Singleton<PlayerPrefsSystem>.Instance.SetString("openId", _openId, true);
        }

        public string GetAvater()
        {
            if (Singleton<PlayerPrefsSystem>.Instance.HasPref("avatar"))
            {
                avatar = Singleton<PlayerPrefsSystem>.Instance.GetString("avatar", "");
            }
            else
            {
                avatar = "";
                Singleton<PlayerPrefsSystem>.Instance.SetString("avatar", avatar, true);
            }
            return avatar;
        }

        public void SetAvatar(string _avatar)
        {
            Singleton<PlayerPrefsSystem>.Instance.SetString("avatar", _avatar, true);
        }

        public string GetNickName()
        {
            if (Singleton<PlayerPrefsSystem>.Instance.HasPref("nickName"))
            {
                nickName = Singleton<PlayerPrefsSystem>.Instance.GetString("nickName", "");
            }
            else
            {
                nickName = "";
                Singleton<PlayerPrefsSystem>.Instance.SetString("nickName", nickName, true);
            }
            return nickName;
        }

        public void SetNickName(string _nickName)
        {
            Singleton<PlayerPrefsSystem>.Instance.SetString("nickName", _nickName, true);
        }

        public int GetIsShowRedView()
        {
            if (Singleton<PlayerPrefsSystem>.Instance.HasPref("isShowRedView"))
            {
                isShowRedView = Singleton<PlayerPrefsSystem>.Instance.GetInt("isShowRedView", -1);
            }
            else
            {
                isShowRedView = 0;
                Singleton<PlayerPrefsSystem>.Instance.SetInt("isShowRedView", isShowRedView, true);
            }
            return isShowRedView;
        }

        public void SetIsShowRedView(int _isShowRedView)
        {
            Singleton<PlayerPrefsSystem>.Instance.SetInt("isShowRedView", _isShowRedView, true);
        }
        #endregion

        #region TowerModel函数方法
        /// <summary>
        /// Loading entry point: runs LoadData, which rebuilds the lists that the panels read.
        /// </summary>
        public void Init()
        {
            LoadData();
        }

        public void Clear()
        {
        }

        public void OnLoadData()
        {
        }

        public void OnHumanLoginBefore()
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

        public void Tick(float deltaTimeInSecond)
        {

        }

        #region 原生

        public void ShowNative(int posy = -300)
        {
            // Returns at once when the app config reports the next version, leaving
            // _isNeedShowNative as it was.
            if (ConfigManager.AppInfoConfig.IsNextVersion())
            {
                return;
            }

            // The flag is set before the ready check, so a load callback that fires later still
            // knows a show was requested.
            _isNeedShowNative = true;
            if (IdiomSDKManager.readyNative())
            {
                IdiomSDKManager.isShowNative = true;
                IdiomSDKManager.showNative(posy);
            }
            else
            {
                // When no native ad is ready, a load starts. Its callback shows the ad at the
                // captured posy only if CleanNative has not cleared the flag in the meantime.
                IdiomSDKManager.loadNative(() =>
                {
                    if (_isNeedShowNative)
                    {
                        IdiomSDKManager.isShowNative = true;
                        IdiomSDKManager.showNative(posy);
                    }
                });
            }
        }

        public void CleanNative()
        {
            // Only an ad marked as shown is cleaned, and a fresh load follows it.
            if (IdiomSDKManager.isShowNative)
            {
                IdiomSDKManager.isShowNative = false;
                IdiomSDKManager.cleanNative();
                IdiomSDKManager.loadNative();
            }
            _isNeedShowNative = false;
        }

        /// <summary>
        /// Applies the native size first, then sets the requested side and scales the other side to
        /// keep the ratio. Example: a native 200x100 image with targetLength 100 and isWidth true
        /// becomes 100x50. A native width or height of zero on the measured side gives a non-finite
        /// size.
        /// </summary>
        public void SetImageNativeRatioSize(Image image, float targetLength, bool isWidth = true)
        {
            image.SetNativeSize();
            var rect = image.rectTransform.rect;
            if (isWidth)
            {
                var width = rect.width;
                var height = rect.height * targetLength / width;

                image.rectTransform.sizeDelta = new Vector2(targetLength, height);
            }
            else
            {
                var height = rect.height;
                var width = rect.width * targetLength / height;

                image.rectTransform.sizeDelta = new Vector2(width, targetLength);
            }
        }
        #endregion
        /// <summary>
        /// If an interstitial is ready, it reports key and value and shows the ad with showSuccess.
        /// Otherwise it logs, starts a load and calls showFail at once, without waiting for the
        /// load.
        /// </summary>
        public void ShowInterstitialAd(Action showSuccess = null,Action showFail = null, string key = "show", string value = "closeRed")
        {
            if (IdiomSDKManager.readyInterstitialAd())
            {
                AllSDKManager.FullScreenReport(key, value);
                IdiomSDKManager.showInterstitialAd(showSuccess);
            }
            else
            {
                LogManager.Log("====dont have interstitialAd====");
                IdiomSDKManager.loadInterstitialAd();
                showFail?.Invoke();
            }
        }

        /// <summary>
        /// Opens the red packet through RedPacketModel's listener only when that model reports
        /// cash; the return value tells the caller whether anything was opened.
        /// </summary>
        public bool ShowVideoRedPacket()
        {
            //打开红包界面
            if (Singleton<RedPacketModel>.Instance.IsHaveRedCash)
            {
                Singleton<RedPacketModel>.Instance.RedPacketListener.onOpen();
                return true;
            }
            return false;
        }

        /// <summary>
        /// The reward is sent through MessageManager only inside the video success callback.
        /// successfunc is passed on to SendVideo rather than called here, while failfunc goes
        /// straight to ShowVideo.
        /// </summary>
        public void ShowVideNormal(Action successfunc, Action failfunc,string reportValue, VideoType type = VideoType.NORMAL)
        {
            IdiomSDKManager.ShowVideo(() =>
            {
                //发送奖励
                MessageManager.Instance.SendVideo(type, 0, successfunc);
             },failfunc,"rewardSuccess",reportValue);


        }



        #region 玩法控制相关
        /// <summary>
        /// 根据屏幕宽高比获取引导偏移
        /// </summary>
        public float GetGuideOffset(float _basicValue)
        {
            // Scales _basicValue linearly with height/width: a ratio of 1 gives 0 and a ratio of 2
            // gives the full value. Example: 1920x1080 gives k≈1.778, so a base of 100 returns
            // about 77.8. Ratios above 2 go past the base, and ratios below 1 go negative.
            float k = (float)Screen.height / Screen.width;
            float k1 = (float)1.0;
            float k2 = (float)2.00;
            return _basicValue * (k - k1) / (k2 - k1);
        }

        public void LoadWalletCashData()
        {
            // The list is replaced on every call, so repeated loads don't duplicate rows.
            walletCashData = new List<TableTemplatePiggyBankLevel>();
            ManagerMediator.DataManager.TableTemplatesForeach<TableTemplatePiggyBankLevel>((tableRow) =>
            {
                if (tableRow.money != 0)
                {
                    walletCashData.Add(tableRow);
                }
            }, null);
        }

        public void LoadRandomMoneyData()
        {
            freeRecRedMoneyList = new List<int>();
            videoRecRedMoneyList = new List<int>();
            // Both lists are replaced on each call. i runs from 0 through 20 for the free list,
            // giving 21 values from 8000 to 10000 in steps of 100. The video loop runs i from 0
            // through 10, giving 11 values from 3000 to 4000.
            for (int i = 0; i <= 20; i++)
            {
                int _minMondy = 8000;
                freeRecRedMoneyList.Add(_minMondy + 100 * i);

            }
            for (int i = 0; i <= 10; i++)
            {
                int _minMondy = 3000;
                videoRecRedMoneyList.Add(_minMondy + 100 * i);

            }
        }
        public bool GetPlanRedDotState()
        {
            // An empty task list returns false before any indexing; otherwise entries 0 to 3 are
            // checked, and status 1 on any of them turns the dot on.
            if (playerInfo.taskList.Count == 0)
            {
                return false;
            }
            for (int i = 0; i < 4; i++)
            {
                if (playerInfo.taskList[i].status == 1)
                {
                    return true;
                }
            }
            return false;
        }
        public bool GetWorkRedDotState()
        {
            if (playerInfo.taskList.Count == 0)
            {
                return false;
            }
            // taskList entries 4 to 8 pair with work table rows 1 to 5 (index i + 4 with id i +
            // 1). The dot shows when an entry has a non-empty time and the online time has reached
            // that row's taskTime.
            for (int i = 0; i < 5; i++)
            {
                var tableData = ManagerMediator.DataManager.GetTableData<TableTemplatePiggyBankWork>(i + 1);
                if (playerInfo.taskList[i + 4].time != "" && GetOnlineTime() >= tableData.taskTime)
                {
                    return true;
                }
            }
            return false;
        }
        public bool IsWorking()
        {
            if (playerInfo.taskList.Count == 0)
            {
                return false;
            }
            // Same pairing with the opposite comparison: true while any started entry's online
            // time is still below its taskTime.
            for (int i = 0; i < 5; i++)
            {
                var tableData = ManagerMediator.DataManager.GetTableData<TableTemplatePiggyBankWork>(i + 1);
                if (playerInfo.taskList[i + 4].time != "" && GetOnlineTime() < tableData.taskTime)
                {
                    return true;
                }
            }
            return false;
        }
        public bool IsWorkCanRec()
        {
            if (playerInfo.taskList.Count == 0)
            {
                return false;
            }
            // Uses the same test as GetWorkRedDotState.
            for (int i = 0; i < 5; i++)
            {
                var tableData = ManagerMediator.DataManager.GetTableData<TableTemplatePiggyBankWork>(i + 1);
                if (playerInfo.taskList[i + 4].time != "" && GetOnlineTime() >= tableData.taskTime)
                {
                    return true;
                }
            }
            return false;
        }
        public bool GetSignRedDotState()
        {
            // True while either sign status is still 0.
            if (playerInfo.intData.cashSignStatus == 0 || playerInfo.intData.redPackCoinSignStatus == 0)
            {
                return true;
            }
            return false;
        }
        public bool GetWalletRedDotState()
        {
            // Combines the paper money counters (free below 3, video below 10) with the plan and
            // work dots.
            if (playerInfo.intData.paperMoneyFreeCount < 3 || playerInfo.intData.paperMoneyVideoCount < 10 || GetPlanRedDotState() || GetWorkRedDotState())
            {
                return true;
            }
            return false;
        }

        public bool GetTiXianRedDotState()
        {
            if (LingHuaMoney > 0.3f)
            {
                return true;
            }
            //判断0.4可领取
            int _ptFirstCount = 0;
            for (int i = 0; i < playerInfo.intListData.paymentList.Count; i++)
            {
                // Counts the entries that are not 1 and are below 19.
                if (playerInfo.intListData.paymentList[i] != 1 && playerInfo.intListData.paymentList[i] < 19)//214优化提现入口显示
                {
                    _ptFirstCount++;
                }
            }
            // _ptIndex is the next step, counted from 1, and only steps 1 to 8 are checked. Step n
            // needs loginDays of at least con2List[n-1] and videoCount of at least con3List[n-1].
            // Example: with two counted entries, _ptIndex is 3, which needs 1 login day and 40
            // videos.
            int _ptIndex = _ptFirstCount + 1;
            if (_ptIndex < 9)
            {
                if (playerInfo.intData.loginDays >= con2List[_ptIndex - 1] && playerInfo.intData.videoCount >= con3List[_ptIndex - 1])
                {
                    return true;
                }
            }
            return false;
        }

        public int GetTiXianFirstCount()
        {
            int _ptFirstCount = 0;
            for (int i = 0; i < playerInfo.intListData.paymentList.Count; i++)
            {
                // Counts paymentList values from 2 through 6.
                if (playerInfo.intListData.paymentList[i] > 1 && playerInfo.intListData.paymentList[i] < 7)
                {
                    _ptFirstCount++;
                }
            }
            return _ptFirstCount;
        }
        public int GetTiXianSecondCount()
        {
            int _ptSecondCount = 0;
            for (int i = 0; i < playerInfo.intListData.paymentList.Count; i++)
            {
                // Counts paymentList values from 7 through 9.
                if (playerInfo.intListData.paymentList[i] > 6 && playerInfo.intListData.paymentList[i] < 10)
                {
                    _ptSecondCount++;
                }
            }
            return _ptSecondCount;
        }

        public void SortTaskList(List<BallPlayerInfo.Work> _taskList)
        {
            // Sorts in place by ascending id; List.Sort is not stable, so entries with equal ids
            // may swap places.
            _taskList.Sort(delegate (BallPlayerInfo.Work x, BallPlayerInfo.Work y)
            {
                return x.id.CompareTo(y.id);
            });
        }
        #endregion
        #endregion
    }
}
