/*
 * Defines signed requests to the platform endpoint. SendMessage raises the base UI block and posts
 * the public fields as UTF-8 JSON to MessageManager.Instance.Url + "platform.htm?action=" + path.
 * The login request signs the code it is given, and the cash request signs the openid read from
 * TowerModel together with a charge id.
 */
using System.Text;
using com.bribevex.SDK.Http;
using UnityEngine;

namespace com.bribevex.Common
{
    public class CGWeChatBase : CGBase
    {
        public override void SendMessage(int timeout = 5000)
        {
            base.SendMessage(timeout);

            bool b = MessageManager.Instance.IsOpenLog;

            NetworkManager.SendMessage(MessageManager.Instance.Url + "platform.htm?action=" + path, path, Encoding.UTF8.GetBytes(JsonUtility.ToJson(this)), timeout);
        }
    }


    public class CGWeixinLogin : CGWeChatBase
    {
        public string code;
        public string gamePackage;
        public long timestamp;
        public string sign;

        public CGWeixinLogin(string code)
        {
            this.path = "juniorWeixinLogin";
            this.gamePackage = Application.identifier;
            this.code = code;
            this.timestamp = MessageManager.GetTimeStamp();
            // The order is gamePackage, code, timestamp, then the key.
            var str = this.gamePackage + code + this.timestamp + Md5Key;
            sign = MessageManager.GetMd5Sign(str);
        }
    }

    public class CGWeChatCash : CGWeChatBase
    {
        public string gamePackage;
        public string openid;
        public int chargeId;
        public long timestamp;
        public string sign;

        public CGWeChatCash(int _chargeId)
        {
            this.path = "juniorWeixinCash";
            this.gamePackage = Application.identifier;
            this.openid = Singleton<Context.Game.Tower.TowerModel>.Instance.GetOpenId();
            this.chargeId = _chargeId;
            this.timestamp = MessageManager.GetTimeStamp();
            // openid follows gamePackage, and chargeId comes before the timestamp.
            var str = this.gamePackage + this.openid + this.chargeId + this.timestamp + Md5Key;
            sign = MessageManager.GetMd5Sign(str);
        }
    }



}
