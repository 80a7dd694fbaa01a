// Stand-in for the phone's native SDKs that the game reaches through Unity's AndroidJavaClass: the
// "cn.kx.sdk.UnitySdk" bridge (callSdkMethod(api, json): WeChat sign-in, rewarded video and other ads,
// vibration, offerwall, analytics, channel values) and the other Java classes the game calls (logged).
// No ad, sign-in or billing service is rebuilt: a sign-in answers a WeChat code, a rewarded video
// completes after VideoSeconds on the engine clock (or fails when FailNextVideo is set), other ads
// report shown/loaded, vibration and analytics are logged. Answers go back as UnitySendMessage would:
// GameObject.Find(object).SendMessage(method, json).
using System;
using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;

public static class NativeSdk
{
    // Objects the native side sends to (the game's AllSDKCallBack and ad SDK receivers).
    const string CallBackObject = "AllSDKCallBack";
    const string AdCallBackObject = "AndroidADSDKManager";

    const float VideoSeconds = 1f;
    const float AnswerSeconds = 0.2f;
    // Makes the next rewarded video fail (the player closes it early); cleared when used.
    public static bool FailNextVideo;

    // Installed when the stand-in assembly loads, as the phone always has its SDKs.
    [ModuleInitializer]
    internal static void Install() { AndroidJavaObject.Handler = Handle; }

    static object Handle(string className, string member, object[] args)
    {
        if (className == "cn.kx.sdk.UnitySdk" && member == "callSdkMethod")
            return CallSdkMethod((string)args[0], (string)args[1]);
        Debug.Log("[NativeSdk] " + className + "." + member + "(" + string.Join(", ", args) + ")");
        return null;
    }

    static string CallSdkMethod(string api, string json)
    {
        switch (api)
        {
            case "weixinLogin":
                Later(AnswerSeconds, CallBackObject, "OnSDKCallBack",
                    "{\"action\":\"weixinLoginReturn\",\"result\":0,\"code\":\"" + WeChatCode() + "\"}");
                return "ok";
            case "showVideo":
                bool fail = FailNextVideo;
                FailNextVideo = false;
                Debug.Log("[NativeSdk] rewarded video playing" + (fail ? " (will be closed early)" : ""));
                Later(VideoSeconds, AdCallBackObject, "OnADCallBack", AdAnswer(api, fail ? 1 : 0));
                return "ok";
            case "getRedValue":
                return "";
            case "getRedPackageName":
                return Application.identifier;
            case "isDebug":
                return "false";
            case "vibrate":
                Debug.Log("[NativeSdk] vibrate " + json);
                return "ok";
            case "report":
                Debug.Log("[NativeSdk] analytics " + json);
                return "ok";
        }
        if (api.StartsWith("ready") || api.StartsWith("is"))
            return "true";
        Debug.Log("[NativeSdk] " + api + " " + json + (api.StartsWith("show") ? " shown" : api.StartsWith("load") ? " loaded" : ""));
        if (api.StartsWith("show") || api.StartsWith("load"))
            Later(AnswerSeconds, AdCallBackObject, "OnADCallBack", AdAnswer(api, 0));
        return "ok";
    }

    static string AdAnswer(string api, int result)
    {
        return "{\"action\":\"" + api + "Return\",\"result\":" + result + "}";
    }

    // The same phone signs in as the same WeChat user: its id is kept in the data folder.
    static string WeChatCode()
    {
        string path = Path.Combine(Application.persistentDataPath, "native-wechat-user.txt");
        if (!File.Exists(path)) File.WriteAllText(path, Guid.NewGuid().ToString("N").Substring(0, 16));
        return "wx" + File.ReadAllText(path).Trim();
    }

    static void Later(float seconds, string objectName, string method, string json)
    {
        EngineLoop.Delay(seconds, () =>
        {
            var go = GameObject.Find(objectName);
            if (go == null) Debug.LogWarning("[NativeSdk] no object " + objectName + " for " + method + " " + json);
            else go.SendMessage(method, json);
        });
    }
}
