/*
 * Builds client-to-server request messages from game calls and hands them to the injected
 * IGameHttpService. Social sign-in is sent without any check, while every other method first reads
 * the static AccessTokenHolder.AccessToken and returns without sending when it is null or empty.
 * That token is set by the sign-in response handler, so requests made before a successful sign-in
 * are dropped, not queued. Red-gift state requests are further held back on iPhone by a
 * GameSignalManager flag.
 */
using Mmo;
using UnityEngine;

/// <summary>
/// RemoveBall and StayTime are the redPacketType values sent in CsBallGetBallState;
/// GetRedGiftReceiveInfo compares its type argument against them to choose redPacketParam.
/// </summary>
public class RedGiftState
{
    public static readonly int RemoveBall=1;    //击中小球
    public static readonly int StayTime = 2;
    public static readonly string OpenState = "Open";
    public static readonly string GetState = "Get";
}
/// <summary>
/// C2S
/// </summary>
public class Ball2kMessageSender
{
    /// <summary>
    /// Set by injection and used by every send path here, so it must be assigned before any method
    /// of this class is called.
    /// </summary>
    [Inject]
    public IGameHttpService HttpService { get; set; }
    
    /// <summary>
    /// 勾选隐私政策后调用方法
    /// </summary>
    /// <param name="providerId"></param>
    /// <param name="providerUserId"></param>
    public void CsAccountSignInSocial(string providerId, string providerUserId)
    {
        Debug.Log("CsAccountSignInSocial ... ");
        // The providerId argument is not used as passed: it is replaced by a platform code, "21"
        // on iPhone and "20" on Android and on every other platform.
        if (Application.platform == RuntimePlatform.Android)
        {
            providerId = "20" ; //AndroidMarket
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            providerId = "21";//AppStorePlus
        }
        else
        {
            providerId = "20";
        }


        var data = new CsAccountSignInSocial();
        data.providerId = providerId;
        data.providerUserId = providerUserId;
        // Package identifier and version come from the running Unity application, not from the
        // caller.
        data.packageName = Application.identifier;
        data.versionName = Application.version;
        HttpService.SendMessage(data);
    }
    /// <summary>
    /// Maps the Unity runtime to a short name; any platform other than iPhone or Android reports
    /// "windows".
    /// </summary>
    private string GetRuntimePlatform()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return "ios";
        }

        if (Application.platform == RuntimePlatform.Android)
        {
            return "android";
        }

        return "windows";
    }


    public void CsSystem_keep_alive(string clientTimeMillis, string pingTimeMillis)
    {
        //未绑定账号不发
        if (string.IsNullOrEmpty(AccessTokenHolder.AccessToken))
        {
            return;
        }

        var data = new CsSystem_keep_alive();
        data.clientTimeMillis = clientTimeMillis;
        data.pingTimeMillis = pingTimeMillis;
        HttpService.SendMessage(data);
    }

    /// <summary>
    /// 获取背包信息
    /// </summary>
    public void CsBallGetMyEat()
    {
        //未绑定账号不发
        if (string.IsNullOrEmpty(AccessTokenHolder.AccessToken))
        {
            return;
        }
        var data = new CsBallGetMyEat();
        HttpService.SendMessage(data);
    }
    /// <summary>
    ///  获取红包领取信息:小球红包类型:红包类型 1 击中小球2 停留
    /// </summary>
    public void GetRedGiftReceiveInfo(int type,int OnBatterNum=0)
    {
        //未绑定账号不发
        if (string.IsNullOrEmpty(AccessTokenHolder.AccessToken))
        {
            return;
        }

        // On iPhone nothing is sent unless GameSignalManager's isIosShowBox flag is set; other
        // platforms skip this check.
        if (Application.platform == RuntimePlatform.IPhonePlayer && !GameSignalManager.getInstance().isIosShowBox)
        {
            return;
        }
        var data = new CsBallGetBallState();
        data.redPacketType = type;
        // redPacketParam depends on type: RemoveBall sends OnBatterNum, StayTime sends a fixed
        // 100, and any other type leaves it at 0. Example: GetRedGiftReceiveInfo(1, 3) sends type
        // 1 with param 3, while GetRedGiftReceiveInfo(2, 3) sends type 2 with param 100.
        if(type== RedGiftState.RemoveBall)
        {
            data.redPacketParam = OnBatterNum;
        }
        else if (type == RedGiftState.StayTime)
        {
            data.redPacketParam = 100;
        }

        HttpService.SendMessage(data);
    }
    /// <summary>
    /// 打开球
    /// </summary>
    public void SengBall_openBall(string BallToken,int isGiveUp=0)
    {
        //未绑定账号不发
        if (string.IsNullOrEmpty(AccessTokenHolder.AccessToken))
        {
            return;
        }
        CsBall_openBall data = new CsBall_openBall();
        data.redPacketToken = BallToken;
        // isGiveUp is passed through unchanged; per the message definition 0 continues claiming
        // and 1 gives up.
        data.giveUpFlag = isGiveUp;
        HttpService.SendMessage(data);
    }

    /// <summary>
    /// 系统日志上报
    /// </summary>
    /// <param name="key"></param>
    /// <param name="value"></param>
    /// <param name="value2"></param>
    /// <param name="value3"></param>
    /// <param name="value4"></param>
    /// <param name="value5"></param>
    public void SendSystemClientReport(string key, object value, object value2 = null, object value3 = null, object value4 = null, object value5 = null)
    {
        //未绑定账号不发
        if (string.IsNullOrEmpty(AccessTokenHolder.AccessToken))
        {
            return;
        }

        // The report is built and passed to HttpService.
        var data = new CsSystemClientReport();
        data.key = key;
        // Each object argument is turned into a string with ObjectUtils.NullSafeToString, so
        // callers can pass numbers or other objects; all five value fields are assigned, including
        // the optional ones the caller leaves out.
        data.value = ObjectUtils.NullSafeToString(value, false);
        data.value2 = ObjectUtils.NullSafeToString(value2, false);
        data.value3 = ObjectUtils.NullSafeToString(value3, false);
        data.value4 = ObjectUtils.NullSafeToString(value4, false);
        data.value5 = ObjectUtils.NullSafeToString(value5, false);
        HttpService.SendMessage(data);

    }

    /// <summary>
    ///三角球领取金额
    /// </summary>
    public void Cs_Ball_Withdraw(CsBallWithdraw message)
    {
        //未绑定账号不发
        if (string.IsNullOrEmpty(AccessTokenHolder.AccessToken))
        {
            return;
        }

        // The caller builds the whole withdrawal message; it is sent unchanged apart from the
        // sign-in gate.
        HttpService.SendMessage(message);
    }

    /// <summary>
    /// 获取三角球领取记录
    /// </summary>
    public void  CsGetTriangleHistory()
    {
        //未绑定账号不发
        if (string.IsNullOrEmpty(AccessTokenHolder.AccessToken))
        {
            return;
        }

        var data = new CsKnapsackOrdersHistory();
        HttpService.SendMessage(data);
    }
    /// <summary>
    /// 获取版本控制
    /// </summary>
    /// <param name="appVersion">版期版本</param>
    /// <param name="optionId">功能选项ID(31--版署需求视频开关</param>
    public void CsSystem_VersionController(string appVersion, string optionId)
    {
        //未绑定账号不发
        if (string.IsNullOrEmpty(AccessTokenHolder.AccessToken))
        {
            return;
        }

        var data = new CsSystem_VersionController();
        data.appVersion = appVersion;
        data.optionId = optionId;
        HttpService.SendMessage(data);
    }

    /// <summary>
    /// 拉取微信好友
    /// </summary>
    public void CsAccountGetSocialConnections()
    {
        //未绑定账号不发
        if (string.IsNullOrEmpty(AccessTokenHolder.AccessToken))
        {
            return;
        }

        var data = new CsAccountGetSocialConnections();
        HttpService.SendMessage(data);
    }


    /// <summary>
    /// 公共发包方法
    /// </summary>
    /// <param name="message"></param>
    public void SendMessage(BasedProtoMsg message)
    {
        //未绑定账号不发
        if (string.IsNullOrEmpty(AccessTokenHolder.AccessToken))
        {
            return;
        }

        // Generic entry point for any message type, applying the same empty-token gate as the
        // specific methods above.
        HttpService.SendMessage(message);
    }
}
