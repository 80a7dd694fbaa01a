/*
 * Bridges game analytics calls from Unity to a static Java class on Android through JNI. Instance
 * returns the scene's existing component, or creates a host GameObject for one. onInitSDK must run
 * first: it passes the application context, aid and channelID to the Java side and sets isInit.
 * Until then, onLogin and onEventPurchase return without calling Java. getMetaData skips that
 * check and reads a manifest meta-data value through the same Java class.
 */
using UnityEngine;

public class AppLogSDK : MonoBehaviour
{


    private static AppLogSDK _instance;
    /// <summary>
    /// 单例
    /// </summary>
    public static AppLogSDK Instance
    {
        get
        {
            // Unity's overloaded bool test treats a destroyed component as missing, so a destroyed
            // instance is looked up or recreated instead of being returned.
            if (!_instance)
            {
                _instance = FindObjectOfType(typeof(AppLogSDK)) as AppLogSDK;

                if (!_instance)
                {
                    GameObject obj = new GameObject("AppLogSDK");
                    _instance = obj.AddComponent(typeof(AppLogSDK)) as AppLogSDK;
                }
            }
            return _instance;
        }
    }

    /// <summary>
    /// Set by onInitSDK and never cleared; onLogin and onEventPurchase do nothing while it is
    /// false.
    /// </summary>
    bool isInit = false;

    /// <summary>
    /// Reads the current activity from UnityPlayer and asks it for the application context; on any
    /// other platform it returns null. The context is not held in a using, so it stays usable after
    /// the class and activity handles are disposed.
    /// </summary>
    public static AndroidJavaObject getApplicationContext()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                AndroidJavaObject context = jo.Call<AndroidJavaObject>("getApplicationContext");
                return context;
            }
        }
        return null;
    }

    /// <summary>
    /// sdk初始化
    /// </summary>
    /// <param name="aid"></param>
    public void onInitSDK(string aid, string channelID)
    {
        isInit = true;
        using (AndroidJavaClass jc = new AndroidJavaClass("com.obririo.sdk.AppLogSDK.AppLogSDK"))
        {
            jc.CallStatic("initSdk", new object[] { getApplicationContext(), aid, channelID });
        }
    }

    /// <summary>
    /// 玩家登陆
    /// </summary>
    /// <param name="id"></param>
    public void onLogin(string id)
    {
        if (!isInit)
        {
            return;
        }
        using (AndroidJavaClass jc = new AndroidJavaClass("com.obririo.sdk.AppLogSDK.AppLogSDK"))
        {
            jc.CallStatic("onEventLogin", new object[] { id });
        }
    }
    #region 商业化埋点 
    //商业化埋点只埋下单、支付成功两个事件。
    //埋点事件   何时上报
    //onEventPlaceAnOrder   调用第三方给出的支付请求的接口之后  
    //onEventPurchase   第三方回调成功表示支付成功
    /// <summary>
    /// 支付成功 onEventPurchase  v2 用于埋点支付成功
    /// </summary>
    /// <param name="contentType"> 参考   事件属性传值规范.xlsx</param>
    /// <param name="contentName"> 参考   事件属性传值规范.xlsx</param>
    /// <param name="contentId"> 参考   事件属性传值规范.xlsx</param>
    /// <param name="contentNumber"> 参考   事件属性传值规范.xlsx</param>
    /// <param name="paymentChannel"> 参考   事件属性传值规范.xlsx</param>
    /// <param name="currencyAmount"> 参考   事件属性传值规范.xlsx</param>
    public void onEventPurchase(string contentType, string contentName,string contentId, int contentNumber, string paymentChannel, int currencyAmount)
    {
        if (!isInit)
        {
            return;
        }
        using (AndroidJavaClass jc = new AndroidJavaClass("com.obririo.sdk.AppLogSDK.AppLogSDK"))
        {
            // The two int arguments are boxed and passed to Java as ints, so the Java
            // onEventPurchase must take six parameters in this order with these types.
            jc.CallStatic("onEventPurchase", new object[] { contentType, contentName, contentId, contentNumber, paymentChannel, currencyAmount });
        }
    }
    #endregion

    /// <summary>
    /// androomanfest读取metadata
    /// </summary>
    /// <param name="metaKey"></param>
    public string getMetaData(string metaKey)
    {
        string channelID="";
        using (AndroidJavaClass jc = new AndroidJavaClass("com.obririo.sdk.AppLogSDK.AppLogSDK"))
        {
            // There is no isInit check here, so the value can be read before onInitSDK runs.
            channelID = jc.CallStatic<string>("getMetaData", new object[] { getApplicationContext(),metaKey});
        }
        return channelID;
    }
    // Use this for initialization
    void Start()
    {

    }

    
    // Update is called once per frame
    void Update()
    {

    }
}
