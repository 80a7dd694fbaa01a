/*
 * Drives the server-gift activity icon from two ActivityModel values: GameLevel, which unlocks the
 * gift at SERVER_GIFT_OPEN_LEVEL, and playerEnteredDay, which ends it after
 * SERVER_GIFT_ACTIVITY_TIME. Initialize hides the icon once the gift has ended and keeps the red
 * dot off while it is locked. Otherwise it subscribes RefreshUI to ServerGiftIconSignal and runs
 * base setup. RefreshUI shows the red dot when any task unlocked up to the current day counts as
 * attainable. Clicking while locked shows a prompt instead of the view.
 */
using System.Collections.Generic;
using UnityEngine;
using com.bribevex.Activity;
using com.bribevex.Common;
using com.bribevex.Context.Game.Activity;
using com.bribevex.Context.UI;
using static com.bribevex.Context.UI.OpenUICommand;
using com.bribevex.Context;
using static com.bribevex.ManagerMediator;
using com.bribevex.SDK;

namespace com.bribevex.Activity
{
    public class ServerGift : ActivityIconBase
    {
        [SerializeField] private GameObject redDot;
        /// <summary>
        /// Holds the open state seen at Initialize, so RefreshUI can notice the first refresh after
        /// unlocking.
        /// </summary>
        private bool isServerGiftOpen;

        protected override void Awake()
        {
            base.Awake();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Unsubscribes so the signal stops calling RefreshUI on this destroyed icon.
            Singleton<ActivitySignalManager>.Instance.ViewSignalManager.ServerGiftIconSignal.RemoveListener(RefreshUI);
        }

        protected override void Initialize()
        {
            if (IsServerGiftEnd())
            {
                gameObject.SetActiveSilent(false);
            }
            else
            {
                if (!IsServerGiftOpen())
                {
                    redDot.SetActiveSilent(false);
                    isServerGiftOpen = false;
                }
                else
                {
                    isServerGiftOpen = true;
                    // Only the unlocked path subscribes and calls base.Initialize; the ended and
                    // locked paths skip both.
                    Singleton<ActivitySignalManager>.Instance.ViewSignalManager.ServerGiftIconSignal.AddListener(RefreshUI);
                    base.Initialize();
                }
            }
        }

        public override void OpenViewClick()
        {
            base.OpenViewClick();
            if (!IsServerGiftOpen())
            {
                // The prompt tells the player the level needed to unlock, taken from
                // SERVER_GIFT_OPEN_LEVEL.
                Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch(string.Format($"到达{ActivityModel.SERVER_GIFT_OPEN_LEVEL}层解锁"));
                return;
            }
            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new CommandParam
            {
                UIName = UIDefine.Name.ServerGift
            });
        }

        protected override void RefreshUI()
        {
            base.RefreshUI();
            if (!IsServerGiftOpen() || IsServerGiftEnd())
            {
                return;
            }
            // First refresh after unlocking sets the cached flag; the red-dot result is computed
            // the same way as in the else branch.
            if (IsServerGiftOpen() && !isServerGiftOpen)
            {
                isServerGiftOpen = true;
                redDot.SetActiveSilent(ServerGiftUIView.AttainableTaskCounter(GetServerGiftTask()) > 0);
                isRedDotShow = ServerGiftUIView.AttainableTaskCounter(GetServerGiftTask()) > 0;
            }
            else
            {
                var dailyGift = ServerGiftUIView.AttainableTaskCounter(GetServerGiftTask());
                redDot.SetActiveSilent(dailyGift > 0);
                isRedDotShow = dailyGift > 0;
            }
        }

        private bool IsServerGiftOpen()
        {
            // Reaching the threshold exactly is enough. With a threshold of 5, level 4 is locked
            // and level 5 is open.
            if (Singleton<ActivityModel>.Instance.gameDetailData.GameLevel < ActivityModel.SERVER_GIFT_OPEN_LEVEL)
            {
                return false;
            }
            return true;
        }

        private bool IsServerGiftEnd()
        {
            // A day equal to SERVER_GIFT_ACTIVITY_TIME still counts as running; only a later day
            // ends the gift.
            if (Singleton<ActivityModel>.Instance.localActivityData.serverGiftState.playerEnteredDay <= ActivityModel.SERVER_GIFT_ACTIVITY_TIME)
            {
                return false;
            }
            return true;
        }

        private List<TableTemplateDailyTask> GetServerGiftTask()
        {
            var targetTasks = new List<TableTemplateDailyTask>();
            // Scans every daily task row and keeps those whose ItemDayIndex is at or below the
            // player's current day, so tasks from earlier days stay included.
            ManagerMediator.DataManager.TableTemplatesForeach((TableTemplateDailyTask data) =>
            {
                if (data.ItemDayIndex <= Singleton<ActivityModel>.Instance.localActivityData.serverGiftState.playerEnteredDay)
                {
                    targetTasks.Add(data);
                }
            });
            return targetTasks;
        }
    }
}
