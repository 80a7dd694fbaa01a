/*
 * Instance-based handler for Android SDK callbacks. It parses the JSON into SDKData and saves it
 * on LoginModel. On a zero result it dispatches by action to WeChat login, ad callbacks, native
 * keyboard text or the splash-ad interstitial. Failed results and unknown actions are only logged.
 */
using UnityEngine;
using com.bribevex.Common;
using com.bribevex.ChannelSDK;
using com.bribevex.Context;
using com.bribevex.Context.Game.Login;
using UnityEngine.UI;

public class AllSDKCallBack : MonoBehaviour
{

    private void Awake()
    {
    }

    /// <summary>
    /// Unlike the iOS handler, this is an instance method, so it has to be called on this component
    /// attached to a live GameObject.
    /// </summary>
    public void OnSDKCallBack(string result)
    {
        LogManager.LogError("OnSDKCallBack", result);
        //成功 , 关闭拼接内部成功状态的判断， 直接使用错误码判断吧
        var d = JsonUtility.FromJson<SDKData>(result);
        Singleton<LoginModel>.Instance.SDKData = d;
        if (d.result == 0)
        {
            switch (d.action)
            {
                // Accepted with no effect; the rotate field on SDKData is not read here.
                case "rotate":
                    break;
                case "weixinLoginReturn":
                    LogManager.LogError("SDK return success ： ", d.action);
                    DoWeixinLoginReturn(d);
                    break;
                case "appVersion":
                    LogManager.LogError("OnSDKCallBack success ： appVersion=" + d.version + ", ip=" + d.ip);
                    break;
                case "tuiaReward":
                    LogManager.LogError("TuiA return success ： tuiaReward : gold = ", d.gold);
                    // The gold amount is passed on exactly as the SDK sent it; no range or sign
                    // check is done here.
                    DoAddGold(d.gold);
                    break;
                case "TuoKeCallback":
                    LogManager.LogError("TuoKe return success ： key = " + d.key + ", value = " + d.value);
                    // Key and value are forwarded as raw strings, and TuoKeADManager decides what
                    // they mean.
                    TuoKeADManager.callbackHandler(d.key, d.value);
                    break;
                case "keyboard":
                    LogManager.LogError("keyboard return success ： ", d.text);
                    // Hands the text typed in the native keyboard back to the game's input field.
                    AllSDKManager.SetInputField(d.text);
                    break;
                case "splashAD":
                    LogManager.LogError("splashAD return success ： ", d.text);
                    IdiomSDKManager.showInterstitialAdNow();
                    break;
                default:
                    LogManager.LogError("Android return error : have not deal with the action : ", d.action);
                    break;
            }
        }
        //失败
        else
        {
            switch (d.action)
            {
                case "IAPNotification":
                    LogManager.LogError("charge return fail ： ", d.action + " : ", result);
                    break;
                default:
                    LogManager.LogError("Android return failed : " + d.action + " : ", result);
                    break;
            }
        }
    }

    /// <summary>
    /// 领取游戏金币
    /// </summary>
    static void DoAddGold(int gold)
    {
    }

    /// <summary>
    /// 成功回调
    /// </summary>
    /// <param name="d"></param>
    public static void DoWeixinLoginReturn(SDKData d)
    {
        // Only the code field of the payload goes to MessageManager's WeChat login request.
        MessageManager.Instance.SendWeChatLogin(d.code);
    }
}
