/*
 * Runs the default-channel scrolling notice. QueuePlayGuangBo picks the entry at a saved index
 * and, while notices are hidden, skips controllable client notices. It sends the entry's text on
 * GuangBoColumnSignal and saves the advanced index. A countdown keyed by ToString() hides the
 * column near its end and queues the next entry at zero, so notices chain until StopGuangBo runs
 * or a UI tied to another channel is on top. Init must run before Clear, because Clear empties the
 * queue that Init creates.
 */
using System;
using System.Collections.Generic;
using com.bribevex.Common;
using com.bribevex.Context;
using UnityEngine;
using com.bribevex.SDK;
using IFix.Core;
using com.bribevex.Context.UI;
using com.bribevex.Context.Game.Login;
using System.Linq;

namespace com.bribevex.Context.Game.GuangBo
{
    public class GuangBoModel : Singleton<GuangBoModel>, IModelSingleton
    {
		#region  Const

		private const float _speed = 0.01f;

        //客户端最多存100条数据
        private const int MaxInfosCount = 100;

        //第一次跑马灯游戏过5秒后才弹
        private const float FirstGuangBoDelayTime = 5;

        //每次跑完之后隔3秒后才弹
        private const float GuangBoIntervalTime = 3;

        public Queue<TopNoticeObject> _topNoticeObject;

        #endregion


        public readonly List<GuangBoInfo> DefaultChannelGuangBoInfos = new List<GuangBoInfo>();



        /// <summary>
        /// Position of the next default notice, persisted in the role's game record. Init turns a
        /// negative saved value into 0, and QueuePlayGuangBo replaces an index past the end with a
        /// random one.
        /// </summary>
        public int DefaultGuangBoInfoIndex; 

        /// <summary>
        /// Non-null while a notice cycle runs. It is cleared when the countdown reaches zero, by
        /// StopGuangBo, or when another channel's UI is on top.
        /// </summary>
        private GuangBoInfo _currentPlayingGuangBoInfo;

        /// <summary>
        /// The measured length is ignored: every notice gets 5 seconds of display time.
        /// </summary>
        public int GuangBoCDTime(int length)
        {
            return 5;
        }

        public void Init()
        {
            _topNoticeObject = new Queue<TopNoticeObject>();
            DefaultGuangBoInfoIndex = Math.Max(0, UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Role.DefaultGuangBoInfoIndex);
        }

        public void Clear()
        {
            DefaultChannelGuangBoInfos.Clear();
            _topNoticeObject.Clear();
            TableTemplateClientGuangbo.ClearData();
        }

        //静态数据表加载后 数据解析
        public void OnLoadData()
        {
            TableTemplateClientGuangbo.InitData();
        }

        //用户登录并拿到了对应数据
        public void OnHumanLoginBefore()
        {
        }

        public void OnHumanLogin()
        {
        }

        public void OnHumanLoginAfter()
        {
        }

        public void AfterEnterHallScene()
        {
        }

        public void Tick(float deltaTimeInSecond)
        {
        }

        /// <summary>
        /// Looks for a channel whose UI-name list contains the top active UI. With no top UI or no
        /// match, the All channel is used. If several lists hold the name, the first one in
        /// dictionary enumeration wins.
        /// </summary>
        GuangBoDefine.GuangBoChannelType CurrentGuangBoType()
        {

            var topUI = Singleton<UIModel>.Instance.GetTopActiveUI();
            if (topUI == null)
            {
                return GuangBoDefine.GuangBoChannelType.All;
            }

            foreach (var item in GuangBoDefine.sGuangBoUIDic)
            {
                if (item.Value.Contains(topUI.UIName))
                {
                    return item.Key;
                }
            }

            return GuangBoDefine.GuangBoChannelType.All;
        }

        private bool _isPlayingGuangBo
        {
            get
            {
                return _currentPlayingGuangBoInfo != null;
            }
        }

