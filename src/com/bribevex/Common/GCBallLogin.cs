/*
 * Holds the LOGIN reply: the player state, grouped by value type, plus the creation time and the
 * server's time; the public field names must match the reply's keys to be filled.
 */
using System;
using System.Collections.Generic;
using com.bribevex.Context.Game.Tower;

namespace com.bribevex.Common
{
    /// <summary>
    /// Reply to LOGIN: the whole player state kept by the server.
    /// </summary>
    [Serializable]
    public class GCBallLogin : GCBase
    {
        public long createTime;
        public long serverTime;
        /// <summary>
        /// Same task-list type that GCLevelUp carries after a level is passed.
        /// </summary>
        public List<BallPlayerInfo.Work> taskList;
        public BallPlayerInfo.IntData intData;
        public BallPlayerInfo.IntListData intListData;
        public BallPlayerInfo.LongData longData;
        public BallPlayerInfo.StringData stringData;
        public BallPlayerInfo.TimeData timeData;
        public BallPlayerInfo.IntKeyValueListData intKeyValueListData;
        public BallPlayerInfo.Data data;
    }
}
