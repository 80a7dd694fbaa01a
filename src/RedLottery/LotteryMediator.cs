/*
 * Coordinates the four lottery pages and moves data between the context dispatcher and them. On
 * register it initializes the root and page views, records the pages, hides them all, and then
 * subscribes to open requests and data events. Each open request shows one page, hides the rest
 * and sends SetRightUpCount_State with 0; the home and history requests also dispatch data request
 * events. Separate listeners take incoming quest lists, results, winners and the user id and push
 * them into the pages.
 */
using System;
using System.Collections.Generic;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace RedLottery
{

    /// <summary>
    /// 负责协调控制所有页面的显示.
    /// </summary>
    public class LotteryMediator : EventMediator
    {
        /// <summary>
        /// The pages that OpenView and CloseView switch between; list order is only the order in
        /// which they are closed.
        /// </summary>
        private readonly List<LotteryBaseView> _allViews = new List<LotteryBaseView>();

        [Inject]
        public LotteryView lotteryView { get; set; }

        public override void OnRegister()
        {
            // Root Init runs first so that the page references are resolved before the page Init
            // calls below use them.
            lotteryView.Init();
            //子页面Init在这里统一处理.
            lotteryView.welcomeView.Init();
            lotteryView.homeView.Init();
            lotteryView.historyView.Init();
            lotteryView.ruleView.Init();

            //定义了基本的页面开关.
            _allViews.Add(lotteryView.welcomeView);
            _allViews.Add(lotteryView.homeView);
            _allViews.Add(lotteryView.historyView);
            _allViews.Add(lotteryView.ruleView);

            //注册透传的事件
            lotteryView.homeView.eventDispatcher.AddListener("ViewOpen", () => { });

            //统一关闭UI.
            CloseView();

            //功能：直达欢迎页
            dispatcher.AddListener(LotteryEventType.WelcomeOpenReq, () =>
            {
                Debug.LogFormat("[RedLottery] OnWelcomeOpenReq.");
                OpenView(lotteryView.welcomeView);
                //重置右上角为0状态.
                dispatcher.Dispatch("SetRightUpCount_State", 0);
            });

            //功能：直达首页
            dispatcher.AddListener(LotteryEventType.HomeOpenReq, OnHomeOpenReq);

            //功能：直达战绩页
            dispatcher.AddListener(LotteryEventType.HistoryOpenReq, () =>
            {
                // Each time it opens, the history page requests both the winning-user list and the
                // player's result list.
                Debug.LogFormat("[RedLottery] OnHistoryOpenReq.");
                OpenView(lotteryView.historyView);
                dispatcher.Dispatch(LotteryEventType.WinningUserListReq);
                dispatcher.Dispatch(LotteryEventType.UserQuestResultListReq);
                //重置右上角为0状态.
                dispatcher.Dispatch("SetRightUpCount_State", 0);
            });

            //功能：直达规则页面
            dispatcher.AddListener(LotteryEventType.RuleOpenReq, () =>
            {
                Debug.LogFormat("[RedLottery] RuleOpenReq.");
                OpenView(lotteryView.ruleView);
                //重置右上角为0状态.
                dispatcher.Dispatch("SetRightUpCount_State", 0);
            });

            //功能：收到参与抽奖列表.
            dispatcher.AddListener(LotteryEventType.UserQuestList, OnUserQuestList);
            dispatcher.AddListener(LotteryEventType.UserQuestChanged, OnUserQuestChanged);
            dispatcher.AddListener(LotteryEventType.UserQuestResultList, OnUserQuestResultList);
            dispatcher.AddListener(LotteryEventType.WinningUserList, OnWinningUserList);
            dispatcher.AddListener(LotteryEventType.SpiUserId, OnSpiUserId);
        }

        /// <summary>
        /// 设置UserId
        /// </summary>
        /// <param name="payload"></param>
        private void OnSpiUserId(IEvent payload)
        {
            Debug.LogFormat("[RedLottery] OnSpiUserId.");
            // Converts the payload to int and renders it in base 16, so 255 shows as ff; the home
            // and history pages get the same string.
            string userId = Convert.ToString(ConvertUtils.ConvertTo<int>(payload.data), 16);
            lotteryView.homeView.meUserId = userId;
            lotteryView.historyView.meUserId = userId;

        }

        /// <summary>
        /// 处理参与者列表变更事件.
        /// </summary>
        /// <param name="evt"></param>
        private void OnUserQuestList(IEvent evt)
        {
            // The cast throws if the payload is not an IList of UserQuest.
            IList<UserQuest> data = (IList<UserQuest>)evt.data;
            lotteryView.homeView.userQuests = data;
        }

        /// <summary>
        /// 处理单个事件变更.
        /// </summary>
        /// <param name="payload"></param>
        private void OnUserQuestChanged(IEvent payload)
        {
            // Passes a single changed quest to the home page instead of a whole list.
            UserQuest data = (UserQuest)payload.data;
            lotteryView.homeView.UpdateUserQuest(data);
        }

        /// <summary>
        /// 处理列表变更事件.
        /// </summary>
        /// <param name="evt"></param>
        private void OnUserQuestResultList(IEvent evt)
        {
            IList<UserQuest> data = (IList<UserQuest>)evt.data;
            lotteryView.historyView.SetHistoryItems(data);
        }

        /// <summary>
        /// 处理获奖用户列表.
        /// </summary>
        /// <param name="evt"></param>
        private void OnWinningUserList(IEvent evt)
        {
            IList<WinningUser> data = (IList<WinningUser>)evt.data;
            // The same list reference goes to both pages.
            lotteryView.homeView.winningUsers = data;
            lotteryView.historyView.winningUsers = data;
        }

        private void OnHomeOpenReq()
        {
            Debug.LogFormat("[RedLottery] OnHomeOpenReq.");
            OpenView(lotteryView.homeView);
            //重置右上角为0状态.
            dispatcher.Dispatch("SetRightUpCount_State", 0);

            //首页显示时请求以下消息内容.
            dispatcher.Dispatch(LotteryEventType.UserQuestListReq);
            dispatcher.Dispatch(LotteryEventType.WinningUserListReq);
            dispatcher.Dispatch(LotteryEventType.SpiUserIdRequest);

        }

    /// <summary>
    /// 打开指定视图.
    /// </summary>
    /// <param name="targetView">目标视图.</param>
        private void OpenView(LotteryBaseView targetView)
        {
            // The target is opened first and then excluded from the close pass, so it is never
            // closed right after opening.
            targetView.Open();
            //关闭其他的界面.
            CloseView(targetView);
        }

        /// <summary>
        /// 关闭所有界面.
        /// </summary>
        /// <param name="excludeView">排除关闭的界面.</param>
        private void CloseView(Component excludeView = null)
        {
            // When called with no argument, as from OnRegister, excludeView is null and every live
            // page is closed; a destroyed page equals null under Unity's operator and is skipped.
            foreach (LotteryBaseView view in _allViews)
            {
                //对于Unity的Object对象判断需要用 ==，而不是Object.Equals.
                if (view != excludeView && view != null)
                {
                    view.Close();
                }
            }
        }
    }
}
