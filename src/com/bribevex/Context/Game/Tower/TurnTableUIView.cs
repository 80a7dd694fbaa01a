/*
 * Drives a prize wheel popup. It builds one reward slot per turntable table row, and each spin
 * needs remaining daily draws and a watched video. The prize comes from a weighted roll or, when
 * HasRedPacket allows, from the reply to a red-packet gain message. The wheel is tweened to that
 * slot, then the prize is granted and the draw counters in ActivityModel's turntable data are
 * advanced and saved. A claim button pays gold once enough draws have accumulated.
 * isTurntableRotating locks the draw, close and claim buttons during a spin.
 */
using com.bribevex.Common;
using com.bribevex.Context.UI;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using DG.Tweening;
using com.bribevex.Context.Game.Activity;
using com.bribevex.Context;
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using com.bribevex.Activity;
using com.bribevex.Context.Game.RedPacket;

namespace com.bribevex.Context.Game.Tower
{
    public class TurnTableUIView : TowerBaseUIView
    {
        #region Variables

        [AutoUIInject("ContentPanel/TitlePanel/CloseBtn")]
        public EventTriggerListener CloseBtn;
        [AutoUIInject("ContentPanel/TurnTablePanel/CenterPoint")]
        public Transform CenterPoint;
        [AutoUIInject("ContentPanel/TurnTablePanel/PointerImg")]
        public Transform PointerImg;

        [AutoUIInject("ContentPanel/BottomPanel/DrawBtn")]
        public EventTriggerListener DrawBtn;

        [AutoUIInject("ContentPanel/BottomPanel/DrawTimesRewardPanel/ClaimBtn")]
        public EventTriggerListener ClaimBtn;
        [AutoUIInject("ContentPanel/BottomPanel/DrawTimesRewardPanel/ClaimBtn")]
        public Image ClaimBtnImg;
        [AutoUIInject("ContentPanel/BottomPanel/DrawTimesRewardPanel/TimesUI/TipsTxt")]
        public LinkImageText TipsTxt;
        [AutoUIInject("ContentPanel/BottomPanel/DrawTimesRewardPanel/TimesUI/DrawGroup")]
        public Transform DrawGroup;
        [AutoUIInject("ContentPanel")]
        public Transform ContentPanel;
        [AutoUIInject("ContentPanel/BottomPanel/TipText")]
        public Text TipText;

        /// <summary>
        /// When true the reward disc (CenterPoint) turns by a negative angle; when false the
        /// pointer turns by the positive angle instead.
        /// </summary>
        private bool rotateTable = true;
        /// <summary>
        /// Whole turns added before the final offset; rotateDuration is the tween length in
        /// seconds.
        /// </summary>
        private int rotateRounds = 3;
        private float rotateDuration = 3f;
        /// <summary>
        /// Read when the view object is constructed, so the turntable table must already be loaded.
        /// It is the slot count behind elementAngle.
        /// </summary>
        private int rewardElementCount = ManagerMediator.DataManager.GetTableRowCount<TableTemplateTurntable>();
        private TableTemplateTurntable targetItem;
        private float elementAngle;//一元素所占的半径角度
        private bool isTurntableRotating;
        private TurntableData baseData;
        List<Image> drawTimesImgs = new List<Image>();


        #endregion


        #region Functions

        protected override void InitAfterShow()
        {
            base.InitAfterShow();

            // A spin needs daily draws left, no spin in progress, and the video. The first
            // callback given to ShowVideNormal calls DrawClick; the second does nothing.
            DrawBtn.OnClickDelegate = (go, eventdata) =>
            {
                ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                if (baseData.dailyCount >= ActivityModel.TURNTABLE_TIME_LIMIT)
                {
                    Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch(ManagerMediator.TextDict.GetString(TextDictType.TheGoldCoinUpperLimit));
                    return;
                }
                if (!isTurntableRotating)
                {
                    Singleton<TowerModel>.Instance.ShowVideNormal(() =>
                    {
                        DrawClick();
                    }, () => { }, "turntableDraw", VideoType.NORMAL);
                }
            };

            // Ignored mid-spin. Otherwise the panel scales to 0 over 0.3 s, and the UI closes when
            // that tween completes.
            CloseBtn.OnClickDelegate = (go, eventdata) =>
            {
                ManagerMediator.AudioManager.PlayAudio(AudioId.Close);
                if (!isTurntableRotating)
                {
                    ContentPanel.DOScale(0, 0.3f).OnComplete(() =>
                    {
                        Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(this.UIName);
                    });
                }
            };
            ClaimBtn.OnClickDelegate = (go, eventdata) =>
            {
                ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                if (!isTurntableRotating)
                {
                    ClaimTimesReward();
                }
            };

            // Must be set before InitializeView, which reads dailyCount and drawTimes from it.
            baseData = Singleton<ActivityModel>.Instance.localActivityData.turntableData;

            InitializeView();
        }

