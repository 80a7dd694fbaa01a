using UnityEngine;
using System.Collections.Generic;
using System;

namespace com.bribevex.Context.Game.Tower
{
    /// <summary>
    /// Player data from the server, grouped by value type. The nested classes are [Serializable] so
    /// they map by field name.
    /// </summary>
    public class BallPlayerInfo
    {
        /// <summary>
        /// 账号创建时间
        /// </summary>
        public long createTime;
        /// <summary>
        /// 服务器时间
        /// </summary>
        public long serverTime;
        /// <summary>
        /// 任务列表
        /// </summary>
        public List<Work> taskList;

        /// <summary>
        /// 整型数据
        /// </summary>
        public IntData intData;
        /// <summary>
        /// 整型列表数据
        /// </summary>
        public IntListData intListData;
        /// <summary>
        /// 长整形数据
        /// </summary>
        public LongData longData;
        /// <summary>
        /// 字符串类型
        /// </summary>
        public StringData stringData;
        /// <summary>
        /// 时间类型
        /// </summary>
        public TimeData timeData;
        /// <summary>
        /// 整型键,整型值,列表类型
        /// </summary>
        public IntKeyValueListData intKeyValueListData;

        /// <summary>
        /// 客户端数据
        /// </summary>
        public Data data;

        [Serializable]
        public class IntData
        {
            /// <summary>
            /// 红包币签到天数
            /// </summary>
            public int redPackCoinSignDays;
            /// <summary>
            /// 现金签到天数
            /// </summary>
            public int cashSignDays;
            /// <summary>
            /// 红包币签到状态 0 未签到 1可签到 2已签到
            /// </summary>
            public int redPackCoinSignStatus;
            /// <summary>
            /// 现金签到状态 0 未签到 1可签到 2已签到
            /// </summary>
            public int cashSignStatus;
            /// <summary>
            /// 登录天数
            /// </summary>
            public int loginDays;
            /// <summary>
            /// 等级
            /// </summary>
            public int grade = 0;
            /// <summary>
            /// 小游戏关卡进度
            /// </summary>
            public int paperMoneyLevel;
            /// <summary>
            /// 小游戏关卡免费领取次数
            /// </summary>
            public int paperMoneyFreeCount;
            /// <summary>
            /// 小游戏关卡视频领取次数
            /// </summary>
            public int paperMoneyVideoCount;
            /// <summary>
            /// 视频领取钞票次数
            /// </summary>
            public int videoCount;
        }

        [Serializable]
        public class IntListData
        {
            /// <summary>
            /// 已充值列表
            /// </summary>
            public List<int> paymentList;
            /// <summary>
            /// 红包币签到奖励
            /// </summary>
            public List<int> redPackCoinSignReward;
        }

        [Serializable]
        public class LongData
        {
            /// <summary>
            /// 红包币数量
            /// </summary>
            public long redPackCoin;
            /// <summary>
            /// 纸币数量
            /// </summary>
            public long paperMoney;
            /// <summary>
            /// 剩余的免费领钱数量
            /// </summary>
            public long paperMoneyFree;
        }

        [Serializable]
        public class StringData
        {
        }

        [Serializable]
        public class TimeData
        {
            /// <summary>
            /// 最近登录时间
            /// </summary>
            public long loginLatest;
            /// <summary>
            /// 红包币签到时间
            /// </summary>
            public long redPackCoinSignTime;
            /// <summary>
            /// 现金签到时间
            /// </summary>
            public long cashSignTime;
            /// <summary>
            /// 免费领钱的最近时间
            /// </summary>
            public long paperMoneyFreeTime;

        }

        //红包币记录
        [Serializable]
        public class RedCoinRecord
        {
            /// <summary>
            /// 金币数量
            /// </summary>
            public long coin;
            /// <summary>
            /// 时间
            /// </summary>
            public string time;
            /// <summary>
            /// 原因
            /// </summary>
            public string reason;
        }

        [Serializable]
        public class IntKeyValueListData
        {

        }

        [Serializable]
        public class Work
        {
            public int id;
            public int count;
            //0未完成 1已完成 2已领取
            public int status;
            public string time;
        }

        [Serializable]
        public class Data
        {
            /// <summary>
            /// 客户端数据
            /// </summary>
            public ClientData clientData;
        }
        [Serializable]
        public class ClientData
        {
            /// <summary>
            /// 转盘红包上次领取时间
            /// </summary>
            public long LastRecFreeRedTime;
            /// <summary>
            /// 观看视频次数
            /// </summary>
            public int VideoRedCoinNum;
            /// <summary>
            /// 免费次数
            /// </summary>
            public int FreeRedCoinNum;

        }


    }
}
