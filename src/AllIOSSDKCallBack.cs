/*
 * Takes a JSON string from the native iOS SDK, parses it into SDKData and stores it on the login
 * model. If the result code is zero, it routes the data by its action. Init and login turn the
 * platform string into an IOSPlatform value on AllIOSSDKManager. Login also fills in the account,
 * sets the logged-in flag and fires the login-enter signal. Logout fires the relogin signal, and a
 * nonzero result only logs the raw string.
 */
using UnityEngine;
using com.bribevex.ChannelSDK;
using com.bribevex.Common;
using com.bribevex.Context;
using com.bribevex.Context.Game.Login;
using static com.bribevex.Context.UI.OpenUICommand;

public class AllIOSSDKCallBack : MonoBehaviour
{
    /// <summary>
    /// Static entry point. Each call, whether it reports success or failure, runs through the same
    /// parse-and-store step before branching on the result code.
    /// </summary>
    public static void OnSDKCallBack(string result)
    {
        LogManager.LogError("OnIOSSDKCallBack", result);
        //成功 , 关闭拼接内部成功状态的判断， 直接使用错误码判断吧
        var d = JsonUtility.FromJson<SDKData>(result);
        // Stored before the result check, so a failed callback still replaces the SDKData left by
        // the previous call.
        Singleton<LoginModel>.Instance.SDKData = d;
        if (d.result == 0)
        {
            switch (d.action)
            {
                case "init":
                    LogManager.LogError("SDK return success ： ", d.action);
                    DoInit(d.platform);
                    break;
                case "login":
                    LogManager.LogError("login return success ： ", d.action);
                    DoLogin(d);
                    break;
                case "logout":
                    LogManager.LogError("logout return success ： ", d.action);
                    DoLogout();
                    break;
                // A successful purchase notification is only logged here; nothing in this class
                // acts on the order fields.
                case "IAPNotification":
                    LogManager.LogError("IAPNotification return success ： ", d.action);
                    break;
                default:
                    LogManager.LogError("ios return error : have not deal with the action : ", d.action);
                    break;
            }
        }
        //失败
        else
        {
            switch (d.action)
            {
                case "IAPNotification":
                    LogManager.LogError("IAPNotification return fail ： ", d.action + " : ", result);
                    break;
                default:
                    LogManager.LogError("ios return failed : " + d.action + " : ", result);
                    break;
            }
        }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="platform"></param>
    static void DoInit(string platform)
    {
        // A null or empty platform leaves PlatformId unchanged. DoLogin, in contrast, always
        // reassigns it.
        if (platform != null && platform != "")
        {
            AllIOSSDKManager.PlatformId = GetPlatformId(platform);
        }
    }

    /// <summary>
    /// 成功回调
    /// </summary>
    /// <param name="d"></param>
    public static void DoLogin(SDKData d)
    {
        Singleton<LoginModel>.Instance.AccountId = d.userId;
        // Password is cleared because this login supplies only the userId, which becomes
        // AccountId.
        Singleton<LoginModel>.Instance.Password = string.Empty;
        AllIOSSDKManager.PlatformId = GetPlatformId(d.platform);
        AllIOSSDKManager.haveLogin = true;
        // Dispatched last, so listeners already see AccountId, PlatformId and haveLogin set.
        Singleton<LoginSignalManager>.Instance.CommandSignalManager.LoginEnterSignal.Dispatch(false);
    }

    /// <summary>
    /// 平台类型解析
    /// </summary>
    /// <param name="platform"></param>
    /// <returns></returns>
    static IOSPlatform GetPlatformId(string platform)
    {
        // Unknown values, null included, fall back to IOSAPPSTORE. For example "quick" gives
        // IOSQUICK, while "android" gives IOSAPPSTORE.
        switch (platform)
        {
            case "appstore":
                return IOSPlatform.IOSAPPSTORE;
            case "quick":
                return IOSPlatform.IOSQUICK;
            default:
                return IOSPlatform.IOSAPPSTORE;
        }
    }

    static void DoLogout()
    {
        LogManager.LogWarning("DoLogout");
        Singleton<LoginSignalManager>.Instance.CommandSignalManager.ReloginSignal.Dispatch();
    }
}
