/*
 * Constant strings for the lottery UI: labels for each quest state and each user quest state, plus
 * lookup keys for the rule texts.
 */
namespace RedLottery
{
    // ReSharper disable All
    public class R
    {
        public static class strings
        {
            const string Prefix = "RedLottery.";

            public const string JoinProgressFalse = "您未达到参与条件";
            public const string QuestState0 = "可参与"; //QuestState.NotStarted
            public const string QuestState1 = "正在进行"; //QuestState.Running
            public const string QuestState2 = "已结束"; //QuestState.Finished
            public const string UserStateNotStarted = "";
            /// <summary>
            /// Format string whose {0} placeholder takes a number.
            /// </summary>
            public const string UserStateRunningCannotJoin = "距离可参与还需领取{0}个红包";
            public const string UserStateRunningCanJoin = "您已达成抽奖条件";
            public const string UserStateRunningJoined = "等待开奖";
            public const string UserStateFinishedJoinedNotReward = "未中奖,请明天再来";
            public const string UserStateFinishedNotJoined = "未参与抽奖";

            /// <summary>
            /// These values are keys of the form RedLottery.RuleTitle, built from each constant's
            /// own name, not display text.
            /// </summary>
            public const string RuleTitle = "RedLottery." + nameof(RuleTitle);
            public const string RuleBody = "RedLottery." + nameof(RuleBody);
        }
    }
}
