/*
 * Connects the withdrawal panel view to the shared Model and the global dispatcher. On
 * registration it initialises the view, stores it in the model's view table, and subscribes to the
 * view's button events and to controller replies. Some button handlers dispatch requests, such as
 * history or sending a withdrawal, and others act on the view directly. Controller replies then
 * drive the view's success, error and history displays.
 */
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

public class BoxTxUIMediator : EventMediator {
    [Inject]
    public BoxTxUIView view { get; set; }
    [Inject]
    public Model model { get; set; }

    public override void OnRegister()
    {
        view.Init();
        model.UI_View_Dic.Add(UIName.TriangleUI, view);
        view.dispatcher.AddListener("Event_OnClickCloseBtn", OnClickCloseBtnHandler);
        view.dispatcher.AddListener("Event_ResetInfo", ResetInfoHandler);
        view.dispatcher.AddListener("Event_OnClickHistoryBtn", OnClickHistoryBtnhandler);
        view.dispatcher.AddListener("Event_OnClickGetNowCoinBtn", OnClickGetNowCoinBtnHandler);
        view.dispatcher.AddListener("Event_OnClickLookUserRule", OnClickLookUserRule);
        view.dispatcher.AddListener("Event_OnClickSendOrderBtn", Event_OnClickSendOrderBtn);
        view.dispatcher.AddListener("Event_OnClickConnectSocial", OnClickConnectSocial);
        view.dispatcher.AddListener("Event_SetArenaStateON", SetArenaStateON);
        view.dispatcher.AddListener("Event_SetArenaStateOFF", SetArenaStateOFF);

        dispatcher.AddListener("UIController_Triangle_GetNowCoinBackSuccToTriangleUI", GetNowCoinBackSuccToTriangleUI);
        dispatcher.AddListener("UIController_Triangle_GetNowCoinBackInfoError", GetNowCoinBackInfoError);
        dispatcher.AddListener("UIController_Triangle_GetTriangleHistoryBack_ToView", GetTriangleHistoryBack);
        // System errors from the server are shown as a tip with their code. A null payload is
        // skipped, and a payload that is not a ScSystemError fails the cast.
        dispatcher.AddListener("Server_SystemError", (evt) =>{
            ScSystemError sc = (ScSystemError)evt.data;
            if (sc != null)
            {
                view.Tips("系统错误 [" + sc.code + "]");
            }
        });
    }

    void SetArenaStateON()
    {
        dispatcher.Dispatch(RedArena.ArenaEventType.SetArenaScale, 1);
    }

    void SetArenaStateOFF()
    {

    }

    void OnClickConnectSocial()
    {
    }

    //关闭Triangle UI
    void OnClickCloseBtnHandler()
    {
        view.ShowVisible(false);
    }


    void ResetInfoHandler()
    {
        // Refreshes the panel from the player's data only when that data is loaded; the success
        // reply also reuses this.
        if (model.myEat != null)
        {
            view.InitValue(model.myEat);
        }
    }

    //点击交易记录
    void OnClickHistoryBtnhandler()
    { 
        dispatcher.Dispatch("UIController_Triangle_GetTriangleHistory");
    }

    void OnClickGetNowCoinBtnHandler()
    {
        // The amount comes from the option picked in the view, so choiceNumInt must be a valid
        // index into withdrawalOpts and myEat must already be loaded. Example: a balance of 30
        // with a chosen option of 50 shows the no-coin tip.
        double getCoinNum = model.myEat.wallet.withdrawalOpts[view.choiceNumInt].amount;
        // A low balance gives a notice; enough balance opens the account form.
        if (model.myEat.wallet.balance < getCoinNum)
        {
            view.Tips("TopUI_TipsNoNowCoin");
        }
        else
        {
            view.ShowInputCon(model);
        }
    }

    //点击查看用户协议
    void OnClickLookUserRule()
    {
        Application.OpenURL("https://portal.example/privacy_policy/notice.html");
    }

    //点击发送申请
    void Event_OnClickSendOrderBtn()
    {
        CsBallWithdraw info = new CsBallWithdraw();
        // Repeats the option lookup from the balance check, so the chosen index should not change
        // between opening the form and sending. The account, name and phone text are sent as
        // typed.
        info.amount = model.myEat.wallet.withdrawalOpts[view.choiceNumInt].amount;
        info.alipayAccount = view.NumNumInput.GetComponent<InputField>().text;
        info.realName = view.nameInput.GetComponent<InputField>().text;
        info.mobilePhone = view.phoneNumInput.GetComponent<InputField>().text;
        dispatcher.Dispatch("UIController_Triangle_SendUserInfo", info);
    }

    void GetNowCoinBackSuccToTriangleUI(IEvent e)
    {
        // Shows the success panel first, then reloads the panel values from the model.
        view.ShowGetNowCoinSuccCon((e.data as PsKnapsackOrder), model);
        this.ResetInfoHandler();
    }

    void GetNowCoinBackInfoError()
    {
        view.Tips("Triangle_InfoErrorServiceBack");
    }

    void GetTriangleHistoryBack(IEvent e)
    {
        ScKnapsackOrdersHistory sc = (ScKnapsackOrdersHistory)e.data;
        view.ShowHistoryCon(sc);
    }
}
