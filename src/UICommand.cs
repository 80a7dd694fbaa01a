/*
 * Routes UI events between the StrangeIoC event dispatcher, the shared Model and the server
 * message sender, and defines the payload, screen ids and event keys they use. UICommand.Execute
 * registers one handler per event key. "Send" handlers forward a request to MessageSender, and the
 * matching "Back" handlers receive the server reply as event data, cast it to its response type,
 * update Model or GameSignalManager and dispatch follow-up events. Every
 * CsSystem_VersionController request sent by the check methods comes back through the single
 * VersionController handler, which picks the setting to update by optionId.
 */
using strange.extensions.command.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using com.bribevex.Common;
using com.bribevex.Context.Game.Tower;
using UnityEngine;



/// <summary>
/// Each pair of Send and Back handlers forms one round trip: the request goes out through
/// MessageSender, and the reply returns later as a separate dispatcher event whose data must be the
/// matching Sc response type, or the cast throws.
/// </summary>
public class UICommand : EventCommand
{
    /// <summary>
    /// Shared state that the handlers read and write, including the view dictionary, red gift
    /// tokens and state, and the wallet in myEat.
    /// </summary>
    [Inject]
    public Model model { get; set; }

    [Inject]
    public Ball2kMessageSender MessageSender { get; set; }
    public override void Execute()
    {
        
        // Retain keeps the command alive after Execute returns, so the listeners below, which
        // point at this instance's methods and injected properties, keep a valid target.
        Retain();
        Debug.Log("UI控制器");
        dispatcher.AddListener(ApplicationCmd.UIController_ToOtherScreen, UIController_ToOtherScreen);
        dispatcher.AddListener(ApplicationCmd.UIController_MenuTipsUIShow, UIController_MenuTipsUIShow);
        // The tower hand-tip show and hide signals are turned into the same
        // UIController_MenuTipsUIShow event, carrying true or false.
        Singleton<TowerSignalManager>.Instance.ViewSignalManager.ShowHandTipSignal.AddListener(ShowHandTip);
        Singleton<TowerSignalManager>.Instance.ViewSignalManager.HideHandTipSignal.AddListener(HideHandTip);

        // Red gift receive, box opening, wallet fetch and withdraw are each a request key paired
        // with a response key.
        dispatcher.AddListener(ApplicationCmd.UIController_GetRedGiftReceiveInfo, GetRedGiftReceiveInfo);
        dispatcher.AddListener(ApplicationCmd.UIController_BackRedGiftReceiveInfo, BackRedGiftReceiveInfo);
        dispatcher.AddListener(ApplicationCmd.UIController_Send_Ball_openBall, OpenRedGiftSend);
        dispatcher.AddListener(ApplicationCmd.UIController_Back_Ball_openBall, OpenRedGiftBack);
        dispatcher.AddListener(ApplicationCmd.UIController_Send_BallGetMyEat, Send_BallGetMyEat);
        dispatcher.AddListener(ApplicationCmd.UIController_Back_BallGetMyEat, Back_BallGetMyEat);
        dispatcher.AddListener(ApplicationCmd.UIController_Triangle_SendUserInfo, Triangle_SendUserInfo);
        dispatcher.AddListener(ApplicationCmd.UIController_Triangle_GetNowCoinBack, Triangle_BackUserInfo);

        dispatcher.AddListener(ApplicationCmd.UIController_Triangle_GetTriangleHistory, GetTriangleHistory);
        dispatcher.AddListener(ApplicationCmd.UIController_Triangle_GetTriangleHistory_Back, GetTriangleHistory_Back);
        // One response handler serves every version-control query sent by Ios_RedGiftCheck,
        // InstertShowCheck, InstertCheck_Times, WaitToTakeRedGiftCheck and CheckFirstAd.
        dispatcher.AddListener(ApplicationCmd.UIController_VersionController, VersionController);
        dispatcher.AddListener(ApplicationCmd.UIController_Ios_RedGiftCheck, Ios_RedGiftCheck);
        dispatcher.AddListener(ApplicationCmd.UIController_InstertShowCheck, InstertShowCheck);
        dispatcher.AddListener(ApplicationCmd.UIController_InstertCheck_Times, InstertCheck_Times);
        dispatcher.AddListener(ApplicationCmd.UIController_WaitToTakeRedGiftIconCheck, WaitToTakeRedGiftCheck);
    }