        private void InitializeView()
        {
            UnityEngine.GameObject targetObject = null;
            // Integer division happens before storing as float: 8 rows give 45 degrees per slot.
            elementAngle = (360 / rewardElementCount);
            isTurntableRotating = false;

            int drawCountShow = ActivityModel.TURNTABLE_TIME_LIMIT - baseData.dailyCount;
            TipText.text = ManagerMediator.TextDict.GetString(TextDictType.ResidueDegreeDes, drawCountShow);

            ManagerMediator.DataManager.TableTemplatesForeach((TableTemplateTurntable rewardItem) =>
            {
                // Slot n gets -(n-1)*elementAngle as its rotation, e.g. -90 for id 3 of 8. The
                // spin angle from GetRotateAngle offsets this.
                float rotateAngle = -elementAngle * (rewardItem.TemplateId - 1);

                RInstancePrefabLoader.Load(ActivityModel.TurnTableRewardViewResourcesPath, true, CenterPoint, (isOK, resultObject) =>
                {
                    if (isOK)
                    {
                        targetObject = resultObject as GameObject;
                        targetObject.GetComponent<RewardElement>().InitializeView(rewardItem, Vector3.forward * rotateAngle);
                    }
                }, false);
            });

            // Loads are async. The refresh runs once every slot has loaded; a delayed refresh per
            // slot also runs after 0.5s if all slots have loaded by then.
            for (int i = 0; i < ActivityModel.TURNTABLE_REWARD_DRAWTIMES; i++)
            {
                RInstancePrefabLoader.Load(ActivityModel.TurnTableTimesElementPath, true, DrawGroup, (isOK, resultObject) =>
                {
                    if (isOK)
                    {
                        targetObject = resultObject as GameObject;
                        drawTimesImgs.Add(targetObject.GetComponent<Image>());
                        if (drawTimesImgs.Count == ActivityModel.TURNTABLE_REWARD_DRAWTIMES)
                        {
                            RefreshDrawTimesReward();
                        }
                    }
                }, false);

                ManagerMediator.TaskQueueManager.DelayAction(() =>
                {
                    if (drawTimesImgs.Count >= ActivityModel.TURNTABLE_REWARD_DRAWTIMES)
                    {
                        RefreshDrawTimesReward();
                    }
                }, 0.5f);
            }
        }

        /// <summary>
        /// Needs drawTimesImgs to hold all TURNTABLE_REWARD_DRAWTIMES images. Markers below
        /// drawTimes get their first child shown and the rest hidden. The tip shows the draws still
        /// needed, or the claimable text once none remain.
        /// </summary>
        private void RefreshDrawTimesReward()
        {
            int canDrawTimes = ActivityModel.TURNTABLE_REWARD_DRAWTIMES - baseData.drawTimes;
            if (canDrawTimes > 0)
            {

                LanguageManager.SetText(TipsTxt, string.Format(ManagerMediator.TextDict.GetString(TextDictType.TurnTableClaimTip), canDrawTimes));
            }
            else
            {
                LanguageManager.SetText(TipsTxt, ManagerMediator.TextDict.GetString(TextDictType.CanReceiveTitle));
            }

            for (int i = 0; i < ActivityModel.TURNTABLE_REWARD_DRAWTIMES; i++)
            {
                if (i < baseData.drawTimes)
                {
                    GameObjectHelper.SetActiveSilent(drawTimesImgs[i].transform.GetChild(0).gameObject, true);
                }
                else
                {
                    GameObjectHelper.SetActiveSilent(drawTimesImgs[i].transform.GetChild(0).gameObject, false);
                }
            }
        }

