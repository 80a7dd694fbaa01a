/*
 * Drives the phone-chip activity panel: a daily sign row, an eight-position lottery wheel, the
 * "more draws" tasks, and two chip progress bars for phone and red-packet chips. InitAfterShow
 * fills the slots from the sign and draw-show tables, registers the wheel's landing callback and
 * refreshes every section. Draw, sign and video actions go out through ChipHandleMessage and
 * TowerModel videos. StartLottery, given a GCPhoneDraw, stores the reward in _count and spins the
 * wheel. The wheel's callback then credits the prize and opens the claim popup. All counts live in
 * the ActivityModel's phone-chip local and server data, and SetChouJiangNums recomputes the
 * remaining draws from them and notifies the PhoneChip icon.
 */
namespace com.bribevex.Activity
{
    using com.bribevex.Common;
    using com.bribevex.Context.Game.Activity;
    using com.bribevex.Context.Game.Tower;
    using com.bribevex.Context.UI;
    using static com.bribevex.Context.UI.OpenUICommand;
    using com.bribevex.SDK;
    using com.bribevex.SDK.UI;
    using DG.Tweening;
    using System;
    using UnityEngine;
    using UnityEngine.EventSystems;
    using UnityEngine.UI;

    public class ChipMainUIView : com.bribevex.Context.Game.Activity.ActivityBaseUIView
    {
        /// <summary>
        /// Pixel widths of the full phone bar (318) and red chip bar (480); each is passed to
        /// RectTransformHelper.SetProgress with the current and maximum chip counts.
        /// </summary>
        private float _phoneProgressWidth = 318;

        private float _redProgressWidth = 480;

        /// <summary>
        /// Both data objects are read from the ActivityModel singleton once, when the view is
        /// created, so a later reassignment of those members on the model is not seen here; every
        /// refresh and AddItem in this view works on these fields.
        /// </summary>
        private PhoneChipLocalData localData = Singleton<ActivityModel>.Instance.localActivityData.phoneChipLocalData;

        private PhoneChipServerData serverData = Singleton<ActivityModel>.Instance.serverActivityData.phoneChipServerData;

        [AutoUIInject("Panel/Close")]
        public EventTriggerListener Quit;

        [AutoUIInject("Panel/PhoneChip/GuiZe")]
        public EventTriggerListener GuiZe;

        [AutoUIInject("Panel/PhoneChip/Address")]
        public EventTriggerListener Address;

        [AutoUIInject("Panel/PhoneChip/DuiHuan")]
        public EventTriggerListener DuiHuan;

        [AutoUIInject("Panel/PhoneChip/Progress/Text")]
        public Text ProgressText;

        [AutoUIInject("Panel/PhoneChip/Progress/ProgressBg/Mask")]
        public RectTransform Progress;

        [AutoUIInject("Panel/Activity/Viewport/Content")]
        public RectTransform Content;

        /// <summary>
        /// Per-slot sign widgets, indexed by a TableTemplatePhoneSign row's TemplateId minus one
        /// (row 1 is slot 0); SetDaily and RefreshDaily walk them by the same index.
        /// </summary>
        [AutoUIInject("Panel/Activity/Viewport/Content/DailySign/Matters/Matter?/Select", 0, 7)]
        public GameObject[] DailySignSelects;

        [AutoUIInject("Panel/Activity/Viewport/Content/DailySign/Matters/Matter?/Icon", 0, 7)]
        public Image[] DailySignIcons;

        [AutoUIInject("Panel/Activity/Viewport/Content/DailySign/Matters/Matter?/Name/Value", 0, 7)]
        public Text[] DailySignNames;

        [AutoUIInject("Panel/Activity/Viewport/Content/DailySign/QianDao")]
        public EventTriggerListener DailySignQianDao;

        [AutoUIInject("Panel/Activity/Viewport/Content/DailySign/YiQianDao")]
        public GameObject YiQianDao;

        [AutoUIInject("Panel/Activity/Viewport/Content/MoreChouJiang/ShiPin/Text")]
        public Text ShiPinDesc;

        [AutoUIInject("Panel/Activity/Viewport/Content/MoreChouJiang/ShiPin/YiWanCheng")]
        public GameObject ShiPinYiWanCheng;

        [AutoUIInject("Panel/Activity/Viewport/Content/MoreChouJiang/ShiPin/Video")]
        public EventTriggerListener ShiPinVideo;

        [AutoUIInject("Panel/Activity/Viewport/Content/MoreChouJiang/Red/Text")]
        public Text RedDesc;

