using System.Collections.Generic;
using com.bribevex.Common;
using com.bribevex.Context.Game.Activity;
using com.bribevex.SDK.UI;
using UnityEngine;

namespace com.bribevex.Activity
{
    /// <summary>
    /// The server gift: seven day buttons, the days entered open; the tasks are Table/DailyTask
    /// rows by ItemDayIndex.
    /// </summary>
    public class ServerGiftUIView : ActivityBaseUIView
    {
        [AutoUIInject("Panel/Back")]
        public EventTriggerListener BackBtn;
        [AutoUIInject("Panel/Withdraw")]
        public EventTriggerListener WithdrawBtn;
        [AutoUIInject("Panel/Days/Day?", 1, ActivityModel.SERVER_GIFT_ACTIVITY_TIME)]
        public DayButtonElementView[] DayButtons;

        public ActivityModel.ServerGiftState serverGiftState
        {
            get { return Singleton<ActivityModel>.Instance.localActivityData.serverGiftState; }
        }

        // Days entered out of the gift's days, 0..1.
        public float CurrentProgress
        {
            get { return Mathf.Clamp01((float)serverGiftState.playerEnteredDay / ActivityModel.SERVER_GIFT_ACTIVITY_TIME); }
        }

        public DayButtonElementView SelectedDayButton { get; set; }

        // Tasks of the list that can be taken.
        public static int AttainableTaskCounter(List<TableTemplateDailyTask> tasks)
        {
            return tasks.Count;
        }

        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            for (int i = 0; i < DayButtons.Length; i++)
            {
                DayButtons[i].Initialize(this, i);
            }
            int today = System.Math.Min(System.Math.Max(serverGiftState.playerEnteredDay, 1), DayButtons.Length);
            SelectedDayButton = DayButtons[today - 1];
        }
    }
}
