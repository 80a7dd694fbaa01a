/*
 * Flat holder for SDK callback JSON. JsonUtility fills public fields by matching key names, so any
 * key the native side omits keeps the default given here.
 */
using UnityEngine;

/// <summary>
/// data key-value
/// </summary>
public class SDKData
{
    public SDKData()
    {

    }
    public string action;
    /// <summary>
    /// A payload with no result key leaves this at 0, which both callback handlers treat as
    /// success.
    /// </summary>
    public int result;
    public string userId;
    public string token;
    public string platform;
    public string orderId;
    public string productName;
    public string channelUserId;
    public string version;
    public string ip;
    public int gold;
    public string text;
    public string ChargeID;
    public string appid;
    public string openid;
    public string pfkey;
    public string pf;
    public string paykey;
    public string type;
    public string amt;
    public string billno;
    public string cpInfo;
    public string key;
    public string value;
    public string nickName;
    public string avatar;
    public string accessToken;
    public string payToken;
    public string flag;
    /// <summary>
    /// Defaults to "0" when the payload has no rotate key.
    /// </summary>
    public string rotate = "0";
    public string code;
}
