/*
 * Holds the lottery rules. It rebuilds today's quests from the round definitions, tracks progress
 * and joining for the quest whose time window contains now, and supplies quest lists, joined
 * history and a winner list. Today's quests live in the in-memory UserQuestRepository, which is
 * rebuilt on every LoadTodayQuests call. Progress and join state are saved in
 * UserQuestResultRepository and read back by id. Changes go out on the context dispatcher as
 * UserQuestChanged, and a refused join goes out as SpiNotice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using Mmo;
using Mmo.Data;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;

namespace RedLottery
{
    public class LotteryManager
    {
        private readonly string TAG = MethodBase.GetCurrentMethod().DeclaringType.Name;
        [Inject(ContextKeys.CONTEXT_DISPATCHER)] public IEventDispatcher contextDispatcher { private get; set; }
        [Inject] public UserQuestRepository userQuestRepository { private get; set; }
        [Inject] public UserQuestResultRepository userQuestResultRepository { private get; set; }
        [Inject] public RoundDefRepository roundDefRepository { private get; set; }
        [Inject] public NpcDefRepository npcDefRepository { private get; set; }
        [Inject] public LotteryProperties lotteryProperties { private get; set; }


        /// <summary>
        /// Runs after injection: it logs the definitions in debug builds, then trims the stored
        /// results.
        /// </summary>
        [PostConstruct]
        public void Initialize()
        {
            PrintDefs();
            SlimUserQuestResults();
        }

        /// <summary>
        /// （抽奖处于running状态）的当前活动+1
        /// </summary>
        public void AddQuestProgress()
        {
            var quest = FindNowRunningQuest();
            // When no quest is running now, the call does nothing. Otherwise progress grows by one
            // whatever the join state.
            if (quest != null)
            {
                quest.progress++;
                userQuestResultRepository.Save(quest);
                contextDispatcher.Dispatch(LotteryEventType.UserQuestChanged, quest);
            }
        }

        public void AcceptNowQuest()
        {
            var quest = FindNowRunningQuest();

            if (quest == null)
            {
                return;
            }

            // Joining needs progress to reach the round's total. The notice text equals
            // R.strings.JoinProgressFalse.
            if (!quest.IsProgressFinished)
            {
                var tip = "您未达到参与条件";
                contextDispatcher.Dispatch(LotteryEventType.SpiNotice, tip);
                Debug.Log($"[{TAG}] AcceptNowQuest {tip}");
                return;
            }

            quest.joinState = 1;
            userQuestResultRepository.Save(quest);
            contextDispatcher.Dispatch(LotteryEventType.UserQuestChanged, quest);
        }

        public IList<UserQuest> GetTodayUserQuestList()
        {
            return LoadTodayQuests();
        }

        /// <summary>
        ///  * 获取【当前用户】参与的活动记录（已完成）
        /// </summary>
        public IEnumerable<UserQuest> FindMeJoinedFinishedRecords()
        {
            // Finished means the end time is at or before now. Ids sort newest day first, and
            // within a day the higher round comes first, because each id begins with the date.
            var records = userQuestResultRepository.FindAll(
                userQuest => userQuest.IsJoined && userQuest.questState == QuestState.Finished,
                Sort.By(Direction.DESC, nameof(UserQuest.id))
            );
            var sublist = new List<UserQuest>();
            foreach (var userQuest in records)
            {
                AppendUserQuestValues(userQuest);
                sublist.Add(userQuest);
                // The count is checked after each add, so the list holds at most meRecordCount
                // records (six with the default). If the setting is zero or less, it still holds
                // one record whenever a match exists.
                if (sublist.Count >= lotteryProperties.meRecordCount)
                {
                    break;
                }
            }

            return sublist;
        }


        /// <summary>
        /// 查询 中奖用户（假数据）
        /// </summary>
        public IList<WinningUser> FindWinningUsers()
        {
            return FakeWinningUsers();
        }


        private readonly int _winningUserNumber = 10;

        private IList<WinningUser> FakeWinningUsers()
        {
            // Seeding with today's date as a number makes every call on the same day produce the
            // same list.
            var random = new System.Random(int.Parse(DateTime.Now.ToString("yyyyMMdd")));
            int minUserId = 5010055;
            int maxUserId = minUserId + 500000;
            var roundDefs = roundDefRepository.FindAll().ToList();
            var userIds = new List<int>();
            var users = new List<WinningUser>();
            for (int i = 0; i < _winningUserNumber; i++)
            {
                // Next excludes its upper bound, so ids run from 5010055 to 5510054.
                var id = random.Next(minUserId, maxUserId);
                // A round is drawn even when the id repeats, and repeated ids are skipped, so the
                // list can hold fewer than _winningUserNumber users. The reward is the round's
                // amount cast to int.
                var roundDef = roundDefs[random.Next(roundDefs.Count)];
                if (!userIds.Contains(id))
                {
                    userIds.Add(id);
                    users.Add(new WinningUser() {userId = id, questRewardAmount = (int) roundDef.rewardAmount});
                }
            }

            return users;
        }


        private UserQuest FindNowRunningQuest()
        {
            // The in-memory repository is rebuilt first, so the search covers today's rounds with
            // their current stored progress.
            LoadTodayQuests();
            var userQuest = userQuestRepository.FindOne(quest => quest.IsInRunningTimeNow);
            Debug.Log($"[{TAG}] FindNowRunningQuest {userQuest}");
            return userQuest;
        }

        private void SlimUserQuestResults()
        {
            // Trimming starts only above 32 stored records. It then removes every record that was
            // never joined and has zero progress.
            if (userQuestResultRepository.Count() > 32)
            {
                ISet<UserQuest> removeQuests = new HashSet<UserQuest>();
                removeQuests.AddAll(userQuestResultRepository.FindAll(
                    user => !user.IsJoined && user.progress == 0
                ));
                userQuestResultRepository.DeleteAll(removeQuests);
            }

            IEnumerable<UserQuest> allQuests = userQuestResultRepository.FindAll();
            Debug.Log($"[{TAG}] UserQuestResults:\n " + CollectionUtils.ToString(allQuests, "\n"));
        }


        private IList<UserQuest> LoadTodayQuests()
        {
            var today = DateTime.Today;
            var roundDefs = roundDefRepository.FindAll();
            IList<UserQuest> todayQuests = new List<UserQuest>();
            foreach (var roundDef in roundDefs)
            {
                // Round 2 today gives the eight date digits followed by 02. A stored result for
                // that round has this same id.
                var id = UserQuest.GenerateId(today, roundDef.id);
                var cacheQuest = userQuestResultRepository.FindById(id);
                // A stored result keeps its progress and join state. Otherwise a fresh quest
                // starts at zero progress and reaches the result repository only when progress or
                // joining saves it.
                var quest = cacheQuest ?? new UserQuest
                {
                    id = id,
                    questDate = today,
                    questBeginTime = today.AddTimePart(roundDef.beginTimePart),
                    questEndTime = today.AddTimePart(roundDef.endTimePart),
                };
                // Setting roundDef also sets questRoundId. The round-derived properties of
                // UserQuest need this assignment.
                quest.roundDef = roundDef;
                todayQuests.Add(quest);
            }

            // Clearing first drops quests of earlier days, so afterwards the repository holds just
            // the rounds built here.
            userQuestRepository.DeleteAll();
            userQuestRepository.SaveAll(todayQuests);
            // Ascending id order equals round order, since every id shares today's date prefix.
            return userQuestRepository.FindAll(
                Sort.By(Direction.ASC, nameof(UserQuest.id))
            ).ToList();
        }


        private void AppendUserQuestValues(UserQuest userQuest)
        {
            if (userQuest == null)
                return;

            // Looks up the round by the stored questRoundId, so the amount and round properties
            // can be read from the record.
            var roundDef = roundDefRepository.FindById(userQuest.questRoundId);
            userQuest.roundDef = roundDef;
        }


        private void PrintDefs()
        {
            if (!Debug.isDebugBuild)
                return;

            var stringBuilder = new StringBuilder();
            stringBuilder.Append("[Lottery] Defs \n");
            stringBuilder.Append("#################  RoundDefs ################# \n");
            stringBuilder.Append(CollectionUtils.ToString(roundDefRepository.FindAll(),"\n"));
            stringBuilder.Append("\n\n");
            stringBuilder.Append("#################  NpcDefs ################# \n");
            stringBuilder.Append(CollectionUtils.ToString(npcDefRepository.FindAll(),"\n"));
            stringBuilder.Append("\n\n");
            Debug.Log(stringBuilder);
        }
    }
}
