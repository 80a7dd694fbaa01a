/*
 * A day button in ServerGiftUIView's day list. Initialize labels it with its one-based day,
 * enables it only up to the player's entered day, and wires its click either to a prompt or to
 * selecting it on the view. SetRedDot toggles its red dot.
 */
namespace com.bribevex.Activity
{
    using UnityEngine;
    using UnityEngine.UI;
    using com.bribevex.SDK.UI;
    using strange.extensions.injector.api;
    using com.bribevex.Common;
    using com.bribevex.Context.Game.Tower;
    using com.bribevex.Context.Game.Activity;
    using com.bribevex.SDK;
    using com.bribevex.Context.UI;

    /// <summary>
    /// DayButton Element View Implementation
    /// </summary>
    public class DayButtonElementView : AutoInjectUI
    {

    #region Serialized Variables        
        /// <summary>
        /// 完成/未完成/等待完成按钮图标
        /// </summary>
        [AutoUIInject(true)]
        public Image BtnStateImage;

        /// <summary>
        /// 事件触发器
        /// </summary>
        [AutoUIInject(true)]
        public EventTriggerListener dayBtn;

        /// <summary>
        /// 文本
        /// </summary>
        [AutoUIInject("Text")]
        public LinkImageText dayText;

        [AutoUIInject("RedDot")]
        public Image RedDot;
    #endregion

    #region Private Variables
        /// <summary>
        /// Fixed in Initialize; the click handler reads it to refuse days not reached yet.
        /// </summary>
        private bool btnEnabled;
    #endregion
    #region Public Variables
        /// <summary>
        /// One-based day number: Initialize's parameter 0 becomes 1.
        /// </summary>
        public int index;
    #endregion


        #region Public Methods
        public void Initialize(ServerGiftUIView serverGiftUIView, int index)
        {
            this.index = index + 1;
            dayText.text = ManagerMediator.TextDict.GetString(TextDictType.DayEach, this.index);
            // A day counts as reached when its number is at most playerEnteredDay, e.g. entered
            // day 3 enables days 1–3.
            if(this.index <= serverGiftUIView.serverGiftState.playerEnteredDay){
                btnEnabled = true;
            }else{
                btnEnabled = false;
            }
            dayBtn.OnClickDelegate = (go, data) =>
            {
                ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                if (!btnEnabled)
                {
                    // index here is the captured zero-based parameter, so index + 1 equals
                    // this.index.
                    Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch(ManagerMediator.TextDict.GetString(TextDictType.DayOpenTitle, index + 1));
                    return;
                }
                // An enabled click assigns this button to the view's SelectedDayButton.
                serverGiftUIView.SelectedDayButton = this;
            };
        }
        public void Refresh(bool shouldActive)
        {

            if(btnEnabled){
                return;
            }
        }
        public void SetRedDot(bool shouldShow){
            RedDot.gameObject.SetActiveSilent(shouldShow);
        }
        #endregion

    }
}