    /// <summary>
    /// The bool goes through two hops: this event, then UIController_MenuTipsUIShow, which forwards
    /// it to Menu_ShowTipsUI.
    /// </summary>
    private void ShowHandTip()
    {
        dispatcher.Dispatch(ApplicationCmd.UIController_MenuTipsUIShow, true);
    }

    private void HideHandTip()
    {
        dispatcher.Dispatch(ApplicationCmd.UIController_MenuTipsUIShow, false);
    }

    //跳转页面
    void UIController_ToOtherScreen(IEvent evt)
    {
        // Looks up the view registered under UIname in model.UI_View_Dic and sets its visibility.
        // The first time any screen other than RedGiftAdUI is shown, it also raises the menu tips
        // once. For example, showing TriangleUI (7) with IsShow true while isShowMenuTipsUI is
        // false sets the flag and dispatches true. Showing RedGiftAdUI (6), or any hide, never
        // does.
        View viewPage;
        // evt.data must be a UICommandData; the as cast yields null for any other type.
        model.UI_View_Dic.TryGetValue((evt.data as UICommandData).UIname, out viewPage);
        viewPage.ShowVisible((evt.data as UICommandData).IsShow);
        if (((evt.data as UICommandData).UIname != UIName.RedGiftAdUI) && (evt.data as UICommandData).IsShow)
        {
            // The flag makes the tips dispatch one-shot; in this class it is only ever set to
            // true.
            if (model.isShowMenuTipsUI == false)
            {
                model.isShowMenuTipsUI = true;
                dispatcher.Dispatch(ApplicationCmd.UIController_MenuTipsUIShow, true);
            }
        }
    }
    void UIController_MenuTipsUIShow(IEvent evt)
    {
        dispatcher.Dispatch(ApplicationCmd.Menu_ShowTipsUI, evt.data);
    }
    private void GetRedGiftReceiveInfo(IEvent evt)
    {
        // evt.data must be a boxed int, because the unboxing cast throws otherwise. It is sent
        // together with model.redGift_RemoveBall_OnBatterNum, and the reply arrives as
        // UIController_BackRedGiftReceiveInfo.
        MessageSender.GetRedGiftReceiveInfo((int)evt.data, model.redGift_RemoveBall_OnBatterNum);
    }

    private void BackRedGiftReceiveInfo(IEvent evt)
    {
        // The reply is handled by redPacketType, and stateCode 0 selects the success branch of
        // each type.
        ScBallGetBalltate Receive = (ScBallGetBalltate)evt.data;
        if (Receive.redPacketType == RedGiftState.RemoveBall)
        {
            // On success the token is stored and redGiftState is set to RemoveBall, so
            // OpenRedGiftSend later uses this token. The handler then clears the batter count,
            // hands the token to the wait icon and opens RedGiftAdUI through
            // UIController_ToOtherScreen, which does not trigger the tips for that screen.
            if (Receive.stateCode == 0)
            {
                model.redGiftToke_RemoveBall = Receive.redPacketToken;
                model.redGiftState = RedGiftState.RemoveBall;
                model.redGiftUI_OpenState = RedGiftState.OpenState;
                model.isNormalRed = 0;
                dispatcher.Dispatch(ApplicationCmd.MainGame_ClearBatterNum);
                dispatcher.Dispatch(ApplicationCmd.Menu_WaitTakeRedGiftIconToken, model.redGiftToke_RemoveBall);
                dispatcher.Dispatch(ApplicationCmd.UIController_ToOtherScreen, new UICommandData(UIName.RedGiftAdUI, true));
            }
            else
            {
                // On a nonzero stateCode only the stored token changes; no screen is opened and
                // nothing is dispatched.
                model.redGiftToke_RemoveBall = "";
            }
        }
        if (Receive.redPacketType == RedGiftState.StayTime)
        {
            // Unlike the RemoveBall branch, this branch does not change redGiftState.
            // OpenRedGiftSend therefore sends the StayTime token only if redGiftState is already
            // StayTime.
            if (Receive.stateCode == 0)
            {
                model.redGiftToke_StayTime = Receive.redPacketToken;
                dispatcher.Dispatch(ApplicationCmd.Menu_RedGiftReceiveInfoBack);
                //redgift开放不需要再观看广告步骤
                dispatcher.Dispatch(ApplicationCmd.Menu_WaitTakeRedGiftIconToken, model.redGiftToke_StayTime);
            }
            else
            {
                model.redGiftToke_StayTime = "";
                // Menu_RedGiftReceiveInfoBack is dispatched on both outcomes, so the menu hears
                // back even when the request fails.
                dispatcher.Dispatch(ApplicationCmd.Menu_RedGiftReceiveInfoBack);
            }
        }
    }