        private void QueuePlayGuangBo()
        {
            if (_isPlayingGuangBo)
            {
                return ;
            }

            GameObjectHelper.SetActiveSilent(Singleton<UIModel>.Instance.GuangBoColumn, false);



            var currentType = CurrentGuangBoType();
            string showContent = string.Empty;
            if (currentType == GuangBoDefine.GuangBoChannelType.All && DefaultChannelGuangBoInfos.Count > 0)
            {
                // A saved index past the end is replaced by a random one, e.g. a saved 12 with 8
                // entries becomes a value from 0 to 7.
                if (DefaultGuangBoInfoIndex >= DefaultChannelGuangBoInfos.Count)
                {
                    //刷新跑马灯
                    DefaultGuangBoInfoIndex = UnityEngine.Random.Range(0, DefaultChannelGuangBoInfos.Count);
                }
             
                var info = DefaultChannelGuangBoInfos[DefaultGuangBoInfoIndex];
                _currentPlayingGuangBoInfo = info;
                   // While notices are hidden, controllable client notices are skipped, wrapping
                   // to 0 at the end. If every entry is such a notice, nothing is shown.
                   int skipped = 0;
                   while (!Singleton<LoginModel>.Instance.IsGuangBoShow&& info.IsClientGuangBo && info.IsCanControl)
                {
                    if (++skipped >= DefaultChannelGuangBoInfos.Count)
                    {
                        _currentPlayingGuangBoInfo = null;
                        return ;
                    }
                    DefaultGuangBoInfoIndex += 1;
                    if (DefaultGuangBoInfoIndex == DefaultChannelGuangBoInfos.Count)
                    {

                        DefaultGuangBoInfoIndex = 0;
                    }
                    _currentPlayingGuangBoInfo = DefaultChannelGuangBoInfos[DefaultGuangBoInfoIndex];
                    info = _currentPlayingGuangBoInfo;
                }
                showContent = info.Content;
                Singleton<GuangBoSignalManager>.Instance.CommandSignalManager.GuangBoColumnSignal.Dispatch(showContent);
                // Advanced past the shown entry and saved at once, so the next call, or the next
                // session through Init, continues after it. Wrapping is left to the range check
                // above.
                DefaultGuangBoInfoIndex += 1;
                UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Role.DefaultGuangBoInfoIndex = DefaultGuangBoInfoIndex;
                UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Save();
            }
            else if (currentType != GuangBoDefine.GuangBoChannelType.All)
            {
                // Another channel's UI is on top, so the chain stops with no countdown running;
                // only a later PlayGuangBo restarts it.
                _currentPlayingGuangBoInfo = null;
                Singleton<CountDownTimeManager>.Instance.RemoveFromTimeCalc(ToString());
                return ;
            }
           
            // Reached only for the All channel. With an empty list, showContent stays empty and
            // the countdown still runs, so the list is checked again after one cycle.
            StringUtils.GetStrWight(showContent, "UI/Fonts/SimHei/SimHei", 20, delegate (int length)
            {
                // The countdown lasts GuangBoCDTime + GuangBoIntervalTime = 5 + 3 = 8 seconds. At
                // 3 the column is hidden for the gap. At 0 the entry is cleared first, so the
                // recursive QueuePlayGuangBo gets past its playing check.
                Singleton<CountDownTimeManager>.Instance.AddEveryDelegateToTimeCalc(ToString(), GuangBoCDTime(length)+GuangBoIntervalTime, delegate (int pTime)
                {
                    if (pTime <= 0)
                    {
                        _currentPlayingGuangBoInfo = null;
                        QueuePlayGuangBo();
                    }

                    if (Math.Abs(pTime - GuangBoIntervalTime) < 0.1f)
                    {
                        GameObjectHelper.SetActiveSilent(Singleton<UIModel>.Instance.GuangBoColumn, false);
                    }
                });
            });

        }

        public void PlayGuangBo()
        {
            // Acts as a toggle: a running cycle is stopped and nothing new is scheduled.
            if (_isPlayingGuangBo)
            {
                StopGuangBo();
                return ;
            }

            // Cancels a pending delayed start in this group, so repeated calls leave only one
            // 5-second delay.
            ManagerMediator.TaskQueueManager.StopGroup(ToString());
            //延迟 播放跑马灯
            ManagerMediator.TaskQueueManager.DelayAction(QueuePlayGuangBo, FirstGuangBoDelayTime, ToString());
        }

        public void StopGuangBo()
        {
            // Removing the countdown ends the chain, because only its zero tick queues the next
            // notice.
            _currentPlayingGuangBoInfo = null;
            Singleton<CountDownTimeManager>.Instance.RemoveFromTimeCalc(ToString());
            GameObjectHelper.SetActiveSilent(Singleton<UIModel>.Instance.GuangBoColumn, false);

        }
    }


}
