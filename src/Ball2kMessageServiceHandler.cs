/*
 * Receives decoded server responses and turns them into game-side events. Initialize, run after
 * injection, registers one handler per server message type on the message dispatcher; each handler
 * casts the event data to its response class, logs it and redispatches it under a string event
 * name on the context dispatcher. The sign-in handler also stores the access token in the static
 * AccessTokenHolder, which the sender's gated methods read, and records the user id on the model.
 */
using UnityEngine;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;

/// <summary>
/// Static, process-wide token store: empty until a sign-in response arrives, and shared by every
/// sender and handler instance.
/// </summary>
public class AccessTokenHolder
{
    public static string AccessToken { get; set; }
}

/// <summary>
/// 服务端消息处理
/// </summary>
public class Ball2kMessageHandler
{
    [Inject]
    public Model Model { get; set; }

    [Inject(ContextKeys.CONTEXT_DISPATCHER)]
    public IEventDispatcher ContextDispatcher { get; set; }

    [Inject(Ball2kContextKeys.MESSAGE_DISPATCHER)]
    public IEventDispatcher MessageDispatcher { get; set; }

    #region init
    /// <summary>
    /// Runs after injection, so both dispatchers are available; a message type with no listener
    /// added here is not handled by this class.
    /// </summary>
    [PostConstruct]
    public void Initialize()
    {
        MessageDispatcher.AddListener(MessageTypeEum.account_sign_in_social, account_sign_in_social);
        MessageDispatcher.AddListener(MessageTypeEum.system_keep_alive, system_keep_alive);
        MessageDispatcher.AddListener(MessageTypeEum.system_error, system_error);
        MessageDispatcher.AddListener(MessageTypeEum.Ball_getMyEat, Ball_getMyEat);
        MessageDispatcher.AddListener(MessageTypeEum.Ball_getBallState, Ball_getBallState);
        MessageDispatcher.AddListener(MessageTypeEum.Ball_openBall, Ball_openBall);
        MessageDispatcher.AddListener(MessageTypeEum.Ball_Withdraw, Ball_Withdraw);
        MessageDispatcher.AddListener(MessageTypeEum.Ball_getKnapsackOrders, ScKnapsackOrdersHistory);
        MessageDispatcher.AddListener(MessageTypeEum.system_getGameOptionValue, ScSystem_VersionController);
    }


    private void account_sign_in_social(IEvent e)
    {
        // The cast requires the dispatcher to deliver a ScAccountSignInSocial for this message
        // type; data of any other type makes it throw.
        var message = (ScAccountSignInSocial)e.data;
        Debug.LogFormat("[NetMessage] 登陆成功 {0}", message);
        // The token is stored before the follow-up events below are dispatched, so sender calls
        // they lead to are no longer dropped by the empty-token check.
        AccessTokenHolder.AccessToken = message.accessToken;
        // userId arrives as an untyped object and is stored on the model in its string form.
        Model.UserId = message.userId.ToString();
        ContextDispatcher.Dispatch("UIController_Send_BallGetMyEat");
        // The iPhone red-gift check is raised only when the iOS box flag is off, the same state in
        // which the sender refuses to request red-gift info.
        if (Application.platform == RuntimePlatform.IPhonePlayer && !GameSignalManager.getInstance().isIosShowBox)
        {
            ContextDispatcher.Dispatch("UIController_Ios_RedGiftCheck");
        }
        ContextDispatcher.Dispatch("UIController_InstertShowCheck");
        ContextDispatcher.Dispatch("UIController_InstertCheck_Times");
        ContextDispatcher.Dispatch("UIController_WaitToTakeRedGiftIconCheck");
        ContextDispatcher.Dispatch("RedGift_SignInSuccess");
        
    }

    private void system_keep_alive(IEvent e)
    {
        var message = (ScSystem_keep_alive)e.data;
        Debug.LogFormat("[NetMessage] 心跳返回 {0}", message);
    }

    private void system_error(IEvent e)
    {
        ScSystemError message = (ScSystemError)e.data;
        Debug.LogFormat("[NetMessage] 系统错误 {0}", message);
        // The server code is a string, so it is compared with the decimal string of the enum
        // value; only an exact match goes to the withdrawal error event, and the early return
        // keeps that code from also raising Server_SystemError.
        if (message.code == ((int)CodeDifinition.KnapsackNum_Limited).ToString())
        {
            ContextDispatcher.Dispatch("UIController_Triangle_GetNowCoinBackInfoError");
            return;
        }

        ContextDispatcher.Dispatch("Server_SystemError", message);
    }

    /// <summary>
    /// 获取背包信息,返回
    /// </summary>
    /// <param name="e"></param>
    private void Ball_getMyEat(IEvent e)
    {

        var message = (ScBallGetMyEat)e.data;
        Debug.LogFormat("[NetMessage] 背包信息 {0}", message);
        ContextDispatcher.Dispatch("UIController_Back_BallGetMyEat", message);


    }

    /// <summary>
    /// 获取盒子领取信息,返回
    /// </summary>
    /// <param name="e"></param>
    private void Ball_getBallState(IEvent e)
    {
        var message = (ScBallGetBalltate)e.data;
        Debug.LogFormat("连击 [NetMessage] 盒子领取信息 {0}", message);
        ContextDispatcher.Dispatch("UIController_BackRedGiftReceiveInfo", message);

    }

    /// <summary>
    /// 打开盒子,返回
    /// </summary>
    /// <param name="e"></param>
    private void Ball_openBall(IEvent e)
    {
        var message = (ScBall_openBall)e.data;
        Debug.LogFormat("[NetMessage] 打开盒子信息 {0}", message);
        ContextDispatcher.Dispatch("UIController_Back_Ball_openBall", message);

        //清空三角球领取币计时
        Model.redGiftToke_StayTime = "";
        // After the open result is forwarded and the stay-time token cleared, the menu event is
        // raised with a fixed argument of 1.
        ContextDispatcher.Dispatch("Menu_RedGiftReceiveInfoBack", 1);

    }

    /// <summary>
    /// 三角球领取金额,返回
    /// </summary>
    /// <param name="e"></param>
    private void Ball_Withdraw(IEvent e)
    {
        var message = (ScBallWithdraw)e.data;
        Debug.LogFormat("[NetMessage] 获得消息返回 {0}", message);
        ContextDispatcher.Dispatch("UIController_Triangle_GetNowCoinBack", message);

    }
    /// <summary>
    /// 获取三角球领取币记录
    /// </summary>
    private void ScKnapsackOrdersHistory(IEvent e)
    {
        var message = (ScKnapsackOrdersHistory)e.data;
        Debug.LogFormat("[NetMessage] 获得历史记录返回 {0}", message);
        ContextDispatcher.Dispatch("UIController_Triangle_GetTriangleHistory_Back", message);

    }
    /// <summary>
    /// 获取版本控制开关状态
    /// </summary>
    /// <param name="e"></param>
    private void ScSystem_VersionController(IEvent e)
    {
        var message = (ScSystem_VersionController)e.data;
        Debug.LogFormat("[NetMessage] 版本控制返回 {0}", message);
        ContextDispatcher.Dispatch("UIController_VersionController", message);
    }


    #endregion
}
