/*
 * Defines signed requests to the main game server. Each constructor sets path to the action name
 * and fills in the player id from TowerModel, a timestamp, the app identifier and any arguments.
 * It then joins chosen fields and Md5Key with no separators and stores MessageManager.GetMd5Sign
 * of that string in sign. SendMessage raises the base UI block, serializes the object's public
 * fields to UTF-8 JSON with JsonUtility and posts the result to MessageManager.Instance.Url +
 * "junior.htm?action=" + path. The timestamp and sign are fixed at construction, so a request
 * reflects when it was built, not when it is sent.
 */
using System.Text;
using com.bribevex.SDK.Http;
using UnityEngine;

namespace com.bribevex.Common
{
    public class CGCommonBase : CGBase
    {
        public override void SendMessage(int timeout = 5000)
        {
            // The base call runs first, so the raycast block is raised before the request goes
            // out.
            base.SendMessage(timeout);

            bool b = MessageManager.Instance.IsOpenLog;

            // JsonUtility writes only public fields, so the protected path and Md5Key stay out of
            // the body while playerId, timestamp, sign and the rest go in. path is passed both in
            // the URL query and as the second argument.
            NetworkManager.SendMessage(MessageManager.Instance.Url + "junior.htm?action=" + path, path, Encoding.UTF8.GetBytes(JsonUtility.ToJson(this)), timeout);
        }

    }

    public class CGPlayerLogin : CGCommonBase
    {
        public string playerId;
        public long timestamp;
        public string sign;
        public string gamePackage;
        public CGPlayerLogin()
        {
            this.path = "LOGIN";
            this.playerId = Singleton<Context.Game.Tower.TowerModel>.Instance.GetPlayerID();
            this.timestamp = MessageManager.GetTimeStamp();
            this.gamePackage = Application.identifier;
            // The fields are joined in the order playerId, timestamp, gamePackage, key. For
            // example, id "p1", timestamp 1000 and package "a.b" give "p11000a.b" followed by the
            // key.
            var str = this.playerId + this.timestamp + this.gamePackage + Md5Key;
            sign = MessageManager.GetMd5Sign(str);
        }
    }

    public class CGSevenDaySign : CGCommonBase
    {
        public string playerId;
        public int signType;
        public long timestamp;
        public string sign;
        public string gamePackage;
        public CGSevenDaySign(int _signType)
        {
            this.path = "SIGN";
            this.playerId = Singleton<Context.Game.Tower.TowerModel>.Instance.GetPlayerID();
            this.signType = _signType;
            this.timestamp = MessageManager.GetTimeStamp();
            this.gamePackage = Application.identifier;
            // signType sits between playerId and timestamp. Numbers become decimal text with no
            // separator between fields, so changing the order changes the sign.
            var str = this.playerId + this.signType + this.timestamp + this.gamePackage + Md5Key;
            sign = MessageManager.GetMd5Sign(str);
        }
    }

    public class CGSignReward : CGCommonBase
    {
        public string playerId;
        public int rewardId;
        public long timestamp;
        public string sign;
        public string gamePackage;
        public CGSignReward(int _rewardId)
        {
            this.path = "SIGN_REWARD";
            this.playerId = Singleton<Context.Game.Tower.TowerModel>.Instance.GetPlayerID();
            this.rewardId = _rewardId;
            this.timestamp = MessageManager.GetTimeStamp();
            this.gamePackage = Application.identifier;
            // Uses the same layout as the SIGN request, with rewardId in the signType position.
            var str = this.playerId + this.rewardId + this.timestamp + this.gamePackage + Md5Key;
            sign = MessageManager.GetMd5Sign(str);
        }
    }


    public class CGLevelUp : CGCommonBase
    {
        public string playerId;
        public int grade;
        public long timestamp;
        public string sign;
        public string gamePackage;
        public CGLevelUp()
        {
            this.path = "UPGRADE";
            this.playerId = Singleton<Context.Game.Tower.TowerModel>.Instance.GetPlayerID();
            // The grade is read from Model.instance.GetMission with an empty string argument.
            this.grade = Model.instance.GetMission("");
            this.timestamp = MessageManager.GetTimeStamp();
            this.gamePackage = Application.identifier;
            // grade comes first, before playerId. Because an int is added to a string, the whole
            // expression is string concatenation from the first operator onward.
            var str = this.grade + this.playerId + this.timestamp + this.gamePackage + Md5Key;
            sign = MessageManager.GetMd5Sign(str);
        }
    }

    public class CGClientData : CGCommonBase
    {
        public string playerId;
        public string data;
        public long timestamp;
        public string sign;
        public string gamePackage;
        public CGClientData(string _data)
        {
            this.path = "CLIENT_DATA";
            this.playerId = Singleton<Context.Game.Tower.TowerModel>.Instance.GetPlayerID();
            this.data = _data;
            this.timestamp = MessageManager.GetTimeStamp();
            this.gamePackage = Application.identifier;
            // The raw data string leads the signed text, so all of its content affects the sign.
            var str = this.data + this.playerId + this.timestamp + this.gamePackage + Md5Key;
            sign = MessageManager.GetMd5Sign(str);
        }
    }

    public class CGWalletFreeReward : CGCommonBase
    {
        public string playerId;
        public long timestamp;
        public string sign;
        public string gamePackage;
        public CGWalletFreeReward()
        {
            this.path = "PAPER_MONEY_FREE";
            this.playerId = Singleton<Context.Game.Tower.TowerModel>.Instance.GetPlayerID();
            this.timestamp = MessageManager.GetTimeStamp();
            this.gamePackage = Application.identifier;
            var str = this.playerId + this.timestamp + this.gamePackage + Md5Key;
            sign = MessageManager.GetMd5Sign(str);
        }
    }