    /// <summary>
    /// Chooses the token by model.redGiftState and sends a flag of 1 only when e.data is a boxed
    /// int equal to 1; null or any other int sends 0. For example, with StayTime and data 1 it
    /// sends (redGiftToke_StayTime, 1). If redGiftState is neither value, no request is sent.
    /// </summary>
    private void OpenRedGiftSend(IEvent e)
    {
        if (model.redGiftState == RedGiftState.RemoveBall)
        {
            // The null test has to come first, because unboxing a null reference to int throws.
            if (e.data != null && ((int)e.data) == 1)
            {
                MessageSender.SengBall_openBall(model.redGiftToke_RemoveBall, 1);
            }
            else
            {
                MessageSender.SengBall_openBall(model.redGiftToke_RemoveBall, 0);
            }
        }
        else if (model.redGiftState == RedGiftState.StayTime)
        {
            if (e.data != null && ((int)e.data) == 1)
            {
                MessageSender.SengBall_openBall(model.redGiftToke_StayTime, 1);
            }
            else
            {
                MessageSender.SengBall_openBall(model.redGiftToke_StayTime, 0);
            }
        }
    }
    private void OpenRedGiftBack(IEvent e)
    {
        // The reply is stored as model.TriangleInfo whatever giveUpFlag is. Only when giveUpFlag
        // is not 1 does the handler mark the gift as taken, count it, notify the box and update
        // the balance.
        ScBall_openBall back = (ScBall_openBall)e.data;
        model.TriangleInfo = back;
        if (back.giveUpFlag != 1)
        {
            model.redGiftUI_OpenState = RedGiftState.GetState;
            /// 用户领取次数添加
            Player.getTimes += 1;
            dispatcher.Dispatch(ApplicationCmd.Box_SuccBackSingle, back);
            // Only the balance is copied into the existing wallet, so model.myEat and its wallet
            // must already be set by an earlier Back_BallGetMyEat.
            model.myEat.wallet.balance = back.wallet.balance;
            dispatcher.Dispatch(ApplicationCmd.Menu_ResetNowCoinText);
        }
    }

    /// <summary>
    /// It takes no event argument and is registered as a parameterless callback.
    /// </summary>
    private void Send_BallGetMyEat()
    {
        MessageSender.CsBallGetMyEat();
    }
    private void Back_BallGetMyEat(IEvent e)
    {
        // The whole myEat object is replaced by the reply.
        ScBallGetMyEat back = (ScBallGetMyEat)e.data;
        model.myEat = back;
        // Only the first reply, while isCanFirstGetMyEatInfo is true, just refreshes the coin text
        // and clears the flag. Every later reply opens TriangleUI through Menu_MoveToOtherScreen.
        if (model.isCanFirstGetMyEatInfo)
        {
            model.isCanFirstGetMyEatInfo = false;
            dispatcher.Dispatch(ApplicationCmd.Menu_ResetNowCoinText);
        }
        else
        {
            dispatcher.Dispatch(ApplicationCmd.Menu_MoveToOtherScreen, new UICommandData(UIName.TriangleUI, true));
        }
    }

    private void Triangle_SendUserInfo(IEvent e)
    {
        // The as cast passes null to the sender if the data is not a CsBallWithdraw.
        MessageSender.Cs_Ball_Withdraw(e.data as CsBallWithdraw);
    }

    private void Triangle_BackUserInfo(IEvent e)
    {
        ScBallWithdraw back = (ScBallWithdraw)e.data;
        // Unlike OpenRedGiftBack, this replaces the wallet object itself rather than just copying
        // the balance.
        model.myEat.wallet = back.wallet;
        dispatcher.Dispatch(ApplicationCmd.Menu_ResetNowCoinText);
        // The withdrawal order from the reply goes to the triangle UI after the coin text refresh.
        dispatcher.Dispatch(ApplicationCmd.UIController_Triangle_GetNowCoinBackSuccToTriangleUI, back.withdrawalOrder);
    }

    private void GetTriangleHistory()
    {
        MessageSender.CsGetTriangleHistory();
    }

