/*
 * When shown, fills the record lines from the server's award records, newest first. Each line
 * shows the gift's day label and its formatted time, and lines beyond the record count are hidden.
 */
using System.Collections.Generic;
using com.bribevex.Common;
using com.bribevex.Context.Game.Activity;
using com.bribevex.SDK.UI;
using UnityEngine.UI;

namespace com.bribevex.Activity
{
    /// <summary>
    /// The beginner gifts drawn, latest first, with when.
    /// </summary>
    public class NewerAwardRecordUIView : ActivityBaseUIView
    {
        [AutoUIInject("Panel/Close")]
        public EventTriggerListener Close;
        [AutoUIInject("Panel/Records/Record?", 0, 5)]
        public Text[] Records;

        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            List<AwardRecord> records = Model.serverActivityData.awardRecords;
            for (int i = 0; i < Records.Length; i++)
            {
                bool isShown = i < records.Count;
                Records[i].gameObject.SetActiveSilent(isShown);
                if (isShown)
                {
                    AwardRecord record = records[records.Count - 1 - i];
                    Records[i].text = ManagerMediator.TextDict.GetString(TextDictType.DayEach, record.taskId) + " " + SystemTimeManager.GetTimeYearMonthDayHourMinuteSecondFormat(record.noticeTime);
                }
            }
        }
    }
}