    public class CGVideo : CGCommonBase
    {
        public string playerId;
        /// <summary>
        /// JsonUtility writes this enum as its integer value, while the sign below uses its name
        /// through ToString.
        /// </summary>
        public Context.Game.Tower.VideoType type;
        public int taskId;
        public long timestamp;
        public string sign;
        public string gamePackage;
        public CGVideo(Context.Game.Tower.VideoType _videoType, int _taskId)
        {
            this.path = "VIDEO";
            this.playerId = Singleton<Context.Game.Tower.TowerModel>.Instance.GetPlayerID();
            this.type = _videoType;
            this.taskId = _taskId;
            this.timestamp = MessageManager.GetTimeStamp();
            this.gamePackage = Application.identifier;
            // type is signed after timestamp and before gamePackage, which differs from the field
            // order in the JSON body.
            var str = this.playerId + this.taskId + this.timestamp + this.type.ToString() + this.gamePackage + Md5Key;
            sign = MessageManager.GetMd5Sign(str);
        }
    }

    public class CGStartWork : CGCommonBase
    {
        public string playerId;
        public int taskId;
        public long timestamp;
        public string sign;
        public string gamePackage;
        public CGStartWork(int _taskId)
        {
            this.path = "TASK_WORK";
            this.playerId = Singleton<Context.Game.Tower.TowerModel>.Instance.GetPlayerID();
            this.taskId = _taskId;
            this.timestamp = MessageManager.GetTimeStamp();
            this.gamePackage = Application.identifier;
            var str = this.playerId + this.taskId + this.timestamp + this.gamePackage + Md5Key;
            sign = MessageManager.GetMd5Sign(str);
        }
    }

    public class CGWorkOrPlanReward : CGCommonBase
    {
        public string playerId;
        public int taskId;
        public long timestamp;
        public string sign;
        public string gamePackage;
        public CGWorkOrPlanReward(int _taskId)
        {
            // Uses the same signed layout as TASK_WORK. Only the action name differs.
            this.path = "TASK_REWARD";
            this.playerId = Singleton<Context.Game.Tower.TowerModel>.Instance.GetPlayerID();
            this.taskId = _taskId;
            this.timestamp = MessageManager.GetTimeStamp();
            this.gamePackage = Application.identifier;
            var str = this.playerId + this.taskId + this.timestamp + this.gamePackage + Md5Key;
            sign = MessageManager.GetMd5Sign(str);
        }
    }

    public class CGGetRedCoinWay : CGCommonBase
    {
        public string playerId;
        public long coin;
        public string reason;
        public long timestamp;
        public string sign;
        public string gamePackage;
        public CGGetRedCoinWay(long _coin, string _reason)
        {
            this.path = "RED_PACK_COIN";
            this.playerId = Singleton<Context.Game.Tower.TowerModel>.Instance.GetPlayerID();
            this.coin = _coin;
            this.reason = _reason;
            this.timestamp = MessageManager.GetTimeStamp();
            this.gamePackage = Application.identifier;
            // coin leads, followed by playerId and the free-text reason. Adding a long to a string
            // makes the sum a string from the first operator onward.
            var str = this.coin + this.playerId + this.reason + this.timestamp + this.gamePackage + Md5Key;
            sign = MessageManager.GetMd5Sign(str);
        }
    }


    public class CGGetRedCoinRecord : CGCommonBase
    {
        public string playerId;
        public long timestamp;
        public string sign;
        public string gamePackage;
        public CGGetRedCoinRecord()
        {
            this.path = "RED_PACK_COIN_RECORD";
            this.playerId = Singleton<Context.Game.Tower.TowerModel>.Instance.GetPlayerID();
            this.timestamp = MessageManager.GetTimeStamp();
            this.gamePackage = Application.identifier;
            // This request carries no payload beyond identity, so its sign uses the same layout as
            // LOGIN.
            var str = this.playerId + this.timestamp + this.gamePackage + Md5Key;
            sign = MessageManager.GetMd5Sign(str);
        }
    }


    public class CGUseBomb : CGCommonBase
    {
        public string playerId;
        public long timestamp;
        public string sign;
        public string gamePackage;
        public CGUseBomb()
        {
            this.path = "USE_WELFARE";
            this.playerId = Singleton<Context.Game.Tower.TowerModel>.Instance.GetPlayerID();
            this.timestamp = MessageManager.GetTimeStamp();
            this.gamePackage = Application.identifier;
            // Signs only playerId, timestamp and gamePackage, like LOGIN.
            var str = this.playerId + this.timestamp + this.gamePackage + Md5Key;
            sign = MessageManager.GetMd5Sign(str);
        }
    }

    public class CGLegalMoney : CGCommonBase
    {
        public string playerId;
        public long timestamp;
        public string sign;
        public string gamePackage;
        public CGLegalMoney()
        {
            this.path = "LEGAL_MONEY";
            this.playerId = Singleton<Context.Game.Tower.TowerModel>.Instance.GetPlayerID();
            this.timestamp = MessageManager.GetTimeStamp();
            this.gamePackage = Application.identifier;
            // Signs only playerId, timestamp and gamePackage, like LOGIN.
            var str = this.playerId + this.timestamp + this.gamePackage + Md5Key;
            sign = MessageManager.GetMd5Sign(str);
        }
    }

}
