/*
 * Base class for lottery pages that show the player's id and a rotating notice of recent winners.
 * Init starts a timer that animates the current notice out every 5 seconds and then calls
 * ShowNextNotice, which cycles through the winner list and slides the next message in. Setting
 * winningUsers restarts the cycle at the first winner.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;
using UnityEngine.UI;

namespace RedLottery
{
    public abstract class NoticeBasedView : LotteryBaseView
    {
        [SerializeField]
        private Text _userIdText;
        public Text userIdText { get { return _userIdText; } set { _userIdText = value; } }


        [SerializeField]
        private Text _noticeText;
        public Text noticeText { get { return _noticeText; } set { _noticeText = value; } }

        private Vector3 _noticeTextStartPos;
        private IList<WinningUser> _winningUsers;
        public IList<WinningUser> winningUsers
        {
            set
            {
                _winningUsers = value;
                _userRecordsIdx = -1;
                ShowNextNotice();
            }
        }

        public void Init()
        {
            _noticeTextStartPos = noticeText.rectTransform.anchoredPosition;
            // The first call is immediate and later calls come every 5 seconds; the method is
            // found by name, so renaming HideAndShowNextNotice silently stops the rotation.
            InvokeRepeating("HideAndShowNextNotice", 0, 5);
        }
        public void HideAndShowNextNotice()
        {
            RectTransform noticeTextRt = noticeText.GetComponent<RectTransform>();
            CanvasGroup noticeCanvasGroup = noticeText.GetComponent<CanvasGroup>();
            // The move and the fade are both inserted at time 0 with a 1.5 second delay, so they
            // run together; the callback is appended after them, about 2 seconds in.
            Sequence sequence = DOTween.Sequence();
            sequence.Insert(0, noticeTextRt.DOAnchorPosY(71, 0.5f).SetDelay(1.5f));
            sequence.Insert(0, noticeCanvasGroup.DOFade(0, 0.5f).SetDelay(1.5f));
            sequence.AppendCallback(ShowNextNotice);
            sequence.Play();
        }

        private int _userRecordsIdx = -1;

        private void ShowNextNotice()
        {
            if (_winningUsers == null || _winningUsers.Count == 0)
                return;

            // Wraps the index: with 3 winners it shows 0, 1 and 2, then 3 exceeds 2 and resets to
            // 0. The setter's -1 also resets to 0.
            if (_userRecordsIdx < 0 || _userRecordsIdx > _winningUsers.Count - 1)
            {
                _userRecordsIdx = 0;
            }

            WinningUser userRecord = _winningUsers[_userRecordsIdx];
            _userRecordsIdx++;

            //滚动显示最近中奖用户信息.
            const string noticeTemplate = "恭喜<color='#ffe74b'>{0}</color>获得<color='#ffe74b'>{1}元红包</color>";
            string userDisplayId = GetDisplayUserId(userRecord.userId);
            string body = string.Format(noticeTemplate, userDisplayId, userRecord.questRewardAmount);
            // Restores full opacity after the fade, then places the text at y -71 and slides it to
            // 0 over half a second.
            noticeText.GetComponent<CanvasGroup>().alpha = 1;
            noticeText.text = body;
            noticeText.rectTransform.anchoredPosition = new Vector3(0, -71);
            noticeText.rectTransform.DOAnchorPosY(0, 0.5f);
        }

        /// <summary>
        /// Masks the middle of the hex id and keeps 2 leading and 1 trailing characters. 74565 is
        /// 12345 in hex and becomes 12**5, while an id of 3 or fewer hex digits, such as ff, shows
        /// in full.
        /// </summary>
        private string GetDisplayUserId(int userId)
        {
            string uidHex = Convert.ToString(userId, 16);
            const int displayLengthHead = 2;
            const int displayLengthTail = 1;
            const int displayLengthTotal = displayLengthHead + displayLengthTail;
            if (uidHex.Length > displayLengthTotal)
            {
                string maskPart = string.Empty.PadLeft(uidHex.Length - displayLengthTotal, '*');
                string displayPart = uidHex.Substring(0, displayLengthHead) + maskPart +
                                     uidHex.Substring(uidHex.Length - displayLengthTail);
                return displayPart;
            }

            return uidHex;
        }

        private object _meUserId;
        public object meUserId
        {
            get { return _meUserId; }
            set
            {
                _meUserId = value;
                userIdText.text = string.Format("我的ID:{0}", _meUserId);
            }
        }
    }
}