    private void GetTriangleHistory_Back(IEvent e)
    {
        // The history reply is not stored in the model and is only forwarded to the view.
        ScKnapsackOrdersHistory back = (ScKnapsackOrdersHistory)e.data;
        dispatcher.Dispatch(ApplicationCmd.UIController_Triangle_GetTriangleHistoryBack_ToView, back);
    }
    private void VersionController(IEvent e)
    {
        // Each reply carries one optionId and value pair, checked against every known ID in turn.
        // Switches read from "1" are only ever turned on here, never off. Numeric settings are
        // read with int.Parse, so their value must be a decimal integer string or the call throws.
        // For example, optionId equal to Level_Insert_Controller_Times_ID with value "3" sets
        // Level_Insert_Controller_Times to 3.
        ScSystem_VersionController ParamBack = (ScSystem_VersionController)e.data;
        UnityEngine.Debug.LogFormat("[NetMessage] 版本控制返回 {0}", ParamBack);
        // The switches checked before the null test need a value; the report and fly-red switches
        // below check their own, and the wait-icon switch is read even when value is null.
        if(ParamBack.value!=null)
        {
            // Once isIosShowBox is true, Ios_RedGiftCheck stops sending its request, and this
            // reply also opens the iOS red gift through Menu_Open_IosRedGift.
            if (ParamBack.optionId == GameSignalManager.getInstance().IosShowBox_Id && ParamBack.value == "1")
            {
                GameSignalManager.getInstance().isIosShowBox = true;
                dispatcher.Dispatch(ApplicationCmd.Menu_Open_IosRedGift);
            }

            // Each of these four ad flags, once true, makes InstertShowCheck skip its own request.
            if (ParamBack.optionId == GameSignalManager.getInstance().InsertAd_id_level_ios && ParamBack.value == "1")
            {
                GameSignalManager.getInstance().isCanShow_Level_InsertAd_ios = true;
            }
            if (ParamBack.optionId == GameSignalManager.getInstance().InsertAd_id_box_ios && ParamBack.value == "1")
            {
                GameSignalManager.getInstance().isCanShow_box_InsertAd_ios = true;
            }

            if (ParamBack.optionId == GameSignalManager.getInstance().InsertAd_id_level_android && ParamBack.value == "1")
            {
                GameSignalManager.getInstance().isCanShow_Level_InsertAd_android = true;
            }
            if (ParamBack.optionId == GameSignalManager.getInstance().InsertAd_id_box_android && ParamBack.value == "1")
            {
                GameSignalManager.getInstance().isCanShow_box_InsertAd_android = true;
            }

            if (ParamBack.optionId == GameSignalManager.getInstance().Level_Insert_Controller_Times_ID)
            {
                // Once the parsed value differs from 99999, InstertCheck_Times stops requesting
                // this ID again.
                GameSignalManager.getInstance().Level_Insert_Controller_Times = int.Parse(ParamBack.value);
            }
            if (ParamBack.optionId == GameSignalManager.getInstance().Box_GiveUp_Controller_Times_ID)
            {
                GameSignalManager.getInstance().Box_GiveUp_Controller_Times = int.Parse(ParamBack.value);
            }
            /// 宝箱广告开关
            if (ParamBack.optionId == GameSignalManager.getInstance().BoxFirstAd_ID_AND)
            {
                // This value is requested on every InstertShowCheck call through CheckFirstAd, so
                // it is overwritten on every reply.
                GameSignalManager.getInstance().IsBoxFirstAd = int.Parse(ParamBack.value);
            }
        }
        /// 举报功能开关
        if (ParamBack.optionId== GameSignalManager.getInstance().RedGiftReportNumber_ID && ParamBack.value != null)
        {
            // This setting and IsOpenFlyRed are requested once, under the isChackRedReport flag in
            // InstertCheck_Times.
            GameSignalManager.getInstance().RedGiftReportNumber = int.Parse(ParamBack.value);
        }
        /// 飞红包开关
        if (ParamBack.optionId== GameSignalManager.getInstance().IsOpenFlyRed_ID && ParamBack.value != null)
        {
            GameSignalManager.getInstance().IsOpenFlyRed = int.Parse(ParamBack.value);
        }
        // A null value turns the icon off. "0" turns it off and leaves ShowWaitTimeLimit
        // unchanged. Any other value turns it on and is parsed as the limit; for example, "30"
        // gives isShowWaitToTake true and ShowWaitTimeLimit 30.
        if (ParamBack.optionId == GameSignalManager.getInstance().WaitToTakeRedGiftIconState_all)
        {
            if(ParamBack.value == null)
            {
                GameSignalManager.getInstance().isShowWaitToTake = false;
            }
            else
            {
                GameSignalManager.getInstance().isShowWaitToTake = ParamBack.value == "0" ? false : true;
                if (ParamBack.value != "0")
                {
                    // Once isShowWaitToTake is true, WaitToTakeRedGiftCheck stops sending its
                    // request.
                    GameSignalManager.getInstance().ShowWaitTimeLimit = int.Parse(ParamBack.value);
                }
            }
        }
    }
    private void Ios_RedGiftCheck()
    {
        // The request runs only on an iPhone player, and only while the switch is still off, so it
        // repeats on each call until a "1" reply arrives.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (!GameSignalManager.getInstance().isIosShowBox)
            {
                MessageSender.CsSystem_VersionController(Application.version, GameSignalManager.instance.IosShowBox_Id);
            }
        }
    }
    /// <summary>
    /// Requests each insert-ad switch for the running platform that is not yet on. On any platform
    /// other than iPhone or Android, no switch is requested here.
    /// </summary>
    private void InstertShowCheck()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (!GameSignalManager.getInstance().isCanShow_Level_InsertAd_ios)
            {
                MessageSender.CsSystem_VersionController(Application.version, GameSignalManager.getInstance().InsertAd_id_level_ios);
            }
            if (!GameSignalManager.getInstance().isCanShow_box_InsertAd_ios)
            {
                MessageSender.CsSystem_VersionController(Application.version, GameSignalManager.getInstance().InsertAd_id_box_ios);
            }
        }
        if (Application.platform == RuntimePlatform.Android)
        {
            if (!GameSignalManager.getInstance().isCanShow_Level_InsertAd_android)
            {
                MessageSender.CsSystem_VersionController(Application.version, GameSignalManager.getInstance().InsertAd_id_level_android);
            }
            if (!GameSignalManager.getInstance().isCanShow_box_InsertAd_android)
            {
                MessageSender.CsSystem_VersionController(Application.version, GameSignalManager.getInstance().InsertAd_id_box_android);
            }
        }
        // CheckFirstAd runs on every call, whatever the platform or the state of the flags.
        CheckFirstAd();
    }
    private void WaitToTakeRedGiftCheck()
    {
        if (!GameSignalManager.getInstance().isShowWaitToTake)
        {
            // This query and the ones below send "default" as the version, while the iOS and
            // insert-ad checks send Application.version.
            MessageSender.CsSystem_VersionController("default", GameSignalManager.instance.WaitToTakeRedGiftIconState_all);
        }
    }
    private void InstertCheck_Times()
    {
        // Each count is requested again on every call while it still equals 99999.
        if (GameSignalManager.getInstance().Level_Insert_Controller_Times==99999)
        {
            MessageSender.CsSystem_VersionController("default", GameSignalManager.getInstance().Level_Insert_Controller_Times_ID);
        }
        if (GameSignalManager.getInstance().Box_GiveUp_Controller_Times == 99999)
        {
            MessageSender.CsSystem_VersionController("default", GameSignalManager.getInstance().Box_GiveUp_Controller_Times_ID);
        }
        /// 领取红包开关
        if (!GameSignalManager.getInstance().isChackRedReport)
        {
            MessageSender.CsSystem_VersionController("default", GameSignalManager.getInstance().RedGiftReportNumber_ID);
            MessageSender.CsSystem_VersionController("default", GameSignalManager.getInstance().IsOpenFlyRed_ID);
            // The flag is set as soon as both requests are sent, not when the replies arrive, so
            // later calls skip both requests either way.
            GameSignalManager.getInstance().isChackRedReport = true;
        }
    }
    /// 宝箱广告开关
    private void CheckFirstAd()
    {
        // The request is sent with no condition; its reply sets IsBoxFirstAd in VersionController.
        MessageSender.CsSystem_VersionController("default", GameSignalManager.getInstance().BoxFirstAd_ID_AND);
    }
}



