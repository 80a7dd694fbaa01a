/*
 * Turntable activity icon: a click opens the TurnTable UI, and each refresh hides the red dot once
 * the daily spin count reaches TURNTABLE_TIME_LIMIT. Awake, OnDestroy and Initialize add nothing
 * to ActivityIconBase.
 */
using UnityEngine;
using com.bribevex.Common;
using com.bribevex.Context;
using com.bribevex.Context.UI;
using static com.bribevex.Context.UI.OpenUICommand;
using static com.bribevex.ManagerMediator;
using com.bribevex.SDK;

namespace com.bribevex.Activity
{
    public class Turntable : ActivityIconBase
    {
        [SerializeField] private GameObject redDot;

        protected override void Awake()
        {
            base.Awake();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
        }

        protected override void Initialize()
        {
            base.Initialize();
        }

        public override void OpenViewClick()
        {
            base.OpenViewClick();
            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new CommandParam
            {
                UIName = UIDefine.Name.TurnTable
            });
        }

        protected override void RefreshUI()
        {
            base.RefreshUI();
            // Only hides the dot, never shows it. With a limit of 3, a dailyCount of 3 or more
            // hides it, while 2 leaves it as it was.
            if (Singleton<ActivityModel>.Instance.localActivityData.turntableData.dailyCount >= ActivityModel.TURNTABLE_TIME_LIMIT)
            {
                redDot.SetActiveSilent(false);
            }
        }
    }
}
