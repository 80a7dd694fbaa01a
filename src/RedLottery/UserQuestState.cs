namespace RedLottery
{
    /// <summary>
    /// 用户Quest状态
    /// </summary>
    public enum UserQuestState
    {
        /// <summary>
        /// 未开始
        /// </summary>
        NotStarted,
        /// <summary>
        /// 运行中，不能参加
        /// </summary>
        RunningCannotJoin,
        /// <summary>
        /// 运行中，可以参加
        /// </summary>
        RunningCanJoin,
        /// <summary>
        /// 运行中，已参加
        /// </summary>
        RunningJoined,
        /// <summary>
        /// 已结束，已参加，未领取奖励
        /// </summary>
        FinishedJoinedNotReward,
        /// <summary>
        /// 已结束，未参加
        /// </summary>
        FinishedNotJoined
    };
}