/// <summary>
/// Payload for the screen-switch events. UIname holds a UIName id used as the key into
/// model.UI_View_Dic, and IsShow sets that view's visibility.
/// </summary>
public class UICommandData
{
    /// <summary>
    /// UIState is set only by the three-argument constructor and stays 0 with the two-argument one.
    /// </summary>
    public int UIname, UIState;

    public bool IsShow;

    public UICommandData(int uiName, bool isShow)
    {
        UIname = uiName;
        IsShow = isShow;
    }
    public UICommandData(int uiName, bool isShow,int uiState)
    {
        UIname = uiName;
        IsShow = isShow;
        UIState = uiState;
    }
}

/// <summary>
/// Integer screen ids, 1 to 12, each distinct, used as UIname values and as view dictionary keys.
/// </summary>
public class UIName
{
    //大厅UI
    public static int MenuUI = 1;
    //结算UI
    public static int OverUI = 2;
    //全局UI
    public static int GlobalUI = 3;
    //shopUI
    public static int ShopUI = 4;
    //转盘玩法UI
    public static int TurnUI = 5;
    //获取红包UI
    public static int RedGiftAdUI = 6;
    //红包三角UI
    public static int TriangleUI = 7;
    public static int LevleUPUI = 8;
    //点击菜单情况下详细信息显示UI
    public static int FullLevelNowCoinUI = 9;
    public static int TipsUI = 10;
    /// <summary>
    /// KeyBoxUI and NewShopUI are two screens, so each has its own key.
    /// </summary>
    public static int KeyBoxUI = 11;
    public static int NewShopUI = 12;
}