        /// <summary>
        /// Red-packet draws wait for the message reply before spinning; ordinary draws roll locally
        /// and spin at once.
        /// </summary>
        private void DrawClick()
        {
            if (HasRedPacket())
            {
                RequestRedpacket();
                return;
            }

            int result = GetRandomItem();
            StartRotate(result);
        }

        private void RequestRedpacket()
        {
            baseData.isTurntableRedpacket = true;
            // The handler reads only this view's members, so each request adds an equal delegate,
            // which the signal keeps once.
            Singleton<ActivitySignalManager>.Instance.ViewSignalManager.TurntableRedpacketSignal.AddListener(() =>
            {
                if (baseData.redpacketNum / 100f < 0.5)
                {
                    targetItem = ManagerMediator.DataManager.GetTableDataByLine<TableTemplateTurntable>(5);
                    StartRotate(6);
                }
                else
                {
                    targetItem = ManagerMediator.DataManager.GetTableDataByLine<TableTemplateTurntable>(1);
                    StartRotate(2);
                }
            });
            // Sent after the listener is added, so the handler is in place before the reply.
            RedPacketHandleMessage.SendRedPackGainMsg();
        }

        private void StartRotate(int targetId)
        {
            Transform rotateTrans = null;
            Debug.Log("TargetID:" + targetId);
            // Set before the tween and cleared only in OnComplete, so the draw, close and claim
            // buttons stay locked for the whole spin.
            isTurntableRotating = true;
            int rotateAngle;

            if (rotateTable)
            {
                rotateAngle = -GetRotateAngle(targetId);
                rotateTrans = CenterPoint;
            }
            else
            {
                rotateAngle = GetRotateAngle(targetId);
                rotateTrans = PointerImg.transform;
            }

            // The target is absolute, so the result does not depend on where the last spin
            // stopped. With 8 slots and target 3, the disc goes to -990, three turns back, which
            // ends at 90 degrees. That is the opposite of the -90 given to slot 3.
            DOTween.To(() =>
            {
                return rotateTrans.eulerAngles;
            }, theAngle =>
            {
                rotateTrans.eulerAngles = theAngle;
            }, Vector3.forward * rotateAngle, rotateDuration).OnComplete(() =>
            {
                isTurntableRotating = false;
                ShowRewardPanel();
            });
        }

        private void ClaimTimesReward()
        {
            // Pays only once drawTimes reaches the threshold. Subtracting instead of zeroing keeps
            // extra draws toward the next claim.
            if (baseData.drawTimes < ActivityModel.TURNTABLE_REWARD_DRAWTIMES)
            {
                return;
            }
            // Gold here is scaled by TowerModel.ctx, the same factor used for gold prizes in
            // ShowRewardPanel.
            double value = ActivityModel.TURNTABLE_REWARD_GOLD * Singleton<TowerModel>.Instance.ctx;
            baseData.drawTimes -= ActivityModel.TURNTABLE_REWARD_DRAWTIMES;

            SignalManager.ViewSignalManager.ChangeCoinSignal.Dispatch(value);

            Singleton<ActivityModel>.Instance.SaveData();
            RefreshDrawTimesReward();
            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam()
            {
                UIName = UIDefine.Name.ClaimItem,
                ShowParams = new object[] { ItemType.GOLD, value, ClaimState.HasClaimed },
            });
        }

        //获取随机转盘元素
        private int GetRandomItem()
        {
            int randomItem = -1;
            // Weighted pick over 0..999. With weights 500, 300, 200, a roll of 650 passes 500,
            // stops at 800 and selects the second row. If the weights sum to no more than the
            // roll, -1 is returned and targetItem keeps its last value.
            int roll = UnityEngine.Random.Range(0, 1000);
            int accumulationNum = 0;

            foreach (TableTemplateTurntable item in ManagerMediator.DataManager.GetTable<TableTemplateTurntable>().Values)
            {
                accumulationNum += item.weight;
                if (accumulationNum > roll)
                {
                    targetItem = item;
                    randomItem = item.TemplateId;
                    break;
                }
            }
            return randomItem;
        }

