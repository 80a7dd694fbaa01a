using System;
using System.Collections.Generic;
using com.bribevex.Activity;
using com.bribevex.Context.Game.RedPacket;
using com.bribevex.Context.Game.Tower;
using UnityEngine;

namespace com.bribevex.Common
{
    /// <summary>
    /// The activities' state: phone chips, the server gift, the wheel, more gold and the one-draw
    /// cash chance. The local part (and the ads count) is kept in PlayerPrefs as JSON; the server
    /// part is what the commonTool replies last said.
    /// </summary>
    public class ActivityModel : Singleton<ActivityModel>, IModelSingleton
    {
        public const int SERVER_GIFT_OPEN_LEVEL = 5;
        // Days the server gift lasts from the first one entered.
        public const int SERVER_GIFT_ACTIVITY_TIME = 7;
        public const int TURNTABLE_TIME_LIMIT = 10;
        // Spins that earn the wheel's bonus gold.
        public const int TURNTABLE_REWARD_DRAWTIMES = 5;
        public const int TURNTABLE_REWARD_GOLD = 1000;
        public const int SHI_YUAN_TI_XIAN_EVERYDAY_FREE_NUM = 1;
        public const int SHI_YUAN_TI_XIAN_EVERYDAY_NUM_MAX = 3;
        public const string TurnTableRewardViewResourcesPath = "UI/Element/RewardElement";
        public const string TurnTableTimesElementPath = "UI/Element/TurnTableTimesElement";

        private const string SaveKey = "ActivityModel";

        // Balance (in hundredths) from which the money can be drawn.
        public static int ACT_RED_PACKET_CASH_MONEY_MAX
        {
            get { return ManagerMediator.ConfigManager.GameConstantsConfig.ACT_RED_PACKET_CASH_MONEY_MAX; }
        }

        [Serializable]
        public class ServerGiftState
        {
            // Days entered since the gift began, today included.
            public int playerEnteredDay;
        }

        [Serializable]
        public class LocalActivityData
        {
            public PhoneChipLocalData phoneChipLocalData = new PhoneChipLocalData();
            public PhoneChipSignData redPacketSignData = new PhoneChipSignData();
            public TurntableData turntableData = new TurntableData();
            public MoreGoldData moreGoldData = new MoreGoldData();
            public ServerGiftState serverGiftState = new ServerGiftState();
            // The day (ms) the daily counts were last started.
            public long dayTime;
        }

        public class ServerActivityData
        {
            public PhoneChipServerData phoneChipServerData = new PhoneChipServerData();
            public GCNewerAward gcNewerAward;
            public List<AwardRecord> awardRecords = new List<AwardRecord>();
        }

        [Serializable]
        public class GameDetailData
        {
            public int TotalAdsWatched;

            // The tower floor reached (0 before the board exists).
            public int GameLevel
            {
                get { return null == global::Model.instance ? 0 : Singleton<TowerModel>.Instance.GetLevel(); }
            }

            // The game server's player id, which the commonTool requests carry.
            public string UserId
            {
                get { return Singleton<TowerModel>.Instance.GetPlayerID(); }
            }

            public string ServerUrl
            {
                get { return ConfigManager.AppInfoConfig.ServerBaseURL; }
            }

            // The red-packet balance.
            public float RedpacketMoney
            {
                get { return Singleton<RedPacketModel>.Instance.PlayerMoney; }
            }
        }

        public LocalActivityData localActivityData = new LocalActivityData();
        public GameDetailData gameDetailData = new GameDetailData();
        [NonSerialized]
        public ServerActivityData serverActivityData = new ServerActivityData();
        // What the red packet being opened came from (the video's report tag says it).
        [NonSerialized]
        public OpenRedPacketType OpenRedPacketType = OpenRedPacketType.VideoRedPacket;

        public void Init()
        {
            string json = PlayerPrefs.GetString(SaveKey, string.Empty);
            if (!string.IsNullOrEmpty(json))
            {
                JsonUtility.FromJsonOverwrite(json, this);
            }
        }

        public void SaveData()
        {
            PlayerPrefs.SetString(SaveKey, JsonUtility.ToJson(this));
        }

        public void Clear()
        {
            serverActivityData = new ServerActivityData();
        }

        public void OnLoadData()
        {
        }

        public void OnHumanLogin()
        {
        }

        // The server time is known now: a new day starts the daily counts again, and the phone
        // chips' state is asked for.
        public void OnHumanLoginAfter()
        {
            StartNewDay();
            ChipHandleMessage.SendPhoneInitMsg(gameDetailData.GameLevel);
        }

        public void AfterEnterHallScene()
        {
        }

        public void Tick(float deltaTimeInSecond)
        {
        }

        private void StartNewDay()
        {
            long now = ManagerMediator.SystemTimeManager.ServerTime;
            if (localActivityData.dayTime > 0 && ManagerMediator.SystemTimeManager.IsToday(localActivityData.dayTime))
            {
                return;
            }
            LocalActivityData data = localActivityData;
            data.dayTime = now;
            data.phoneChipLocalData.showVideoCount = 0;
            data.phoneChipLocalData.openRedPacketCount = 0;
            data.phoneChipLocalData.haveChouJiangTimes = ManagerMediator.ConfigManager.GameConstantsConfig.PHONE_EVERYDAY_FREE_CHANCE_NUM;
            data.redPacketSignData.signLuckCount = 0;
            data.turntableData.dailyCount = 0;
            data.moreGoldData.dailyCount = 0;
            data.serverGiftState.playerEnteredDay++;
            SaveData();
        }
    }
}