/// <summary>
/// String keys for dispatcher events; listeners match on the string value, not the constant's name.
/// A few values differ from their names, such as Menu_OnUseBomb ("Menu_ClickBombBtn"),
/// Menu_OnUseRandomBall, Setting_GetItemValuesReq and TipsUI_Tips ("TopUI_Tips").
/// </summary>
public class ApplicationCmd
{
    /// <summary>
    /// A mutable static flag shared by the whole process, starting false; unlike the keys below, it
    /// is not a constant.
    /// </summary>
    public static bool ifDisPatchSaveData=false;
    #region 全局
    public const string Data_LocalSave = "Data_LocalSave";
    #endregion

    #region 主菜单 
    /// <summary> 主菜单 </summary>
    public const string Meun_Command = "Meun_Command";

    /// <summary> 跳转到其他的页面 </summary>   
    public const string Menu_MoveToOtherScreen = "Menu_MoveToOtherScreen";
    /// <summary> 开始游戏 </summary>
    public const string Menu_StartGame = "Menu_StartGame";
    /// <summary> 显示当前台阶数 </summary>
    public const string Menu_UpdateLevelShow = "Menu_UpdateLevelShow";
    /// <summary> 更新分数 </summary>
    public const string Menu_UpdateCurScore = "Menu_UpdateCurScore";
    /// <summary> 更新最好分数 </summary>
    public const string Menu_UpdateBestScore = "Menu_UpdateBestScore";
    /// <summary>使用炸弹</summary>
    public const string Menu_OnUseBomb = "Menu_ClickBombBtn";
    /// <summary>使用随机球</summary>
    public const string Menu_OnUseRandomBall = "Menu_ClickRandomBallBtn";
    /// <summary>开场5s 提示</summary>
    public const string Menu_ShowTipsUI = "Menu_ShowTipsUI";
    /// <summary> 重置bomb </summary>
    public const string Menu_ResetBombData = "Menu_ResetBombData";

    /// <summary> 重置randomBall </summary>
    public const string Menu_ResetRandomBallData = "Menu_ResetRandomBallData";

    /// <summary>
    /// UICommand dispatches this after both outcomes of a StayTime receive reply.
    /// </summary>
    public const string Menu_RedGiftReceiveInfoBack = "Menu_RedGiftReceiveInfoBack";


    /// <summary>
    /// UICommand dispatches this after each wallet change: an opened box, the first wallet fetch
    /// and a withdraw reply.
    /// </summary>
    public const string Menu_ResetNowCoinText = "Menu_ResetNowCoinText";


    public const string Menu_CheckAgain_flyRedGift = "Menu_CheckAgain_flyRedGift";
    /// <summary>
    /// 显示三角钥匙盒
    /// </summary>
    public const string Menu_ShowKeyBoxIcon = "Menu_ShowKeyBoxIcon";

    public const string Menu_FlyKeyBoxIcon = "Menu_FlyKeyBoxIcon";
    /// <summary>
    /// 搜集苹果宝箱
    /// </summary>
    public const string Menu_Open_IosRedGift = "Menu_Open_IosRedGift";

    /// <summary>
    /// 展示等待领取红包icon
    /// </summary>
    public const string Menu_ShowWaitTakeRedGiftIcon = "Menu_ShowWaitTakeRedGiftIcon";

    /// <summary>
    /// 展示等待领取红包icon token
    /// </summary>
    public const string Menu_WaitTakeRedGiftIconToken = "Menu_WaitTakeRedGiftIconToken";

    /// <summary>
    /// 超时计时器（展示等待领取红包icon）
    /// </summary>
    public const string Menu_WaitTakeRedGiftWaitTime = "Menu_WaitTakeRedGiftWaitTime";
    #endregion

