/*
 * Drives a red-packet popup made of several sub-panels under one root: waiting to open, opened
 * with balance, a withdrawal form, a submit result, a withdrawal record and a below-limit tip.
 * Show parameter 0 picks which panel InitAfterShow opens, and parameter 1 carries an amount.
 * Closing and opening run one-shot callbacks kept on the model, each cleared after it runs. A
 * withdrawal goes from OpenCashTips to the form and then to OnSubInfoHandle, which sends the
 * request and sets Model.IsHaveSub. ReceiveSubResult clears that flag and shows the outcome.
 */
using com.bribevex.Common;
using com.bribevex.Context.Game.Activity;
using com.bribevex.Context.Game.Tower;
using com.bribevex.Context.UI;
using com.bribevex.SDK;
using com.bribevex.SDK.RedPacket;
using com.bribevex.SDK.UI;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace com.bribevex.Context.Game.RedPacket
{
    public class RedPacketMainUIView : RedPacketBaseUIView
    {
        /// <summary>
        /// Shared backdrop. InitAfterShow hides it, and only the wait, drop-wait, opened and
        /// get-cash cases of OpenPanel show it again.
        /// </summary>
        [AutoUIInject("Panel/Bg")] public GameObject PanelMask;

        [AutoUIInject("Panel/WaitOpenPanel")] public GameObject WaitOpenPanel;
        [AutoUIInject("Panel/WaitOpenPanel/Tips2")] public Text WaitOpenTips;

        [AutoUIInject("Panel/WaitOpenPanel/CloseBtn")]
        public EventTriggerListener CloseWaitOpen;

        [AutoUIInject("Panel/WaitOpenPanel/OpenBtn")]
        public EventTriggerListener OpenRed;
        
        [AutoUIInject("Panel/WaitOpenPanel/WaitOpenBtn")]
        public EventTriggerListener WaitOpenBtn;

        [AutoUIInject("Panel/OpenedPanel")] public GameObject OpenedPanel;

        [AutoUIInject("Panel/OpenedPanel/MoneyNum")]
        public Text OpenedTotalMoneyNum;

        [AutoUIInject("Panel/OpenedPanel/Text")]
        public Text OpenedCurMoneyNum;
        [AutoUIInject("Panel/OpenedPanel/MoneyNum/Tips")]
        public Text OpenedMoneyNumMax;
        [AutoUIInject("Panel/OpenedPanel/GetCash")]
        public EventTriggerListener OpenedGetCash;
        [AutoUIInject("Panel/OpenedPanel/GetCashRecord")]
        public EventTriggerListener OpenedGetCashRecord;
        [AutoUIInject("Panel/OpenedPanel/CloseBtn")]
        public EventTriggerListener OpenedCloseBtn;

        [AutoUIInject("Panel/OpenedPanel/Tips")]
        public Text OpenedTips;

        /// <summary>
        /// Each sub-panel has an outer mask object that is toggled for visibility and an inner
        /// panel that ObjShowAnim scales.
        /// </summary>
        [AutoUIInject("Panel/FillInfoPanel")] public GameObject FillInfoPanelMask;
        [AutoUIInject("Panel/FillInfoPanel/FillInfoPanel")] public GameObject FillInfoPanel;
        [AutoUIInject("Panel/FillInfoPanel/FillInfoPanel/Text")]
        public Text FillInfoMoneyNumMax;
        [AutoUIInject("Panel/FillInfoPanel/FillInfoPanel/InputAcount")]
        public InputField FillInfoInputAcount;
        [AutoUIInject("Panel/FillInfoPanel/FillInfoPanel/InputName")]
        public InputField FillInfoInputName;
        [AutoUIInject("Panel/FillInfoPanel/FillInfoPanel/InputPhone")]
        public InputField FillInfoInputPhone;
        [AutoUIInject("Panel/FillInfoPanel/FillInfoPanel/SubFillInfo")]
        public EventTriggerListener SubFillInfo;

        [AutoUIInject("Panel/FillInfoPanel/FillInfoPanel/Close")]
        public EventTriggerListener FillInfoClose;

        [AutoUIInject("Panel/SubInfoPanel")] public GameObject SubInfoPanelMask;
        [AutoUIInject("Panel/SubInfoPanel/SubInfoPanel")] public GameObject SubInfoPanel;
        [AutoUIInject("Panel/SubInfoPanel/SubInfoPanel/Id")] public Text SubInfoPanelId;
        [AutoUIInject("Panel/SubInfoPanel/SubInfoPanel/Account")] public Text SubInfoPanelAccount;
        [AutoUIInject("Panel/SubInfoPanel/SubInfoPanel/Close")]
        public EventTriggerListener SubInfoClose;
        
        [AutoUIInject("Panel/RecordInfoPanel/")]
        public GameObject RecordInfoPanelMask;
        [AutoUIInject("Panel/RecordInfoPanel/RecordInfoPanel")]
        public GameObject RecordInfoPanel;
        [AutoUIInject("Panel/RecordInfoPanel/RecordInfoPanel/ID")]
        public Text RecordInfoID;
        [AutoUIInject("Panel/RecordInfoPanel/RecordInfoPanel/Date")]
        public Text RecordInfoDate;
        [AutoUIInject("Panel/RecordInfoPanel/RecordInfoPanel/Cash")]
        public Text RecordInfoCash;
        [AutoUIInject("Panel/RecordInfoPanel/RecordInfoPanel/ShenHe")]
        public GameObject RecordInfoShenHe;

        [AutoUIInject("Panel/RecordInfoPanel/RecordInfoPanel/Close")]
        public EventTriggerListener RecordInfoClose;

        [AutoUIInject("Panel/TipPanel")]
        public GameObject TipPanelMask;
        [AutoUIInject("Panel/TipPanel/TipPanel")]
        public GameObject TipPanel;
        [AutoUIInject("Panel/TipPanel/TipPanel/Confirm")]
        public EventTriggerListener TipClose;
        
        [AutoUIInject("Panel/TipPanel/TipPanel/Text")]
        public Text TipMoneyNumMax;
        #region 私有变量

        /// <summary>
        /// Account typed into the form, kept at submission so ReceiveSubResult can show it on the
        /// result panel after the reply arrives.
        /// </summary>
        private string _alipayAccount;
        /// <summary>
        /// Guard against repeated open clicks. OpenRedEvent sets it, and resets it only once more
        /// than 15 * 1000 ServerTime units have passed since Model.LastClickRedOpenTime.
        /// </summary>
        public bool IsClickOpen = false;

        /// <summary>
        /// Panel choice and amount come from show parameters 0 and 1; with none given they default
        /// to WaitOpenPanel and 0.
        /// </summary>
        private OpenRedPacketPanelType _panelType;
        private float _money;
        #endregion

        #region UI生命周期

        protected override void InitAfterShow()
        {
            base.InitAfterShow();

            SetMaxCashLimit(Model.CanGetCashLimit);

            SetGetRedPacketTips();
            _panelType = ShowParams.GetParam<OpenRedPacketPanelType>(0,OpenRedPacketPanelType.WaitOpenPanel);
            _money = ShowParams.GetParam<float>(1, 0f);
            // Every sub-panel, the backdrop and the record button are hidden first, so that only
            // what OpenPanel turns on is visible, whatever state the view was left in.
            WaitOpenPanel.SetActive(false);
            OpenedPanel.SetActive(false);
            FillInfoPanelMask.SetActive(false);
            SubInfoPanelMask.SetActive(false);
            RecordInfoPanelMask.SetActive(false);
            TipPanelMask.SetActive(false);
            PanelMask.SetActive(false);
            OpenedGetCashRecord.gameObject.SetActive(false);
            OpenPanel();

        }
        /// <summary>
        /// 显示主界面
        /// </summary>
        private void OpenPanel()
        {
            // There is no default branch, so a panel type not listed here leaves everything
            // hidden. The four form-style panels show without the PanelMask backdrop.
            switch (_panelType)
            {
                case OpenRedPacketPanelType.WaitOpenPanel:
                    PanelMask.SetActive(true);
                    ShowWaitOpen();
                    break;
                // Same as WaitOpenPanel, except that CloseWaitOpen is hidden and WaitOpenBtn is
                // shown.
                case OpenRedPacketPanelType.DropWaitOpenPanel:
                    PanelMask.SetActive(true);
                    CloseWaitOpen.gameObject.SetActive(false);
                    WaitOpenBtn.gameObject.SetActive(true);
                    ShowWaitOpen();
                    break;
                case OpenRedPacketPanelType.HaveOpenPanel:
                    PanelMask.SetActive(true);
                    ShowHaveOpen(_money);
                    break;
                case OpenRedPacketPanelType.TipPanel:
                    // The amount is truncated to an int and used as the cash limit; for example
                    // 30.7 becomes 30, and the default 0 makes OpenCashTips fall back to
                    // Model.CanGetCashLimit.
                    OpenCashTips((int)_money);
                    break;
                case OpenRedPacketPanelType.SubInfoPanel:
                    ShowSubInfo();
                    break;
                case OpenRedPacketPanelType.RecordInfoPanel:
                    OpenCashRecord();
                    break;
                case OpenRedPacketPanelType.FillInfoPanel:
                    ShowFillInfo();
                    break;
                case OpenRedPacketPanelType.HaveOpenGetCashPanel:
                    PanelMask.SetActive(true);
                    GetCashHandler();
                    break;
            }
            
        }
        /// <summary>
        /// 设置最高红包额度
        /// </summary>
        /// <param name="num"></param>
        public void SetMaxCashLimit(int num)
        {
            // Both texts get the same limit through different dictionary entries, one for the
            // opened panel and one for the withdrawal form.
            OpenedMoneyNumMax.text = ManagerMediator.TextDict.GetString(TextDictType.RedPacketCashTip1,num);
            FillInfoMoneyNumMax.text = ManagerMediator.TextDict.GetString(TextDictType.RedPacketCashTip2, num);
        }
        /// <summary>
        /// 设置领取红包提示
        /// </summary>
        public void SetGetRedPacketTips()
        {
            //领取方式
            WaitOpenTips.text = OpenedTips.text = ManagerMediator.TextDict.GetString(TextDictType.RedPacketGetPath);
        }
        #endregion
        #region 等待领取界面
        /// <summary>
        /// 显示等待界面
        /// </summary>
        public void ShowWaitOpen()
        {
            // ObjShowAnim activates the wait panel before scaling it in, and the opened panel is
            // hidden at the same time.
            ObjShowAnim(WaitOpenPanel.transform,true);
            GameObjectHelper.SetActiveSilent(OpenedPanel, false);
            
        }
        #endregion
        #region 可以领取界面
        public void ShowHaveOpen(float moneyNum)
        {
            // The wait panel shrinks over 0.2 s and is deactivated only when that tween completes,
            // while the opened panel grows in at 1.4 times scale in parallel.
            ObjShowAnim(WaitOpenPanel.transform, false).OnComplete(() =>
            {
                WaitOpenPanel.SetActive(false);
            }); 
            
            // The record button is visible only when the model's IsHaveDrawRecord is true.
            OpenedGetCashRecord.gameObject.SetActive(Model.IsHaveDrawRecord);
            //动画
            ObjShowAnim(OpenedPanel.transform,true,1.4f);
            //显示领取金额
            OpenedCurMoneyNum.text = ManagerMediator.TextDict.GetString(TextDictType.Yuan, moneyNum);
            //显示总共红包数
            OpenedTotalMoneyNum.text = ManagerMediator.TextDict.GetString(TextDictType.RedPacketBalance, Model.PlayerMoney);
            // Here the balance sits at y -115, with the current-amount text shown as well;
            // GetCashHandler hides that text and moves the balance down to -200.
            OpenedTotalMoneyNum.rectTransform.anchoredPosition=new Vector3(0,-115,0);
            OpenedCurMoneyNum.gameObject.SetActive(true);
            
        }
        public void GetCashHandler()
        {
            // Same opened panel as ShowHaveOpen but with no amount just received: the
            // current-amount text is hidden and only the balance is shown. The OnComplete callback
            // does nothing.
            ObjShowAnim(OpenedPanel.transform,true,1.4f).OnComplete(()=> {  });
            OpenedCurMoneyNum.gameObject.SetActive(false);
            OpenedGetCashRecord.gameObject.SetActive(Model.IsHaveDrawRecord);
            OpenedTotalMoneyNum.text = ManagerMediator.TextDict.GetString(TextDictType.RedPacketBalance, Model.PlayerMoney);
            OpenedTotalMoneyNum.rectTransform.anchoredPosition=new Vector3(0,-200,0);
        }
        /// <summary>
        /// Scale tween used by every panel; it returns the DOTween tween so callers can chain
        /// OnComplete. Showing activates the object, starts it at half the target scale and eases
        /// out past the target; with scaler 1.4 it goes from 0.7 to 1.4 in 0.5 s. Hiding snaps to
        /// the target scale and shrinks to a tenth of it (1.4 to 0.14) in 0.2 s. The object stays
        /// active afterwards, so callers deactivate it in OnComplete.
        /// </summary>
        private Tween ObjShowAnim(Transform obj,bool state,float scaler=1)
        {
            if (state)
            {
                obj.gameObject.SetActive(true);
                obj.localScale = Vector3.one * 0.5f*scaler;
                return obj.DOScale(Vector3.one * scaler, 0.5f)
                    .SetEase(Ease.OutBack);
            }
            obj.localScale = Vector3.one * 1f*scaler;
            return obj.DOScale(Vector3.one * 0.1f*scaler, 0.2f)
                .SetEase(Ease.InBack);
        }

        /// <summary>
        /// 打开提现提示界面
        /// </summary>
        public void OpenCashTips(int cashLimit = 0)
        {
            // A limit of 0 means none was given, so the model's limit is used. For example, with
            // CanGetCashLimit 10 a balance of 12 goes straight to the form, while a balance of 8
            // shows the tip quoting 10.
            cashLimit = cashLimit == 0 ? Model.CanGetCashLimit : cashLimit;
            if (Model.PlayerMoney >= cashLimit)
            {
                ShowFillInfo();
                return;
            }

            TipMoneyNumMax.text =
                ManagerMediator.TextDict.GetString(TextDictType.RedPacketCashTip3, cashLimit);
            GameObjectHelper.SetActiveSilent(TipPanelMask, true);
            ObjShowAnim(TipPanel.transform,true);
        }
        /// <summary>
        /// 显示申领界面
        /// </summary>
        private void ShowFillInfo()
        {
            GameObjectHelper.SetActiveSilent(FillInfoPanelMask, true);
            ObjShowAnim(FillInfoPanel.transform,true);
        }
        /// <summary>
        /// 显示提交结果界面
        /// </summary>
        private void ShowSubInfo()
        {
            GameObjectHelper.SetActiveSilent(SubInfoPanelMask, true);
            ObjShowAnim(SubInfoPanel.transform,true);
        }
        /// <summary>
        /// 显示提交后数据
        /// </summary>
        public void ReceiveSubResult(GCRedPackDraw msg)
        {
            // Clears the in-flight flag set by OnSubInfoHandle whatever the result, so the form
            // can be submitted again.
            Model.IsHaveSub = false;
            if (msg.success)
            {
                GameObjectHelper.SetActiveSilent(FillInfoPanelMask, false);
                ShowSubInfo();
                //填写信息界面
                SubInfoPanelAccount.text =
                    ManagerMediator.TextDict.GetString(TextDictType.RedPacketCashTip4, _alipayAccount);
                SubInfoPanelId.text = msg.orderId;
                if (Singleton<UIModel>.Instance.IsUIActive(UIDefine.Name.MoneyMain))
                {
                    // redPackTotal is in hundredths, so 1234 refreshes the cash screen with 12.34.
                    // The signal is sent only while that screen is open.
                    Singleton<ActivitySignalManager>.Instance.ViewSignalManager.RedPacketRefreshSignal.Dispatch(msg.redPackTotal/100f);
                }
                
                RedPacketHandleMessage.SendRedPackDrawRecordMsg(false);
                OpenedTotalMoneyNum.text = ManagerMediator.TextDict.GetString(TextDictType.RedPacketBalance, Model.PlayerMoney);
            }
            else
            {
                Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("提交失败！");
                //  提交失败
            }
            // Runs for both outcomes, after the panels and texts have been updated.
            Model.RefreshState(true, true);
        }

        #endregion
        #region 提现条目详细
        //关闭提现信息界面
        public void CloseInfo()
        {
            // Each of the three masks is checked on its own. An active one shrinks its panel and,
            // when the tween finishes, hides the mask and closes the whole UI by name.
            if (FillInfoPanelMask.activeSelf)
            {
                ObjShowAnim(FillInfoPanel.transform,false).OnComplete(()=>
                {
                    GameObjectHelper.SetActiveSilent(FillInfoPanelMask, false);
                    Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIName);   
                });              
            }
            
            if (SubInfoPanelMask.activeSelf)
            {
                ObjShowAnim(SubInfoPanel.transform,false).OnComplete(()=>
                {
                    GameObjectHelper.SetActiveSilent(SubInfoPanelMask, false);
                    Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIName);
                });
                
            }
            
            if (RecordInfoPanelMask.activeSelf)
            {
                ObjShowAnim(RecordInfoPanel.transform,false).OnComplete(()=>
                {
                    GameObjectHelper.SetActiveSilent(RecordInfoPanelMask, false);
                    Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIName);  
                });
            }
        }
        //关闭红包提示
        public void CloseCashTips()
        {
            // The tip panel is hidden only after its 0.2 s shrink finishes, and that same callback
            // closes the whole UI.
            ObjShowAnim(TipPanel.transform,false).OnComplete(()=>
            {
                GameObjectHelper.SetActiveSilent(TipPanelMask, false);
                Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIName);
            });
            
        }

        #endregion

        #region 申领界面

        //提交申领数据
        public void OnSubInfoHandle()
        {
            // Blocks a second submission while one is in flight; ReceiveSubResult clears the flag
            // when the reply arrives.
            if (Model.IsHaveSub)
            {
                return;
            }
            
            // Fields are checked in the order account, name, phone, and only the first failure is
            // reported before returning.
            if (string.IsNullOrEmpty(FillInfoInputAcount.text))
            {
                Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch(ManagerMediator.TextDict.GetString(TextDictType.RedPacketCashTip6));
                return;
            }

            if (string.IsNullOrEmpty(FillInfoInputName.text))
            {
                
                Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch(ManagerMediator.TextDict.GetString(TextDictType.RedPacketCashTip7));
                return;
            }

            if (string.IsNullOrEmpty(FillInfoInputPhone.text))
            {
                
                Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch(ManagerMediator.TextDict.GetString(TextDictType.RedPacketCashTip8));
                return;
            }

            // Only the length is checked: any exactly 11 characters pass, so a 10-character entry
            // such as 0123456789 is rejected with its own prompt.
            if (FillInfoInputPhone.text.Length != 11)
            {
                
                Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch(ManagerMediator.TextDict.GetString(TextDictType.RedPacketCashTip9));
                return;
            }
            // The account is saved and the flag set only after all checks pass, so a rejected form
            // leaves the view free to submit again.
            _alipayAccount = FillInfoInputAcount.text;
            Model.IsHaveSub = true;
            // The whole balance is requested, converted to an integer in hundredths, so 12.34 is
            // sent as 1234. The value is rounded to the nearest unit, so a float just under the
            // true value still sends the full amount.
            RedPacketHandleMessage.SendRedPackDrawMsg(Mathf.RoundToInt(Model.PlayerMoney*100), _alipayAccount, FillInfoInputName.text, FillInfoInputPhone.text);
            
        }

        #endregion

        #region [提现记录]

        /// <summary>
        /// 打开提现纪录
        /// </summary>
        public void OpenCashRecord()
        {
            // With no last record the call does nothing and no panel is shown.
            if (Model.LastCashRecord == null)
                return;
            GameObjectHelper.SetActiveSilent(RecordInfoPanelMask, true);
            ObjShowAnim(RecordInfoPanel.transform,true);
            RecordInfoID.text = ManagerMediator.TextDict.GetString(TextDictType.RedPacketRecordId, Model.LastCashRecord.cashID);
            RecordInfoDate.text = ManagerMediator.TextDict.GetString(TextDictType.RedPacketRecordDate, Model.LastCashRecord.cashDate);
            RecordInfoCash.text = ManagerMediator.TextDict.GetString(TextDictType.RedPacketRecordMoney, Model.CanGetCashLimit);
            // The marker object is active only while the record's isShenHe flag is false.
            RecordInfoShenHe.SetActive(!Model.LastCashRecord.isShenHe);
        }

        #endregion
        #region 打开界面

        /// <summary>
        /// 点击领取红包
        /// </summary>
        public void OpenRedEvent()
        {
            //防止用户连续点击
            if (ManagerMediator.SystemTimeManager.ServerTime - Model.LastClickRedOpenTime > 15 * 1000)
                IsClickOpen = false;
            // For example, with IsClickOpen true and a gap of 5000 the click is ignored, while a
            // gap above 15000 clears the flag first so the click proceeds. LastClickRedOpenTime is
            // read but not updated here.
            if (IsClickOpen)
                return;
            IsClickOpen = true;
           
            //  如果拆开过，那么直接领取
            if (Model.RedPacketListener != null)
            {
                // The listener is notified first and then OpenAction runs; both can run on the
                // same click.
                Model.RedPacketListener.onOpen();
            }
            if (Model.OpenAction != null)
            {
                // OpenAction is one-shot: it is cleared right after running, so a later click does
                // not repeat it.
                Model.OpenAction();
                Model.OpenAction = null;
            }
        }

        #endregion
        #region 关闭界面

        /// <summary>
        /// 关闭红包
        /// </summary>
        public void CloseRedEnvelope()
        {
           // Both panel checks below run in turn, and RefreshState(true) runs at the end in every
           // case.
           ManagerMediator.AudioManager.PlayAudio(AudioId.Close);
            //打开领取界面
            if (OpenedPanel.activeSelf)
            {
                // Only one close callback runs here: CloseHaveOpenAction wins when set, otherwise
                // CloseRedEnvelopeAction runs. Whichever runs is cleared.
                if (Model.CloseHaveOpenAction != null)
                {
                    Model.CloseHaveOpenAction();
                    Model.CloseHaveOpenAction = null;
                }
                else if (Model.CloseRedEnvelopeAction != null)
                {
                    Model.CloseRedEnvelopeAction();
                    Model.CloseRedEnvelopeAction = null;
                }
                //关闭窗口
                Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIName);


                //清空UI上的红包栈
                Singleton<TowerModel>.Instance.CleanNative();

                Model.CheckRedPacket();
            }
            //打开等待领取界面
            if (WaitOpenPanel.activeSelf)
            {
                //领取红包界面红包关闭
                ChannelSDK.AllSDKManager.CloseRedReport();
                // Unlike the opened case, the close callback and the close dispatch wait for the
                // 0.2 s shrink, while SetCloseRedPacketNums runs immediately.
                ObjShowAnim(WaitOpenPanel.transform, false).OnComplete(() =>
                {
                    if (Model.CloseRedEnvelopeAction != null)
                    {
                        Model.CloseRedEnvelopeAction();
                        Model.CloseRedEnvelopeAction = null;
                    }
                    //关闭窗口
                    Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIName);
                });
                Model.SetCloseRedPacketNums();
            }

            Model.RefreshState(true);
        }
        public void WaitOpenEvent()
        {
            // The close starts before WaitOpenAction runs. With the wait panel showing,
            // WaitOpenAction runs right away, while CloseRedEnvelopeAction and the UI close follow
            // when the 0.2 s tween ends. WaitOpenAction is cleared after one use.
            CloseRedEnvelope();
            Model.WaitOpenAction?.Invoke();
            Model.WaitOpenAction = null;
        }
        public void OpenCashView()
        {
            CloseRedEnvelope();
            // The money screen is opened after this popup's close has been dispatched or
            // scheduled.
            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam()
            {
                UIName = UIDefine.Name.MoneyMain,
            });
        }
        #endregion
    }
}
