/*
 * Shows one task row of the plan list, and wires the plan view to tower signals. Refresh loads the
 * task's table row by its 1-based index, fills name, reward and progress, and reads the matching
 * TowerModel taskList entry to pick the progress text and red dot. A click routes on that entry's
 * status: lead the player away, show a prompt, or open the reward window. PlanUIMediator adds its
 * listeners in OnRegister and removes each in OnRemove.
 */
using System.Collections.Generic;
using com.bribevex.Common;
using com.bribevex.Context;
using com.bribevex.Context.UI;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using strange.extensions.injector.api;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace com.bribevex.Context.Game.Tower
{
    /// <summary>
    /// Refresh has to run before the button is clicked, since the click handler is set there and
    /// reads the data and index it stores.
    /// </summary>
    public class PlanElement : AutoInjectUI
    {
        [AutoUIInject("Icon/Task")]
        public Image Icon;
        
        [AutoUIInject("Con")]
        public LinkImageText ConText;

        [AutoUIInject("Num")]
        public LinkImageText Num;
        
        [AutoUIInject("WorkBtn/Text")]
        public LinkImageText TaskNum;

        [AutoUIInject("WorkBtn")]
        public EventTriggerListener TaskBtn;

        [AutoUIInject("WorkBtn/RedDot")]
        public GameObject RedDot;
        
        private TableTemplatePiggyBankTask data;
        private int index;

        public void Refresh(int _index)
        {
            // Example: Refresh(3) reads table row 3 and taskList[2]; a non-empty taskList must
            // hold at least _index entries.
            index = _index;
            data = ManagerMediator.DataManager.GetTableData<TableTemplatePiggyBankTask>(_index);
            SetIcon();
            ConText.text = data.name;
            Num.text = data.rewardNum.ToString();
            // An empty taskList counts as no progress: the count shows 0 of the table's target and
            // the red dot stays off.
            if (Singleton<TowerModel>.Instance.playerInfo.taskList.Count == 0)
            {
                TaskNum.text = $"{0}/{data.taskNum}";
                GameObjectHelper.SetActiveSilent(RedDot,false);
            }
            else
            {
                // Status 2 replaces the count with a fixed text and hides the red dot.
                if (Singleton<TowerModel>.Instance.playerInfo.taskList[_index - 1].status == 2)
                {
                    TaskNum.text = "已领取";
                    GameObjectHelper.SetActiveSilent(RedDot,false);
                }
                else
                {
                    TaskNum.text = $"{Singleton<TowerModel>.Instance.playerInfo.taskList[_index-1].count}/{data.taskNum}";
                    // Only status 1 lights the red dot; any other status shows the current count,
                    // for example 2/5.
                    GameObjectHelper.SetActiveSilent(RedDot,Singleton<TowerModel>.Instance.playerInfo.taskList[_index-1].status == 1);
                }
            }
            // Set with plain assignment, so refreshing the same element again replaces the handler
            // instead of adding another.
            TaskBtn.OnClickDelegate = (go,data) =>
            {
                TaskBtnEvent();
            };
        }

        /// <summary>
        /// A task type outside these four cases leaves the icon's current sprite in place.
        /// </summary>
        private void SetIcon()
        {
            switch (data.taskType)
            {
                case TaskType.RECEIVE_VIDEO_MONEY:
                    RSpriteLoader.SetSprite(Icon, SpriteId.Image_RenWu_ShiPing);
                    break;
                case TaskType.DO_WORK:
                    RSpriteLoader.SetSprite(Icon, SpriteId.Image_RenWu_DaGong);
                    break;
                case TaskType.PASS_LEVEL:
                    RSpriteLoader.SetSprite(Icon, SpriteId.Image_RenWu_TongGuan);
                    break;
                case TaskType.USE_PROP:
                    RSpriteLoader.SetSprite(Icon, SpriteId.Image_RenWu_FuLi);
                    break;
            }
        }

        private void TaskBtnEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            // Count is checked first so taskList[index - 1] is never read when the list is empty;
            // status 0 takes the same path as an empty list.
            if (Singleton<TowerModel>.Instance.playerInfo.taskList.Count == 0||Singleton<TowerModel>.Instance.playerInfo.taskList[index-1].status == 0)
            {
                // Row 1 only closes the plan window; row 2 also opens Work; row 3 and every row
                // after it also close Wallet.
                if (index == 1)
                {
                    Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIDefine.Name.Plan);
                }else if (index == 2)
                {
                    Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIDefine.Name.Plan);
                    Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam()
                    {
                        UIName = UIDefine.Name.Work
                    });
                }
                else if (index == 3)
                {
                    Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIDefine.Name.Plan);
                    Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIDefine.Name.Wallet);
                }
                else
                {
                    Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIDefine.Name.Plan);
                    Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIDefine.Name.Wallet);
                }
                return;
            }
            if (Singleton<TowerModel>.Instance.playerInfo.taskList[index-1].status == 2)
            {
                Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("奖励已领取");
                return;
            }
            // Any remaining status opens the reward window with the table's reward, the task video
            // type and this row's index.
            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam()
            {
                UIName = UIDefine.Name.GetPaperCoin,ShowParams = new object[] {data.rewardNum,VideoType.TASK,index}
            });
        }
    }

    /// <summary>
    /// Connects PlanUIView to tower signals so RefreshPlan and RewardEffect run when those signals
    /// are dispatched.
    /// </summary>
    public class PlanUIMediator : TowerBaseUIMediator
    {
        [Inject]
        public PlanUIView View { get; set; }

        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);
            Singleton<TowerSignalManager>.Instance.ViewSignalManager.RefreshPlanViewSignal.AddListener(View.RefreshPlan);
            Singleton<TowerSignalManager>.Instance.ViewSignalManager.PlanRewardEffectSignal.AddListener(View.RewardEffect);
            ViewEventTriggerActions = new Dictionary<EventTriggerListener, System.Action>()
            {
                { View.CloseBtn        ,() =>
                    {
                        View.CloseEvent();
                    }}
            };
            base.OnRegister();
        }

        public override void OnRemove()
        {
            base.OnRemove();
            // Each listener added in OnRegister is removed here, so a removed view stops receiving
            // these signals.
            Singleton<TowerSignalManager>.Instance.ViewSignalManager.RefreshPlanViewSignal.RemoveListener(View.RefreshPlan);
            Singleton<TowerSignalManager>.Instance.ViewSignalManager.PlanRewardEffectSignal.RemoveListener(View.RewardEffect);
            View.OnClickSignal.RemoveListener(OnClick);
            ViewEventTriggerActions = null;
        }
    }
}