        [AutoUIInject("Panel/Activity/Viewport/Content/MoreChouJiang/Red/YiWanCheng")]
        public GameObject YiWanCheng;

        [AutoUIInject("Panel/Activity/Viewport/Content/MoreChouJiang/Red/WeiWanCheng")]
        public GameObject WeiWanCheng;
        
        [AutoUIInject("Panel/Activity/Viewport/Content/RedChip")]
        public RectTransform RedChip;

        [AutoUIInject("Panel/Activity/Viewport/Content/Lottery/StartTurn")]
        public EventTriggerListener StartTurn;

        /// <summary>
        /// Wheel control: while Spinning is true, new spins and re-initialisation are refused, and
        /// the callback passed to Init in TurntableEvent receives the landed index.
        /// </summary>
        [AutoUIInject("Panel/Activity/Viewport/Content/Lottery/Matters")]
        public LotteryControl Pointer;

        /// <summary>
        /// Wheel slot widgets, indexed by a TableTemplatePhoneDrawShow row's TemplateId minus one.
        /// </summary>
        [AutoUIInject("Panel/Activity/Viewport/Content/Lottery/Matters/MatterIconView?/Icon", 0, 8)]
        public Image[] Icons;

        [AutoUIInject("Panel/Activity/Viewport/Content/Lottery/Matters/MatterIconView?/Name/Value", 0, 8)]
        public Text[] Names;

        [AutoUIInject("Panel/Activity/Viewport/Content/Lottery/StartTurn/Value")]
        public Text TurnNums;

        [AutoUIInject("Panel/Activity/Viewport/Content/RedChip/Progress/Text")]
        public Text RedChipProgressText;

        [AutoUIInject("Panel/Activity/Viewport/Content/RedChip/Progress/ProgressBg/Mask")]
        public RectTransform RedChipProgress;

        [AutoUIInject("Panel/Activity/Viewport/Content/RedChip/DuiHuan")]
        public EventTriggerListener RedDuiHuan;

        [AutoUIInject("GongLue")]
        public GameObject GongLue;

        [AutoUIInject("GongLue/Panel/Close")]
        public EventTriggerListener GongLueClose;

        /// <summary>
        /// Read in InitAfterShow; the progress and task refreshes all use it, so they must not run
        /// before that assignment.
        /// </summary>
        private GameConstantsConfig _config;

        /// <summary>
        /// Reward amount of the current draw: StartLottery sets it before spinning and the wheel
        /// callback reads it; for coin prizes the callback replaces it with the coin total.
        /// </summary>
        private int _count;

        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            // Must be set before RefreshDaily and RefreshMoreChouJiang below, which read it.
            _config = ManagerMediator.DataManager.ConfigManager.GameConstantsConfig;
            // Scroll content is sized to reach the RedChip block's bottom plus 20 of padding, e.g.
            // height 300 at y = -900 gives 300 + 900 + 20 = 1220.
            var height = RedChip.sizeDelta.y + Math.Abs(RedChip.anchoredPosition.y) + 20;
            Content.sizeDelta = new Vector2(Content.sizeDelta.x, height);
            ManagerMediator.DataManager.TableTemplatesForeach<TableTemplatePhoneSign>((TableTemplatePhoneSign tableRow) =>
            {
                // TemplateId is one-based; each slot starts unselected with its table icon and
                // text, which SetDaily later overrides for claimed days.
                int i = tableRow.TemplateId - 1;
                DailySignSelects[i].SetActiveSilent(false);
                RSpriteLoader.SetSprite(DailySignIcons[i], tableRow.Icon, true);
                LanguageManager.SetText(DailySignNames[i], $"{tableRow.Desc}");
            });

            TurntableEvent(true);//初始化转盘UI
            ManagerMediator.DataManager.TableTemplatesForeach<TableTemplatePhoneDrawShow>((TableTemplatePhoneDrawShow tableRow) =>
            {
                int i = tableRow.TemplateId - 1;
                RSpriteLoader.SetSprite(Icons[i], tableRow.Icon, true);
                LanguageManager.SetText(Names[i], $"{tableRow.Name}");
            });

            // RefreshDaily also refreshes the phone bar; the GongLue panel starts hidden.
            RefreshDaily();
            GongLue.SetActiveSilent(false); 
            RefreshMoreChouJiang();
        }

