using System;
using System.Text;
using com.bribevex.Common;
using UnityEngine;

namespace com.bribevex.ChannelSDK
{
    /// <summary>
    /// The channel SDK of the Android build: sign-in, offerwall, vibration and the analytics reports,
    /// all through the native bridge class (as SDKInteractionManager does). Answers come back as
    /// UnitySendMessage to AllSDKCallBack.OnSDKCallBack.
    /// </summary>
    public static class AllSDKManager
    {
        private const string JavaSDKClassName = "cn.kx.sdk.UnitySdk";

        /// <summary>
        /// Calls callSdkMethod(api, args) of the native bridge; null off Android or when the call fails.
        /// </summary>
        public static string CallSDK(string apiName, string args)
        {
            if (Application.platform != RuntimePlatform.Android)
            {
                return null;
            }
            try
            {
                using (AndroidJavaClass nativeSDKWrapper = new AndroidJavaClass(JavaSDKClassName))
                {
                    return nativeSDKWrapper.CallStatic<string>("callSdkMethod", apiName, args);
                }
            }
            catch (Exception e)
            {
                LogManager.LogWarning("SDK method", apiName, e.Message);
                return null;
            }
        }

        /// <summary>
        /// A JSON object from key/value pairs: Args("key", "a", "value", "b").
        /// </summary>
        public static string Args(params string[] keyValues)
        {
            var sb = new StringBuilder("{");
            for (int i = 0; i + 1 < keyValues.Length; i += 2)
            {
                if (i > 0)
                {
                    sb.Append(',');
                }
                sb.Append('"').Append(keyValues[i]).Append("\":\"")
                  .Append((keyValues[i + 1] ?? "").Replace("\\", "\\\\").Replace("\"", "\\\"")).Append('"');
            }
            return sb.Append('}').ToString();
        }

        /// <summary>
        /// One analytics event.
        /// </summary>
        public static void Report(string eventName, string key, string value)
        {
            CallSDK("report", Args("event", eventName, "key", key, "value", value));
        }

        public static void InitSDK()
        {
            CallSDK("initSDK", Args("appVersion", Application.version));
        }

        public static void Vibrate()
        {
            CallSDK("vibrate", Args("milliseconds", "100"));
        }

        /// <summary>
        /// Opens the offerwall (task wall) for this player.
        /// </summary>
        public static void OpenIBX(string playerId)
        {
            CallSDK("openIBX", Args("userId", playerId));
        }

        public static void OpenTaskWallReport(string from)
        {
            Report("openTaskWall", from, "");
        }

        public static void FullScreenReport(string key, string value)
        {
            Report("fullScreen", key, value);
        }

        public static void FullScreenPicReport(string key, string value)
        {
            Report("fullScreenPic", key, value);
        }

        public static void CloseRedReport()
        {
            Report("closeRed", "", "");
        }

        public static void CashOutCheckReport(string typeAndMoney)
        {
            Report("cashOutCheck", typeAndMoney, "");
        }

        public static void CashOutSuccessReport(string typeAndMoney)
        {
            Report("cashOutSuccess", typeAndMoney, "");
        }

        public static void CashOutFailReport(string typeAndMoney)
        {
            Report("cashOutFail", typeAndMoney, "");
        }

        /// <summary>
        /// Text typed on the native keyboard ("keyboard" answer); it is logged.
        /// </summary>
        public static void SetInputField(string text)
        {
            LogManager.LogWarning("SDK keyboard text", text);
        }
    }
}
