using System;

namespace com.bribevex.Common
{
    /// <summary>
    /// Reply to juniorWeixinLogin: the WeChat profile and the game's player id for the login code.
    /// </summary>
    [Serializable]
    public class GCWeixinLogin : GCBase
    {
        public bool success;
        public bool userInfoReqSuccess;
        public string openid;
        public string access_token;
        public string avatar;
        public string nickName;
        public string playerId;
    }
}