        //是否有红包活动
        bool HasRedPacket()
        {
            //红包上限
            if (Singleton<RedPacketModel>.Instance.PlayerMoney * 100f >=  ActivityModel.ACT_RED_PACKET_CASH_MONEY_MAX)
            {
                return false;
            }
            // 非3大倍转盘是否随剩余抽奖次数进行
            if (baseData.totalCount % 3 != 0 || !Singleton<RedPacketModel>.Instance.IsHaveRedCash)
            {
                return false;
            }
            // A red-packet spin happens only when the player is under the cash cap, red cash is
            // available, and totalCount is a multiple of 3 (0, 3, 6, ...).
            return true;
        }

        int GetRotateAngle(int itemIndex)
        {
            // Three turns minus the slot offset: with 45-degree slots, item 3 gives 1080 - 90 =
            // 990. StartRotate negates this when the disc turns.
            return rotateRounds * 360 - Mathf.RoundToInt((itemIndex - 1) * elementAngle);
        }

        private void ShowRewardPanel()
        {
            ItemType itemType = GetTypeByID(targetItem.itemId);
            double itemCount = 0;
            // All three counters advance before the prize is handled. drawTimes feeds the claim
            // bar, dailyCount the daily limit and remaining text, and totalCount the multiple-of-3
            // red-packet check.
            baseData.drawTimes++;
            baseData.dailyCount++;
            baseData.totalCount++;

            int drawCountShow = ActivityModel.TURNTABLE_TIME_LIMIT - baseData.dailyCount;
            TipText.text = ManagerMediator.TextDict.GetString(TextDictType.ResidueDegreeDes, drawCountShow);

            Singleton<ActivitySignalManager>.Instance.ViewSignalManager.RefreshRedDotSignal.Dispatch(typeof(Turntable));
            switch (itemType)
            {
                case ItemType.GOLD:
                    itemCount = targetItem.count * Singleton<TowerModel>.Instance.ctx;
                    SignalManager.ViewSignalManager.GetCoinShowSignal.Dispatch(itemCount, this.transform.position);
                    Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam()
                    {
                        UIName = UIDefine.Name.ClaimItem,
                        ShowParams = new object[] { itemType, itemCount, ClaimState.HasClaimed },
                    });
                    break;
                case ItemType.REDPACKET:
                    Singleton<ActivityModel>.Instance.OpenRedPacketType = OpenRedPacketType.Other;
                    // Adds redpacketNum / 100 to the money from gameDetailData. It then clears the
                    // pending amount and the flag set in RequestRedpacket.
                    Singleton<RedPacketModel>.Instance.SetPlayerMoney(baseData.redpacketNum / 100f + Singleton<ActivityModel>.Instance.gameDetailData.RedpacketMoney);
                    Singleton<RedPacketModel>.Instance.OpenRedPacketUIView(OpenRedPacketPanelType.HaveOpenPanel, baseData.redpacketNum / 100f);
                    baseData.isTurntableRedpacket = false;
                    baseData.redpacketNum = 0;
                    break;
                case ItemType.FREETANK:
                    itemCount = targetItem.count;
                    Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam()
                    {
                        UIName = UIDefine.Name.ClaimItem,
                        ShowParams = new object[] { itemType, itemCount, ClaimState.HasClaimed },
                    });
                    break;
            }
            RefreshDrawTimesReward();
            // Saved last, so the counter and red-packet changes above are stored together.
            Singleton<ActivityModel>.Instance.SaveData();
        }

        public static ItemType GetTypeByID(int id)
        {
            // The table's itemId is the ItemType number (1 gold, 2 red packet, 3 free tank).
            return (ItemType)id;
        }

        #endregion
    }


    /// <summary>
    /// Plain holder of an item type, its icon and its display name, with no logic of its own.
    /// </summary>
    public class TurnTableElement
    {
        #region Variables

        public ItemType itemType;
        public Image itemIcon;
        public string itemName;

        #endregion
    }
}
