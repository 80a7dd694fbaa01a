/*
 * Connects iOS SDK events to the game. loginVerify collects login fields into a map, turns them
 * into a query string with paramBuilder and sends a blocking GET request to the login server. On
 * an "ok" reply it builds a login JSON string and passes it through OnSDKCallBack to
 * AllIOSSDKCallBack. onExit asks the player to confirm before quitting, and onPauseGame and
 * onResumeGame stop and restart the game clock through Time.timeScale.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Text;
using System.IO;
using System.Net;
using com.bribevex.ChannelSDK;
using com.bribevex.Common;
using static com.bribevex.Context.UI.OpenUICommand;
using com.bribevex.Context.UI;
using com.bribevex.Context;

public class IOSCallBack
{
    private const string server = "https://login.example:61821/supertank/";
    string _loginVerifyURL = server + "/login";
    public void OnSDKCallBack(string result)
    {
        // Passes the raw result string on unchanged, so any parsing is left to AllIOSSDKCallBack.
        AllIOSSDKCallBack.OnSDKCallBack(result);
    }

    public static void OnLogin()
    {
        // Returns early while AllIOSSDKManager reports it is not initialised.
        if (false == AllIOSSDKManager.IsInit)
        {
            return;
        }
    }

    /**
	验证
	*/
    void loginVerify(string code,string token,string uid)
    {
        string param = "";
        // The server clock supplies the timestamp parameter, not the device clock.
        long timestamp = com.bribevex.ManagerMediator.SystemTimeManager.ServerTime;
        Dictionary<string, string> map = new Dictionary<string, string>();
        map.Add("platform", "quicksdk");
        map.Add("token", token);
        map.Add("pid", code);
        map.Add("f", ConfigManager.AppInfoConfig.GetAppFValue());
        map.Add("timestamp", timestamp.ToString());
        map.Add("gameid", com.bribevex.ManagerMediator.ConfigManager.ChannelConfig.EvmeRioThirdRegGameId.ToString());
        map.Add("uid", uid); 
        // Sent with an empty value, so the query gets "channel_code=" with nothing after it.
        map.Add("channel_code", "");
        param = paramBuilder(map);
        try
        {
            string loginVerifyURL = _loginVerifyURL + param;
            LogManager.LogWarning("php sdk", "loginVerify:" + _loginVerifyURL);
            // 创建Web访问对象
            HttpWebRequest wReq = (HttpWebRequest)WebRequest.Create(loginVerifyURL);
            // 提交请求
            wReq.Method = "GET";
            wReq.ContentType = "text/html;charset=UTF-8";
            // GetResponse blocks the calling thread until the server replies, and it throws for
            // error HTTP statuses, which the catch below handles.
            HttpWebResponse wResp = (HttpWebResponse)wReq.GetResponse();
            Stream s = wResp.GetResponseStream();
            // 读取服务器返回信息
            StreamReader sr = new StreamReader(s, Encoding.GetEncoding("utf-8"));
            //使用指定的编码
            string jsonData = sr.ReadToEnd();
            sr.Close();
            s.Close();
            LogManager.LogWarning("sdkloginVerify,jsonData", jsonData);
            // The reply is expected as colon-separated fields, and the first field must be "ok".
            string[] split = jsonData.Split(':');
            if (split[0].Equals("ok"))
            {
                // The fields are copied into the JSON unescaped; for example "ok:a:c:u:t" gives
                // channelUserId "c", userId "u" and token "t", and the second field is not read.
                string result = "{\"result\":true,\"action\":\"login\", \"channelUserId\":\"" + split[2] + "\", \"userId\":\"" + split[3] + "\", \"token\":\"" + split[4] + "\", \"platform\":\"quick\"}";
                OnSDKCallBack(result);
            }
        }
        catch (Exception ex)
        {
            // Network errors, error statuses and replies with too few fields all end here and are
            // only logged, so no login callback is sent.
            LogManager.LogError("login error", ex);
        }
    }
    private string paramBuilder(Dictionary<string, string> dic)
    {
        // Every pair is added as "key=value&" after a leading "?", and the trailing character is
        // then cut off. For example, {a:1, b:2} becomes "?a=1&b=2&" and then "?a=1&b=2". An empty
        // map gives "?" trimmed to "". Values are added as they are, with no URL encoding.
        string paramStr = "?";
        foreach (string key in dic.Keys){
            string keyValue = dic[key];
            paramStr += key + "=" + keyValue + "&";
        }
        paramStr = paramStr.Substring(0, paramStr.Length - 1);
        return paramStr;
    }
    public static void OnLogout()
    {
    }

    #region SDK 充值
    static string PRODUCT_CODE = "YOUR_PRODUCT_CODE";
    // 充值
    /// <summary>
    /// 充值 支付
    /// </summary>
    /// <param name="orderID">订单</param>
    /// <param name="productName">产品名称</param>
    /// <param name="zoneId">游戏服ID</param>
    /// <param name="roleId">游戏角色ID</param>
    /// <param name="productPrice">产品价格</param>
    /// <param name="CallBackInfo">充值状态返回时需要携带的参数</param>
    /// <param name="productId">产品ID</param>
    /// <param name="roleName">角色名称</param>
    /// <param name="roleLevel">角色等级</param>
    /// <param name="coinBalance">游戏角色当前拥有的货币量</param>
    /// <param name="userVipLevel">当前VIP等级</param>
    /// <param name="userGang">工会名称</param>
    /// <param name="zoneName">服务器名称</param>
    /// <param name="count">购买数量</param>
    /// <param name="roleCreateTime">角色创建时间</param>
    public static void OnIAP(string orderID, string productName, string zoneId, string roleId,
        string productPrice, string CallBackInfo, string productId = "0", string roleName = "0", string roleLevel = "0", string coinBalance = "0", string userVipLevel = "0", string userGang = "0", string zoneName = "", string count = "", string roleCreateTime = "0")
    {
    }
    #endregion


    public static void UpdateRole(string roleId = "0", string roleName = "0", string roleLevel = "0", string zoneId = "0", string zoneName = "0", string userGang = "", string userBalances = "0", string userVipLevel = "0", string roleCreateTime = "0", string userGangId = "", string rolePower = "")
    {
    }

    public static void OnCreatRole(string roleId = "0", string roleName = "0", string roleLevel = "0", string zoneId = "0", string zoneName = "0", string userGang = "", string userBalances = "0", string userVipLevel = "0", string roleCreateTime = "0", string userGangId = "", string rolePower = "")
    {
    }

    public static void OnEnterGame(string roleId = "0", string roleName = "0", string roleLevel = "0", string zoneId = "0", string zoneName = "0", string userGang = "", string userBalances = "0", string userVipLevel = "0", string roleCreateTime = "0", string userGangId = "", string rolePower = "")
    {
    }

    public void onExit()
    {
       // The same enum value picks the table row for the dialog text and also sets the message box
       // type.
       var id = (int)MessageBoxDictType.ExitTishi;
       var tbl = com.bribevex.ManagerMediator.DataManager.GetTableData<TableTemplateMessageBox>(id);
       // Confirming quits the application. Cancel is shown with a countdown, and closing that way
       // leaves the game running.
       Singleton<UISignalManager>.Instance.OpenMessageBoxSignal.Dispatch(
           new OpenMessageBoxCommand.CommandParam((MessageBoxDictType)id, 
            confirmMethod: () =>
             Application.Quit()
            , title : tbl.Title
            , content : tbl.Content1
            , warningContent : tbl.WarningContent
            , confirmText : tbl.ConfirmText
            , cancelText : tbl.CancelText
            , showCancelCountDown: true));
       
    }

    public void onPauseGame()
    {
        // A scale of zero stops everything driven by scaled time, such as physics and
        // Time.deltaTime, while unscaled time keeps running.
        Time.timeScale = 0;
    }

    public void onResumeGame()
    {
        // Sets the scale back to normal speed, 1, whatever value it had before the pause.
        Time.timeScale = 1;
    }
}
