/*
 * One job row of the work list. Refresh takes a 1-based row number, loads that row's PiggyBankWork
 * table entry and shows one of three layouts chosen by GetWorkState: not started, running with a
 * per-row countdown, or ready to claim. A click starts a job or opens the paper-coin reward panel
 * depending on the same state. OnHide stops the row's countdown.
 */
using UnityEngine;
using UnityEngine.UI;
using com.bribevex.Common;
using com.bribevex.SDK.UI;
using com.bribevex.Context.UI;
using com.bribevex.SDK;

namespace com.bribevex.Context.Game.Tower
{
    public class WorkElement : AutoInjectUI
    {
        [AutoUIInject("Con")]
        public LinkImageText ConText;
        [AutoUIInject("Num")]
        public LinkImageText Num;
        [AutoUIInject("State")]
        public GameObject State;
        [AutoUIInject("WorkBtn")]
        public EventTriggerListener WorkBtn;
        [AutoUIInject("WorkBtn/Text")]
        public LinkImageText WorkBtnText;
        [AutoUIInject("WorkBtn/RedDot")]
        public GameObject RedDot;

        /// <summary>
        /// Loaded by Refresh; GetWorkState and the click handler read its taskTime, name and
        /// rewardNum, so Refresh must run before either.
        /// </summary>
        TableTemplatePiggyBankWork data;
        int index = 0;

        public void Refresh(int _index)
        {
            index = _index;
            data = ManagerMediator.DataManager.GetTableData<TableTemplatePiggyBankWork>(_index);
            if (GetWorkState() == 0)
            {
                ConText.text = data.name;
                WorkBtnText.text = "打工";
                WorkBtn.gameObject.SetActiveSilent(true);
                State.SetActiveSilent(false);
                RedDot.SetActiveSilent(false);
            }
            else if (GetWorkState() == 1)
            {
                // Remaining time is taskTime minus online time; a taskTime of 600 with online time
                // 450 starts the countdown at 150.
                long diff = data.taskTime - Singleton<TowerModel>.Instance.GetOnlineTime();

                // The key includes the row number so each row has its own timer, and any old timer
                // is removed first so refreshes do not stack.
                Singleton<CountDownTimeManager>.Instance.RemoveFromTimeCalc("workcountdown" + index.ToString());
                Singleton<CountDownTimeManager>.Instance.AddEveryDelegateToTimeCalc("workcountdown" + index.ToString(), diff, delegate (int ptime)
                {
                    // At zero the row switches to the claim layout, with the button and red dot
                    // shown, without waiting for another Refresh.
                    if (ptime <= 0)
                    {
                        ConText.text = data.name;
                        WorkBtnText.text = "领取";
                        WorkBtn.gameObject.SetActiveSilent(true);
                        State.SetActiveSilent(false);
                        RedDot.SetActiveSilent(true);
                    }
                    else
                    {
                        ConText.text = data.name + string.Format(" ({0})", SystemTimeManager.GetTimeHourMinuteSecondFormat(ptime));
                    }
                });
                WorkBtn.gameObject.SetActiveSilent(false);
                State.SetActiveSilent(true);
                RedDot.SetActiveSilent(false);
            }
            else
            {
                ConText.text = data.name;
                WorkBtnText.text = "领取";
                WorkBtn.gameObject.SetActiveSilent(true);
                State.SetActiveSilent(false);
                RedDot.SetActiveSilent(true);
            }
            Num.text = data.rewardNum.ToString();
            WorkBtn.OnClickDelegate = (go, data) =>
            {
                WorkBtnEvent();
            };
        }

        /// <summary>
        /// Returns 0 when the task list is empty or the row's slot taskList[index + 3] (slot 4 for
        /// row 1) has empty time text. Returns 1 while online time is below taskTime, and 2 once it
        /// reaches taskTime.
        /// </summary>
        int GetWorkState()
        {
            if (Singleton<TowerModel>.Instance.playerInfo.taskList.Count == 0
                || Singleton<TowerModel>.Instance.playerInfo.taskList[index + 3].time == "")
            {
                return 0;
            }
            if (Singleton<TowerModel>.Instance.GetOnlineTime() < data.taskTime)
            {
                return 1;
            }
            return 2;
        }

        void WorkBtnEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            // A new job is refused while another is running or an earlier reward is unclaimed; the
            // request id is index + 4, so row 1 sends 5. A click in state 1 does nothing.
            if (GetWorkState() == 0)
            {
                if (Singleton<TowerModel>.Instance.IsWorking())
                {
                    Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("正在打工中");
                    return;
                }
                if (Singleton<TowerModel>.Instance.IsWorkCanRec())
                {
                    Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("请先领取奖励");
                    return;
                }
                MessageManager.Instance.SendWork(index + 4);
            }
            else if (GetWorkState() == 2)
            {
                // The reward panel receives the reward amount, the TASK video type and the same
                // index + 4 id used to start the job.
                Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam
                {
                    UIName = UIDefine.Name.GetPaperCoin,
                    ShowParams = new object[] { data.rewardNum, VideoType.TASK, index + 4 }
                });
            }
        }


        public void OnHide()
        {
            // Called by WorkScrollView when the row's element is destroyed; the key is built the
            // same way as in Refresh.
            Singleton<CountDownTimeManager>.Instance.RemoveFromTimeCalc("workcountdown" + index);
        }

    }
}