    #region 结算
    /// <summary> 结算UI </summary>
    public const string OverUI_Command = "OverUI_Command";
    /// <summary> 跳转到结算结算 </summary>
    public const string OverUI_OverToOtherScreen = "OverUI_OverToOtherScreen";
    /// <summary> 重新开始游戏 </summary> 
    public const string OverUI_RestGame = "OverUI_RestGame";
    /// <summary> 继续游戏 </summary> 
    public const string OverUI_ContinueGame = "OverUI_ContinueGame";
    #endregion

    #region ========= 游戏控制器 =========
    /// <summary> 游戏控制器 </summary>
    public const string UIController_Command = "UIController_Command";

    /// <summary> 转跳到其他UI </summary>
    public const string UIController_ToOtherScreen = "UIController_ToOtherScreen";
    /// <summary> 菜单开场的提示手动画 </summary>
    public const string UIController_MenuTipsUIShow = "UIController_MenuTipsUIShow";

    /// <summary>
    /// The request and response pair handled by GetRedGiftReceiveInfo and BackRedGiftReceiveInfo.
    /// </summary>
    public const string UIController_GetRedGiftReceiveInfo = "UIController_GetRedGiftReceiveInfo";
    public const string UIController_BackRedGiftReceiveInfo = "UIController_BackRedGiftReceiveInfo";
    /// <summary>
    /// 开宝箱
    /// </summary>
    public const string UIController_Send_Ball_openBall = "UIController_Send_Ball_openBall";
    /// <summary>
    /// 开宝箱成功返回
    /// </summary>
    public const string UIController_Back_Ball_openBall = "UIController_Back_Ball_openBall";

    /// <summary>
    /// The wallet fetch pair. The first reply only refreshes the coin text, and later ones open
    /// TriangleUI.
    /// </summary>
    public const string UIController_Send_BallGetMyEat = "UIController_Send_BallGetMyEat";
    public const string UIController_Back_BallGetMyEat = "UIController_Back_BallGetMyEat";

    /// <summary>
    /// 发送三角用户信息
    /// </summary>
    public const string UIController_Triangle_SendUserInfo = "UIController_Triangle_SendUserInfo";
    /// <summary>
    /// 获取三角用户信息
    /// </summary>
    public const string UIController_Triangle_GetNowCoinBack = "UIController_Triangle_GetNowCoinBack";
    public const string UIController_Triangle_GetNowCoinBackInfoError = "UIController_Triangle_GetNowCoinBackInfoError";
    /// <summary>
    /// Carries the withdrawalOrder from a withdraw reply to the triangle UI.
    /// </summary>
    public const string UIController_Triangle_GetNowCoinBackSuccToTriangleUI = "UIController_Triangle_GetNowCoinBackSuccToTriangleUI";


    /// <summary>
    /// The history chain: the request, the server reply, and the reply forwarded unchanged to the
    /// view.
    /// </summary>
    public const string UIController_Triangle_GetTriangleHistory = "UIController_Triangle_GetTriangleHistory";
    public const string UIController_Triangle_GetTriangleHistory_Back = "UIController_Triangle_GetTriangleHistory_Back";
    public const string UIController_Triangle_GetTriangleHistoryBack_ToView = "UIController_Triangle_GetTriangleHistoryBack_ToView";
    /// <summary>
    /// 版本控制
    /// </summary>
    public const string UIController_VersionController = "UIController_VersionController";

    /// <summary>
    /// 检测ios节点 开启红包
    /// </summary>
    public const string UIController_Ios_RedGiftCheck = "UIController_Ios_RedGiftCheck";

    /// <summary>
    /// 检测 插页显不显示
    /// </summary>
    public const string UIController_InstertShowCheck = "UIController_InstertShowCheck";
    /// <summary>
    /// 检测 插页次数
    /// </summary>
    public const string UIController_InstertCheck_Times = "UIController_InstertCheck_Times";

    /// <summary>
    /// 检测等待领取红包icon
    /// </summary>
    public const string UIController_WaitToTakeRedGiftIconCheck = "UIController_WaitToTakeRedGiftIconCheck";
    /// <summary>
    /// 服务器返回系统错误
    /// </summary>
    public const string Server_SystemError = "Server_SystemError";
    /// <summary>
    /// 微信登陆成功
    /// </summary>
    public const string RedGift_SignInSuccess = "RedGift_SignInSuccess";

    /// <summary>
    /// 检测关注公众号
    /// </summary>
    public const string RedGift_SocialUserConnections = "RedGift_SocialUserConnections";

