/*
 * One user's state in one lottery round on one day, keyed by date plus round. Only join state and
 * progress change over time. Quest and user states are worked out from the clock on every read.
 * The amount, round number, winner count and required progress read through roundDef, so roundDef
 * must be assigned before they are used. Two instances are equal when their ids match.
 */
using System;
using Mmo;
using Mmo.Data;

namespace RedLottery
{
    /// <summary>
    /// 活动进度（实体类）
    /// </summary>
    [Entity, KeySpace("RedLottery.UserQuests")]
    public class UserQuest
    {
        /// <summary>
        /// 活动id，yyyyMMdd + 两位轮次
        /// </summary>
        [Id]
        public long id { get; set; }

        /// <summary>
        /// The roundDef setter keeps this in step, so a stored record can find its round again.
        /// </summary>
        [Column] public int questRoundId { get; set; }


        /// <summary>
        /// （当日）活动日期，比如 2021-06-01
        /// </summary>
        [Column]
        public DateTime questDate { get; set; }

        /// <summary>
        /// 活动开始时间（当天），比如 10:30
        /// </summary>
        public DateTime questBeginTime { get; set; }

        /// <summary>
        /// 活动结束时间（当天），比如 12:30
        /// </summary>
        public DateTime questEndTime { get; set; }

        /// <summary>
        /// 活动状态
        /// </summary>
        public QuestState questState => GetQuestState();

        /// <summary>
        /// 用户的活动状态
        /// </summary>
        public UserQuestState userState => GetUserQuestState();

        /// <summary>
        /// 活动奖励金额（单位：元）
        /// </summary>
        public int questRewardAmount => (int) roundDef.rewardAmount;

        /// <summary>
        /// (第几轮)
        /// </summary>
        public int questRoundNumber => roundDef.id;

        /// <summary>
        /// (名额) 中奖人数
        /// </summary>
        public int questRewardUserNumber => roundDef.rewardUserNumber;

        /// <summary>
        /// (进度) XX人，需要达成的红包领取数量
        /// </summary>
        public int questTotalProgress => roundDef.funcParam0;

        /// <summary>
        /// 用户参与状态：0 不参与，1参与
        /// </summary>
        [Column]
        public int joinState { get; set; }

        /// <summary>
        /// 进度： 用户领取的红包数量（参与后）
        /// </summary>
        [Column]
        public int progress { get; set; }

        /// <summary>
        /// 最小为0
        /// </summary>
        public int progressRemaining => Math.Max(questTotalProgress - progress, 0);

        private RoundDef _roundDef;

        /// <summary>
        /// 填充额外信息（后期不会更改到数据库的值）
        /// </summary>
        public RoundDef roundDef
        {
            get { return _roundDef; }
            set
            {
                _roundDef = value;
                // A null round sets the id to 0.
                questRoundId = _roundDef?.id ?? 0;
            }
        }

        public bool IsJoined => joinState == 1;

        /// <summary>
        /// Example: a round requiring 5 with progress 3 leaves 2, so it is not finished. Progress 7
        /// leaves 0, and a round requiring 0 counts as finished at once.
        /// </summary>
        public bool IsProgressFinished => progressRemaining <= 0;

        /// <summary>
        /// 现在是否是（抽奖）运行时间
        /// </summary>
        public bool IsInRunningTimeNow => IsInRunningTime(DateTime.Now);

        public bool IsInRunningTime(DateTime dateTime)
        {
            // Begin is inclusive and end is exclusive. At exactly the end time the quest is no
            // longer running, and GetQuestState reports Finished.
            return dateTime >= questBeginTime && dateTime < questEndTime;
        }


        /// <summary>
        /// 获取活动状态
        /// </summary>
        private QuestState GetQuestState()
        {
            // The clock is read on each call, so the same object can change state between reads.
            var now = DateTime.Now;
            var questState = QuestState.NotStarted;
            if (questBeginTime > now)
            {
                questState = QuestState.NotStarted;
            }
            else if (questEndTime <= now)
            {
                questState = QuestState.Finished;
            }
            else
            {
                questState = QuestState.Running;
            }

            return questState;
        }

        /// <summary>
        /// 获取用户的活动状态
        /// </summary>
        private UserQuestState GetUserQuestState()
        {
            var userState = UserQuestState.NotStarted;

            if (questState == QuestState.NotStarted)
            {
                userState = UserQuestState.NotStarted;
            }
            else if (questState == QuestState.Running)
            {
                // While a quest is running, joining outranks progress, so a joined user always
                // shows RunningJoined.
                if (IsJoined)
                {
                    userState = UserQuestState.RunningJoined;
                }
                else if (IsProgressFinished)
                {
                    userState = UserQuestState.RunningCanJoin;
                }
                else
                {
                    userState = UserQuestState.RunningCannotJoin;
                }
            }
            else if (questState == QuestState.Finished)
            {
                // After the end, a joined user always gets FinishedJoinedNotReward; this method
                // has no winning state.
                if (IsJoined)
                {
                    userState = UserQuestState.FinishedJoinedNotReward;
                }
                else
                {
                    userState = UserQuestState.FinishedNotJoined;
                }
            }

            return userState;
        }

        public override string ToString()
        {
            return ObjectUtils.ToStringReflection(this);
        }

        public static long GenerateId(DateTime requestDate, int round)
        {
            // Round 3 yields the eight date digits followed by 03. A round of 100 or more adds
            // digits instead of being cut to two.
            return long.Parse(requestDate.ToString("yyyyMMdd") + round.ToString().PadLeft(2, '0'));
        }

        protected bool Equals(UserQuest other)
        {
            return id == other.id;
        }

        public override bool Equals(object obj)
        {
            if (obj is null) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Types must match exactly, so an instance of a subclass never equals a UserQuest.
            if (obj.GetType() != this.GetType()) return false;
            return Equals((UserQuest) obj);
        }

        /// <summary>
        /// Hashing the id keeps hash sets, such as the one in SlimUserQuestResults, consistent with
        /// Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return id.GetHashCode();
        }

        public static bool operator ==(UserQuest left, UserQuest right)
        {
            // object.Equals handles nulls first: two nulls are equal, and a single null is not.
            return Equals(left, right);
        }

        public static bool operator !=(UserQuest left, UserQuest right)
        {
            return !Equals(left, right);
        }
    }
}
