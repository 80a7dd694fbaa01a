/*
 * Serves the lottery's data requests once CommandSetup runs it. Execute retains the command and
 * registers listeners that turn each request event into a LotteryManager call; for the three list
 * requests, the result is dispatched under the matching response event. A join request and a
 * received red gift reward only call the manager, which then dispatches its own change or notice
 * events.
 */
using Mmo;
using strange.extensions.command.impl;
using UnityEngine;

namespace RedLottery
{
    public class LotteryCommand : EventCommand
    {
        [Inject] public LotteryManager lotteryManager { get; set; }

        public override void Execute()
        {
            // Retain keeps the command alive after Execute returns, so the registered handlers
            // keep working.
            Retain();

            dispatcher.AddListener(LotteryEventType.SpiRedGiftRewardReceived, OnRedGiftRewardReceived);
            dispatcher.AddListener(LotteryEventType.UserQuestListReq, () =>
            {
                var userQuests = lotteryManager.GetTodayUserQuestList();
                Debug.Log("[RedLottery] userQuests: " + CollectionUtils.ToString(userQuests) + ".");
                dispatcher.Dispatch(LotteryEventType.UserQuestList, userQuests);
            });
            dispatcher.AddListener(LotteryEventType.UserQuestResultListReq, () =>
            {
                var meRecords = lotteryManager.FindMeJoinedFinishedRecords();
                Debug.Log("[RedLottery] meRecords: " + CollectionUtils.ToString(meRecords) + ".");
                dispatcher.Dispatch(LotteryEventType.UserQuestResultList, meRecords);
            });
            dispatcher.AddListener(LotteryEventType.WinningUserListReq, () =>
            {
                dispatcher.Dispatch(LotteryEventType.WinningUserList, lotteryManager.FindWinningUsers());
            });
            dispatcher.AddListener(LotteryEventType.UserQuestJoinReq, () => { lotteryManager.AcceptNowQuest(); });

            Debug.LogFormat("[RedLottery] LotteryCommand Initialized.");
        }

        private void OnRedGiftRewardReceived()
        {
            Debug.LogFormat("[RedLottery] OnRedGiftRewardReceived.");
            lotteryManager.AddQuestProgress();
        }
    }
}
