using System.Collections.Generic;
using com.bribevex.Common;
using com.bribevex.Context.Game.Activity;
using com.bribevex.SDK.UI;
using UnityEngine.UI;

namespace com.bribevex.Activity
{
    // The server gift: seven day buttons, a day's tasks (Table/DailyTask by ItemDayIndex) shown
    // when its button is chosen, each claimed once its day has been entered; the claimed share of
    // all tasks is the progress toward the withdrawal.
    public class ServerGiftUIView : ActivityBaseUIView
    {
        private const int DayCount = 7;

        [AutoUIInject("Panel/Back")]
        public EventTriggerListener BackBtn;
        [AutoUIInject("Panel/Withdraw")]
        public EventTriggerListener WithdrawBtn;
        [AutoUIInject("Panel/Progress/Text")]
        public Text ProgressText;
        [AutoUIInject("Panel/Days/Day?", 1, DayCount)]
        public DayButtonElementView[] DayButtons;
        [AutoUIInject("Panel/Tasks/Task?", 0, 3)]
        public Text[] TaskTexts;
        [AutoUIInject("Panel/Tasks/Task?/Claim", 0, 3)]
        public EventTriggerListener[] TaskClaims;

        private DayButtonElementView _selectedDayButton;
        private readonly List<TableTemplateDailyTask> _dayTasks = new List<TableTemplateDailyTask>();

        public ActivityModel.ServerGiftState serverGiftState
        {
            get { return Singleton<ActivityModel>.Instance.localActivityData.serverGiftState; }
        }

        // Claimed tasks out of all, 0..1.
        public float CurrentProgress
        {
            get
            {
                int total = ManagerMediator.DataManager.GetTableRowCount<TableTemplateDailyTask>();
                return total == 0 ? 0 : (float)serverGiftState.claimedTaskIds.Count / total;
            }
        }

        public DayButtonElementView SelectedDayButton
        {
            get { return _selectedDayButton; }
            set
            {
                _selectedDayButton = value;
                ShowTasks();
            }
        }

        // Tasks of the list not claimed yet.
        public static int AttainableTaskCounter(List<TableTemplateDailyTask> tasks)
        {
            List<int> claimed = Singleton<ActivityModel>.Instance.localActivityData.serverGiftState.claimedTaskIds;
            return tasks.FindAll(task => !claimed.Contains(task.TemplateId)).Count;
        }

        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            for (int i = 0; i < TaskClaims.Length; i++)
            {
                int slot = i;
                TaskClaims[i].OnClickDelegate = (go, data) => Claim(slot);
            }
            for (int i = 0; i < DayButtons.Length; i++)
            {
                DayButtons[i].Initialize(this, i);
            }
            int today = System.Math.Min(System.Math.Max(serverGiftState.playerEnteredDay, 1), DayCount);
            SelectedDayButton = DayButtons[today - 1];
        }

        private void ShowTasks()
        {
            int day = _selectedDayButton.index;
            _dayTasks.Clear();
            _dayTasks.AddRange(TasksOfDay(day));
            for (int i = 0; i < TaskTexts.Length; i++)
            {
                bool isShown = i < _dayTasks.Count;
                TaskTexts[i].gameObject.SetActiveSilent(isShown);
                if (isShown)
                {
                    bool isClaimed = serverGiftState.claimedTaskIds.Contains(_dayTasks[i].TemplateId);
                    TaskTexts[i].text = ManagerMediator.TextDict.GetString(TextDictType.DayEach, day) + (isClaimed ? " " + ManagerMediator.TextDict.GetString(TextDictType.PhoneReceivedTitle) : "");
                    TaskClaims[i].gameObject.SetActiveSilent(!isClaimed);
                }
            }
            ProgressText.text = ManagerMediator.TextDict.GetString(TextDictType.Percent, serverGiftState.claimedTaskIds.Count, ManagerMediator.DataManager.GetTableRowCount<TableTemplateDailyTask>());
            foreach (DayButtonElementView dayButton in DayButtons)
            {
                dayButton.SetRedDot(dayButton.index <= serverGiftState.playerEnteredDay && AttainableTaskCounter(TasksOfDay(dayButton.index)) > 0);
            }
        }

        private static List<TableTemplateDailyTask> TasksOfDay(int day)
        {
            List<TableTemplateDailyTask> tasks = new List<TableTemplateDailyTask>();
            ManagerMediator.DataManager.TableTemplatesForeach<TableTemplateDailyTask>(task =>
            {
                if (task.ItemDayIndex == day)
                {
                    tasks.Add(task);
                }
            });
            return tasks;
        }

        // A task of an entered day is claimed once.
        private void Claim(int slot)
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            if (slot >= _dayTasks.Count || _selectedDayButton.index > serverGiftState.playerEnteredDay)
            {
                return;
            }
            int taskId = _dayTasks[slot].TemplateId;
            if (!serverGiftState.claimedTaskIds.Contains(taskId))
            {
                serverGiftState.claimedTaskIds.Add(taskId);
                Model.SaveData();
            }
            ShowTasks();
        }
    }
}
