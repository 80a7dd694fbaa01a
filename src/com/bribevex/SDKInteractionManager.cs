using UnityEngine;
using com.bribevex.Common;

namespace com.bribevex
{
    /// <summary>
    /// 与sdk交互管理器
    /// </summary>
    public static class SDKInteractionManager
    {
        private static string JavaSDKClassName = "cn.kx.sdk.UnitySdk";

        /// <summary>
        /// 调用sdk方法
        /// </summary>
        /// <param name="apiname"></param>
        /// <param name="args"></param>
        static void CallSDK(string apiname, string args)
        {
            LogManager.LogWarning("Call SDK", apiname, args);
#if UNITY_ANDROID
            try
            {
                AndroidJavaClass nativeSDKWrapper = new AndroidJavaClass(JavaSDKClassName);
                string ret = nativeSDKWrapper.CallStatic<string>("callSdkMethod", new object[] { apiname, args });
                LogManager.LogWarning(apiname, ",", ret);
            }
            catch
            {
                LogManager.LogWarning("SDK method");
            }
#endif
        }

        public static void login(string type)
        {
            JavaSDKClassName = "cn.kx.sdk.UnitySdk";
            string args = "{\"type\":\"" + type + "\"}";
            CallSDK("login", args);
        }

        public static void loginRecord()
        {
            JavaSDKClassName = "cn.kx.sdk.UnitySdk";
            string args = "{}";
            CallSDK("loginRecord", args);
        }

        public static void weixinLogin()
        {
            Debug.LogError("微信登录");
            JavaSDKClassName = "cn.kx.sdk.UnitySdk";
            string args = "{}";
            CallSDK("weixinLogin", args);
        }


        /// <param name="areaId">区服ID</param>
        /// <param name="chargeNum">钱数</param>
        public static void pay(string areaId, string chargeNum, string isCanChange)
        {
            string args = "{\"areaId\":\"" + areaId + "\",\"chargeNum\":\"" + chargeNum + "\",\"isCanChange\":\"" + isCanChange + "\"}";
            CallSDK("pay", args);
        }

        /// <summary>
        /// 分享
        /// </summary>
        /// <param name="type"></param>
        /// <param name="title"></param>
        /// <param name="desc"></param>
        /// <param name="imageData"></param>
        public static void share(string type, string title, string desc, string imageData)
        {
            string args = "{\"type\":\"" + type + "\",\"title\":\"" + title + "\",\"desc\":\"" + desc + "\"" + ",\"imageData\":\"" + imageData + "\"}";
            CallSDK("share", args);
        }

        public static void crossAd(string url)
        {
            string args = "{\"url\":\"" + url + "\"}";
            CallSDK("crossAd", args);
        }

        public static void inviteReturn(string userId)
        {
            string args = "{\"userId\":\"" + userId + "\"}";
            CallSDK("inviteReturn", args);
        }


        public static void copy(string content)
        {
            string args = "{\"content\":\"" + content + "\"}";
            CallSDK("copy", args);
        }
    }
}
