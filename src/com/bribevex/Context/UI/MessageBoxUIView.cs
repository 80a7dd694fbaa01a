/*
 * Fills a message box's texts from the parameter it is shown with and can count the cancel button
 * down, closing the box at zero. InitAfterShow reads show parameter 0, writes the texts and resets
 * the countdown. UpdateView, given each frame's seconds, lowers the countdown and rewrites the
 * cancel label.
 */
using System;
using com.bribevex.Common;
using com.bribevex.SDK.UI;
using UnityEngine.UI;

namespace com.bribevex.Context.UI
{
    /// <summary>
    /// A box with a title, texts, a confirm and a cancel button; show parameter 0 is its
    /// OpenMessageBoxCommand.CommandParam. Texts left null keep the prefab's own.
    /// </summary>
    public class MessageBoxUIView : UIBaseUIView
    {
        private const float CancelCountDownTime = 10f;

        [AutoUIInject("Panel/Title")]
        public Text Title;
        [AutoUIInject("Panel/Content")]
        public Text Content;
        [AutoUIInject("Panel/WarningContent")]
        public Text WarningContent;
        [AutoUIInject("Panel/Confirm")]
        public EventTriggerListener Confirm;
        [AutoUIInject("Panel/Confirm/Text")]
        public Text ConfirmText;
        [AutoUIInject("Panel/Cancel")]
        public EventTriggerListener Cancel;
        [AutoUIInject("Panel/Cancel/Text")]
        public Text CancelText;

        private float _cancelCountDown;

        public OpenMessageBoxCommand.CommandParam Param { get; private set; }

        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            // When no parameter is given, the empty CommandParam leaves every prefab text in place
            // and turns off the countdown.
            Param = ShowParams.GetParam(0, new OpenMessageBoxCommand.CommandParam());
            SetText(Title, Param.Title);
            SetText(Content, Param.Content);
            SetText(WarningContent, Param.WarningContent);
            SetText(ConfirmText, Param.ConfirmText);
            SetText(CancelText, Param.CancelText);
            _cancelCountDown = CancelCountDownTime;
        }

        protected override void UpdateView(float deltaTimeInSecond)
        {
            if (null == Param || !Param.ShowCancelCountDown || _cancelCountDown <= 0)
            {
                return;
            }
            _cancelCountDown -= deltaTimeInSecond;
            // The label rounds up and never goes below zero. At 9.7 s left it reads "Cancel(10)";
            // at -0.02 s it reads "Cancel(0)". If CancelText is null, the label reads just "(10)".
            SetText(CancelText, string.Format("{0}({1})", Param.CancelText, (int)Math.Ceiling(Math.Max(0, _cancelCountDown))));
            if (_cancelCountDown <= 0)
            {
                // At zero the box closes without running ConfirmAction. The check above then stops
                // any later close.
                Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIName);
            }
        }

        private static void SetText(Text text, string content)
        {
            if (null != text && null != content)
            {
                text.text = content;
            }
        }
    }
}
