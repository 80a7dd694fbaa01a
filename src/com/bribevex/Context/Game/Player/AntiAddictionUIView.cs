/*
 * Shows the anti-addiction tip with the end time filled into a dictionary text, and closes itself
 * when a countdown reaches zero. The countdown callback is registered under _timeKey when the view
 * is shown. It is removed under the same key either when it fires at zero or when the view hides.
 */
using com.bribevex.Common;
using com.bribevex.Context.UI;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using UnityEngine.UI;

namespace com.bribevex.Context.Game.Player
{
    /// <summary>
    /// 系统提示窗口UI视图
    /// </summary>
    public class AntiAddictionUIView : PlayerBaseUIView
    {
        [AutoUIInject("Panel/Sure")] public EventTriggerListener Sure;

        [AutoUIInject("Panel/Tip")] public Text Tip;
        private string _timeKey;

        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            string time = SystemTimeManager.GetTimeYearMonthDayHourMinuteSecondFormat(
                AntiAddictionManager.Instance.EndTime);
            LanguageManager.SetText(Tip, ManagerMediator.TextDict.GetString(TextDictType.AntiAddictionTip, time));
            CountDownTimeManager.Instance.AddEveryDelegateToTimeCalc(_timeKey,
                AntiAddictionManager.Instance.RemainEndTime, (t) =>
                {
                    // Any remaining value above zero leaves the window open: for example t of 3
                    // just returns, and only 0 or less removes the callback and closes the view.
                    if (t > 0)
                    {
                        return;
                    }

                    CountDownTimeManager.Instance.RemoveFromTimeCalc(_timeKey);
                    Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIName);
                });
        }

        protected override void OnHide()
        {
            base.OnHide();
            CountDownTimeManager.Instance.RemoveFromTimeCalc(_timeKey);
        }
    }
}