        public void RefreshDaily(int index = -1)
        {
            // signDay is the number of days already claimed; index -1 redraws every slot, any
            // other value redraws only that slot.
            var signDay = serverData.phoneSignDay;
            if (index == -1)
            {
                for (int i = 0; i < DailySignIcons.Length; i++)
                {
                    SetDaily(i, signDay);
                }
            }
            else
            {
                SetDaily(index, signDay);
            }

            // Today's sign state comes from the last sign timestamp: if signed, YiQianDao shows;
            // otherwise the QianDao button shows.
            var isToday = ManagerMediator.SystemTimeManager.IsToday(serverData.phoneSignMs);
            YiQianDao.SetActiveSilent(isToday);
            DailySignQianDao.gameObject.SetActiveSilent(!isToday);

            RefershPhone();
        }

        public void RefershPhone()
        {
            // Text and bar both show phoneChip out of PHONE_FRAGMENT_EXCHANGE_MAX_NUM.
            ProgressText.text = ManagerMediator.TextDict.GetString(TextDictType.PhoneProgressExchangeDes, serverData.phoneChip, _config.PHONE_FRAGMENT_EXCHANGE_MAX_NUM);
            RectTransformHelper.SetProgress(Progress, serverData.phoneChip, _config.PHONE_FRAGMENT_EXCHANGE_MAX_NUM, _phoneProgressWidth, true);
        }

        private void SetDaily(int index, int signDay)
        {
            // Slots before signDay are claimed: with signDay 3, slots 0–2 get the select mark, a
            // greyed icon and the received title, while slot 3 shows the Desc of table row 4.
            bool getAward = index < signDay;
            var tableData = ManagerMediator.DataManager.GetTableData<global::com.bribevex.Common.TableTemplatePhoneSign>(index + 1);
            DailySignSelects[index].SetActiveSilent(getAward);
            DailySignIcons[index].MakeGrey(getAward);
            DailySignNames[index].text = getAward ? ManagerMediator.TextDict.GetString(TextDictType.PhoneReceivedTitle) : tableData.Desc;
        }