    /// <summary>
    /// 获取关注公众号信息
    /// </summary>
    public const string RedGift_SocialUserConnectionInfo = "RedGift_SocialUserConnectionInfo";

    /// <summary>
    /// 关注公众号成功
    /// </summary>
    public const string RedGift_SocialConnectSuccess = "RedGift_SocialConnectSuccess";
    #endregion

    #region 升级
    /// <summary> 升级UI </summary>
    public const string LevelUpUI_Command = "LevelUpUI_Command";
    #endregion

    #region 左上角UI
    /// <summary> 左上角UI </summary>
    public const string TopUI_Command = "TopUI_Command";

    public const string TopUI_UpdateCoinNum = "TopUI_UpdateCoinNum";

    /// <summary>更新三角运算中颜色</summary>
    public const string TopUI_Command_FlyEffect = "TopUI_Command_FlyEffect";
    /// <summary>飞点效果</summary>
    public const string TopUI_FlyEffect = "TopUI_FlyEffect";

    /// <summary>设置右上角三角形状态</summary>
    public const string SetRightUpCount_State = "SetRightUpCount_State";

    /// <summary>新版规则弹出5s提示</summary>
    public const string TipsUI_Tips = "TopUI_Tips";
    #endregion

    #region 商店
    /// <summary> 商店Ui </summary>
    public const string NewShopUI_Command = "NewShopUI_Command";

    /// <summary> 商店Ui </summary>
    public const string ShopUI_Command = "ShopUI_Command";
    /// <summary> 商店Ui </summary>
    public const string ShopUI_ToOtherScreen = "ShopUI_ToOtherScreen";
    #endregion

    #region 主游戏
    /// <summary> 主游戏 </summary>
    public const string MainGame_GameStart = "MainGame_GameStart";
    /// <summary> 主游戏 重置 </summary>
    public const string MainGame_Reset = "MainGame_Reset";
    /// <summary> 更换皮肤 </summary>
    public const string MainGame_ChangeBallSkin = "MainGame_ChangeBallSkin";

    /// <summary> 更换背景皮肤 </summary>
    public const string MainGame_ReplaceBgSkin = "MainGame_ReplaceBgSkin";

    /// <summary> 小球生成次数 用于红包 </summary>

    public const string MainGame_ClearBatterNum = "MainGame_ClearBatterNum";
    #endregion

    #region 设置
    /// <summary> 设置 </summary>
    public const string Setting_Command = "Setting_Command";
    /// <summary> 得到数据 </summary>
    public const string Setting_GetItemValuesReq = "Setting_GetItemValues";
    /// <summary> 设置特定数据 </summary>
    public const string Setting_SetItemValueReq = "Setting_SetItemValueReq";
    /// <summary> 设置特定数据 </summary>
    public const string Setting_ItemValues = "Setting_ItemValues";
    /// <summary> 数据更新 </summary>
    public const string Setting_ItemValueUpdated = "Setting_ItemValueUpdated";
    /// <summary> 语言更新 </summary>
    public const string Setting_LocaleChanged = "Setting_LocaleChanged";
    #endregion

    #region 升级UI
    /// <summary> 跳转到升级页面 </summary>
    public const string LevelUpUI_LevelUpToOtherScreen = "LevelUpUI_LevelUpToOtherScreen";
    #region Player数据
    /// <summary> 玩家数据改变（名字、等级、经验为例） </summary>
    public const string Player_PlayerLevelChanged = "Player_PlayerLevelChanged";
    /// <summary> 玩家数据改变（攻击倍率、fever时间、fever溶解概率四种方式改变） </summary>
    public const string Player_MissionLevelChanged = "Player_MissionLevelChanged";
    #endregion
    #endregion

    #region 广告
    /// <summary>播放广告</summary>
    public const string Ads_CommonEvent = "Ads_CommonEvent";
    #endregion

    /// <summary>清楚出生小球次数</summary>
    public const string Clear_CreatBallNum = "Clear_CreatBallNum";

    /// <summary>修改全局灯光</summary>
    public const string GlobalChangeGlobalLight= "GlobalChangeGlobalLight";

    /// <summary> 开宝箱一个 </summary>
    public const string Box_SuccBackSingle = "Box_SuccBackSingle";
    /// <summary>
    /// 点击开宝箱检测关卡显示宝箱按钮闪动
    /// </summary>
    public const string Check_Level_Box_Con_Visible = "Check_Level_Box_Con_Visible";
}
