/*
 * Shows the player's red-coin records in a scrolling popup. When the popup is shown, the panel
 * scales in and RecordScrollView rebuilds its elements. The scroll view takes its element count
 * from TowerModel's redCoinRecrodArray. For each element it initializes, it hands RecordElement a
 * 1-based index, which is used to read that record's reason, time and coin. Closing plays the
 * close sound and dispatches the close signal with the view's UIName.
 */
using com.bribevex.Common;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using strange.extensions.mediation.impl;
using com.bribevex.Context.UI;
using com.bribevex.SDK.UI;

namespace com.bribevex.Context.Game.Tower
{
    public class RecordElement : AutoInjectUI
    {
        [AutoUIInject("Con")]
        public LinkImageText Con;
        [AutoUIInject("Time")]
        public LinkImageText Time;
        [AutoUIInject("Num")]
        public LinkImageText Num;
        /// <summary>
        /// _index is 1-based, so the scroll view's dataIndex 0 arrives as 1 and reads array element
        /// 0. A positive coin value gets a leading plus, so 5 shows as "+5". Zero and negative
        /// values use plain ToString, so 0 shows as "0" and -3 as "-3".
        /// </summary>
        public void Refresh(int _index)
        {
            
            Con.text = Singleton<TowerModel>.Instance.redCoinRecrodArray[_index - 1].reason;
            Time.text = Singleton<TowerModel>.Instance.redCoinRecrodArray[_index - 1].time;
            long _num = Singleton<TowerModel>.Instance.redCoinRecrodArray[_index - 1].coin;
            if (_num > 0)
            {
                Num.text = string.Format("+{0}", _num);
            }
            else
            {
                Num.text = _num.ToString();
            }
        }
    }
    public class RedPackRecordUIView : TowerBaseUIView
    {
        [AutoUIInject("Bg/CloseBtn")]
        public EventTriggerListener CloseBtn;
        [AutoUIInject("Bg")]
        public Transform Content;
        [AutoUIInject("Bg/ScrollRect")]
        public RecordScrollView RecordScrollRect;
        [AutoUIInject("Bg/Version")]
        public LinkImageText VersionText;
        protected override void InitAfterShow()
        {
            base.InitAfterShow();

            // The panel starts at zero scale and tweens to full size over 0.3 seconds on every
            // show.
            Content.localScale = Vector3.zero;
            Content.DOScale(1f, 0.3f);

            Init();
        }
        private void Init()
        {
            RecordScrollRect.Refresh();

            // The Android app version goes after a Chinese label meaning "current version".
            VersionText.text = string.Format("当前版本：{0}", Version.GetAndroidAppVersion());
        }
        public void CloseEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Close);
            Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIName);
        }

    }


	public class RecordScrollView : UIScrollElementView
    {
        public RecordScrollView(Transform elementViewTransform, EventTriggerListener.PointerDelegate onClickDelegate)
       : base(elementViewTransform, onClickDelegate)
        {

        }

        /// <summary>
        /// Rebuilds the list from the current record array, so records added since the last show
        /// appear when the popup opens again.
        /// </summary>
        public void Refresh()
        {
            InitUIWrapContent(null, false);
        }
        public override string GetElementPrefabResourcePath()
        {
            return PathUtils.RecordElementPath;
        }
        public override int ElementCount()
        {
            return Singleton<TowerModel>.Instance.redCoinRecrodArray.Count;
        }
        public override void OnInitializeElement(GameObject go, int dataIndex)
        {
            base.OnInitializeElement(go, dataIndex);
            // Adds one to turn the scroll view's 0-based dataIndex into the 1-based index that
            // Refresh subtracts from again.
            AutoInjectUI.TouchAutoInjectUI<RecordElement>(go).Refresh(dataIndex+1);
        }
    }
}
