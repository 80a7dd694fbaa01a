namespace RedLottery
{
    public enum LotteryEventType
    {
        /// <summary>
        /// Values are implicit, so HomeOpenReq is 6. Inserting a member shifts every later event
        /// number.
        /// </summary>
        CommandSetup,
        SpiUserIdRequest,
        SpiUserId,
        SpiRedGiftRewardReceived,
        SpiNotice,

        /// <summary>
        /// 打开欢迎页签
        /// </summary>
        WelcomeOpenReq,

        /// <summary>
        /// 打开主页签
        /// </summary>
        HomeOpenReq,

        /// <summary>
        /// 打开中奖记录页签
        /// </summary>
        HistoryOpenReq,

        /// <summary>
        /// 打开规则页签
        /// </summary>
        RuleOpenReq,
        UserQuestChanged,

        /// <summary>
        /// 参加Quest
        /// </summary>
        UserQuestJoinReq,
        UserQuestListReq,
        UserQuestList,
        UserQuestResultListReq,
        UserQuestResultList,

        WinningUserListReq,
        WinningUserList
    }
}
