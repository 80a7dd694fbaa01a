using System;
using com.bribevex.Common;

namespace com.bribevex.Context.UI
{
    /// <summary>
    /// Opens the MessageBox screen with the box's texts and actions as show parameter 0.
    /// </summary>
    public class OpenMessageBoxCommand : CommandBase
    {
        public class CommandParam
        {
            public Action ConfirmAction;
            public string Title;
            public string Content;
            public string WarningContent;
            public string ConfirmText;
            public string CancelText;

            /// <summary>
            /// The cancel button counts down and cancels by itself at zero.
            /// </summary>
            public bool ShowCancelCountDown;

            public CommandParam()
            {
            }

            // The caller reads the texts from the dictType row of Table/MessageBox itself.
            public CommandParam(MessageBoxDictType dictType, Action confirmMethod = null, string title = null, string content = null,
                string warningContent = null, string confirmText = null, string cancelText = null, bool showCancelCountDown = false)
            {
                ConfirmAction = confirmMethod;
                Title = title;
                Content = content;
                WarningContent = warningContent;
                ConfirmText = confirmText;
                CancelText = cancelText;
                ShowCancelCountDown = showCancelCountDown;
            }
        }

        [Inject]
        public CommandParam Param { get; set; }

        public override void Execute()
        {
            UISignalManager.OpenUISignal.Dispatch(new OpenUICommand.CommandParam
            {
                UIName = UIDefine.Name.MessageBox,
                ShowParams = new object[] { Param }
            });
        }
    }
}