        public void TurntableEvent(bool isShow)
        {
            // Ignored while the wheel turns, so neither the callback is replaced nor the UI closed
            // mid-spin.
            if (Pointer.Spinning) return;
            if (isShow)
            {
                // The callback maps the landed zero-based index to draw-show row index + 1 and
                // does nothing if no such row exists.
                Pointer.Init(8, (index) =>
                {
                    var tableRow = ManagerMediator.DataManager.GetTableData<TableTemplatePhoneDrawShow>(index + 1);
                    if (tableRow == null) return;

                    // Chip prizes add _count to serverData; the phone bar is refreshed here, and
                    // the red bar is refreshed below for every prize.
                    if (tableRow.ItemType == ItemType.RED_PACK_CHIP || tableRow.ItemType == ItemType.PHONE_CHIP)
                    {
                        AddItem(tableRow.ItemType, _count);
                        if (tableRow.ItemType == ItemType.PHONE_CHIP)
                        {
                            RefershPhone();
                        }
                    }
                    else
                    {
                        // The coin payout is _count times PHONE_COIN times the tower ctx value,
                        // e.g. 5 × 100 × 2 = 1000. _count is then overwritten so the claim popup
                        // shows the coin total.
                        var total = _count * ManagerMediator.ConfigManager.GameConstantsConfig.PHONE_COIN * Singleton<TowerModel>.Instance.ctx;
                        Singleton<TowerSignalManager>.Instance.ViewSignalManager.ChangeCoinSignal.Dispatch(total);
                        _count = total;
                    }
                    // The popup gets the prize type, the amount as a double and HasClaimed,
                    // because the prize has already been credited above.
                    Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new CommandParam
                    {
                        UIName = UIDefine.Name.ClaimItem,
                        ShowParams = new object[]
                        {
                            tableRow.ItemType,
                            (double)_count,
                            ClaimState.HasClaimed,
                        },
                    });
                    RefreshTurnNums();
                    RefreshRedChipProgress();
                });
                RefreshRedChipProgress();
            }
            else
            {
                // Hiding closes this whole UI through the close signal.
                Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIName);
            }
        }

        /// <summary>
        /// Only the two chip types change counts, and any other type is ignored; nothing is saved
        /// here.
        /// </summary>
        public void AddItem(ItemType type, int count)
        {
            switch (type)
            {
                case ItemType.RED_PACK_CHIP:
                    serverData.redChip += count;
                    break;
                case ItemType.PHONE_CHIP:
                    serverData.phoneChip += count;
                    break;
            }
        }

        private void RefreshRedChipProgress()
        {
            RedChipProgressText.text = ManagerMediator.TextDict.GetString(TextDictType.Percent, serverData.redChip, _config.RED_PACKET_FRAGMENT_EXCHANGE_MAX_NUM);
            RectTransformHelper.SetProgress(RedChipProgress, serverData.redChip, _config.RED_PACKET_FRAGMENT_EXCHANGE_MAX_NUM, _redProgressWidth, true);
        }

        public void StartTurntableEvent()
        {
            // A draw uses a stored chance first; with none left, a video is offered while today's
            // video quota lasts, and otherwise a no-chances prompt is shown.
            if (Pointer.Spinning) return;
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            if (localData.haveChouJiangTimes > 0)
            {
                // Sends a draw request with the current game level; the wheel spins in
                // StartLottery, not here.
                ChipHandleMessage.SendPhoneDrawMsg(Singleton<ActivityModel>.Instance.gameDetailData.GameLevel);  
            }
            else
            {
                if (IsHaveVideoCount())
                    Singleton<TowerModel>.Instance.ShowVideNormal(ShowVideoChouJiangReward, ShowVideoFail, "choujiang", VideoType.NORMAL);
                else
                    Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch(ManagerMediator.TextDict.GetString(TextDictType.PhoneNotLuckNumDes));
            }
        }

        public bool IsHaveVideoCount()
        {
            // True while today's watched videos stay below the daily maximum, e.g. 2 of 3 gives
            // true and 3 of 3 gives false.
            return  localData.showVideoCount < ManagerMediator.ConfigManager.GameConstantsConfig.PHONE_EVERYDAY_VIDEO_CHANCE_NUM_MAX;
        }

        public void ShowVideoChouJiang()
        {
            ShowVideoChouJiangReward();
        }

        public void ShowVideoChouJiangReward()
        {
            // A watched video draws at once. It then counts as one ad and one video toward the
            // daily quota, stamps the time and saves before chances are recounted.
            ChipHandleMessage.SendPhoneDrawMsg(Singleton<ActivityModel>.Instance.gameDetailData.GameLevel);
            Singleton<ActivityModel>.Instance.gameDetailData.TotalAdsWatched += 1;
            localData.showVideoCount += 1;
            localData.lastGetChouJiangTime = ManagerMediator.SystemTimeManager.ServerTime;
            Model.SaveData();
            SetChouJiangNums();
            RefreshShiPin();
        }

        public void SetChouJiangNums()
        {
            var config = ManagerMediator.ConfigManager.GameConstantsConfig;
            // Remaining draws = capped videos + capped red-packet chances (integer division) +
            // free chances − draws used. E.g. 2 videos (max 3), 7 packets at 3 per chance capped
            // at 2, 1 free and 3 used gives 2 + 2 + 1 − 3 = 2. The result can fall below zero;
            // RefreshTurnNums clamps it for display.
            localData.haveChouJiangTimes =System.Math.Min(localData.showVideoCount,config.PHONE_EVERYDAY_VIDEO_CHANCE_NUM_MAX) +  System.Math.Min(localData.openRedPacketCount/ config.PHONE_EVERYDAY_OPEN_RED_PACKET_NUM, config.PHONE_UP_EVERYDAY_GAIN_CHANCE_NUM_MAX) + config.PHONE_EVERYDAY_FREE_CHANCE_NUM - serverData.phoneDrawCount;
            // Notifies the PhoneChip icon, which redraws its count and red dot.
            Singleton<ActivitySignalManager>.Instance.ViewSignalManager.RefreshPhoneChipIconSignal.Dispatch();
        }

        public void Test()
        {
            int targetPosition = 3; // 目标位置
            int location = 6; // 奖品在第几位
            _count = 5;
            Pointer.StartTurn(targetPosition, location);
        }

        public void StartLottery(GCPhoneDraw gcPhoneDraw)
        {
            // The draw time is stamped and saved before the spin starts.
            localData.lastGetChouJiangTime = ManagerMediator.SystemTimeManager.ServerTime;
            Model.SaveData();
            int targetPosition = 3; // 目标位置
            // gcPhoneDraw.pos is one-based and the wheel zero-based, so pos 6 gives location 5;
            // _count must be set before StartTurn because the landing callback reads it.
            int location = gcPhoneDraw.pos - 1;   // 奖品在第几位 
            _count = gcPhoneDraw.rewardNum;
            Pointer.StartTurn(targetPosition, location);
        }

        private void ShowVideoFail()
        {

        }

        public void DailySignQianDaoEvent()
        {
            // The daily sign requires a video; on success the sign request goes out with the game
            // level.
            Singleton<TowerModel>.Instance.ShowVideNormal(ShowVideoSuccess,ShowVideoFail,"chip_daily", VideoType.NORMAL);
        }

        private void ShowVideoSuccess()
        {
            DailySignReward();
        }

        private void DailySignReward()
        {
            ChipHandleMessage.SendPhoneSignMsg(Singleton<ActivityModel>.Instance.gameDetailData.GameLevel);
        }

        public void RefreshTurnNums()
        {
            // The shown count never goes below zero. The button animates while draws remain or a
            // video can still be watched, and in the video case the text becomes the video-draw
            // prompt.
            TurnNums.text = ManagerMediator.TextDict.GetString(TextDictType.PhoneResidueDegreeTitle, System.Math.Max(0, localData.haveChouJiangTimes));
            if (localData.haveChouJiangTimes > 0)
            {
                StartTurn.GetComponent<Animation>().Play();
            }
            else
            {
                if (IsHaveVideoCount())
                {
                    StartTurn.GetComponent<Animation>().Play();
                    TurnNums.text = ManagerMediator.TextDict.GetString(TextDictType.PhoneVideoLuckTitle);
                }
                else
                {
                    // Stopping leaves the button at whatever scale the animation reached, so the
                    // scale is reset to one.
                    StartTurn.GetComponent<Animation>().Stop();
                    StartTurn.transform.localScale = Vector3.one;
                }
            }
        }

        public void RefreshMoreChouJiang()
        {
            // The turn count is refreshed last, after both task displays.
            RefreshShiPin();
            RefreshOpenRed();
            RefreshTurnNums();
        }

        public void RefreshShiPin()
        {
            // The video task completes once showVideoCount reaches the maximum, which swaps the
            // video button for the done mark.
            ShiPinDesc.text = ManagerMediator.TextDict.GetString(TextDictType.PhoneVideoTaskDes, localData.showVideoCount, _config.PHONE_EVERYDAY_VIDEO_CHANCE_NUM_MAX);
            var isComplete = _config.PHONE_EVERYDAY_VIDEO_CHANCE_NUM_MAX <= localData.showVideoCount;
            ShiPinVideo.gameObject.SetActiveSilent(!isComplete);
            ShiPinYiWanCheng.gameObject.SetActiveSilent(isComplete);
        }

        public void RefreshOpenRed()
        {
            // Chances earned from red packets = opened / packets per chance, capped: with 3 per
            // chance and a cap of 2, 7 opened gives 2 and completes the task, while 5 opened gives
            // 1.
            RedDesc.text = ManagerMediator.TextDict.GetString(TextDictType.PhoneOpenRedPacketNumTaskDes, _config.PHONE_EVERYDAY_OPEN_RED_PACKET_NUM, System.Math.Min(localData.openRedPacketCount / _config.PHONE_EVERYDAY_OPEN_RED_PACKET_NUM, _config.PHONE_UP_EVERYDAY_GAIN_CHANCE_NUM_MAX), _config.PHONE_UP_EVERYDAY_GAIN_CHANCE_NUM_MAX);
            var isComplete = localData.openRedPacketCount / _config.PHONE_EVERYDAY_OPEN_RED_PACKET_NUM >= _config.PHONE_UP_EVERYDAY_GAIN_CHANCE_NUM_MAX;
            YiWanCheng.SetActiveSilent(isComplete);
            WeiWanCheng.SetActiveSilent(!isComplete);
        }

        public void MoreChouJiangVideoEvent()
        {
            Singleton<TowerModel>.Instance.ShowVideNormal(MoreChouJiangShowVideoSuccess, ShowVideoFail,"choujiang", VideoType.NORMAL);
        }

        public void MoreChouJiangShowVideoSuccess()
        {
            MoreChouJiangReward();
        }

        public void MoreChouJiangReward()
        {
            // Unlike ShowVideoChouJiangReward, this only adds a chance: it sends no draw request
            // and does not increment TotalAdsWatched, then counts, saves and refreshes, including
            // the turn count.
            localData.showVideoCount += 1;
            localData.lastGetChouJiangTime = ManagerMediator.SystemTimeManager.ServerTime;
            Model.SaveData();
            SetChouJiangNums();
            RefreshShiPin();
            RefreshTurnNums();
        }
    }
}
