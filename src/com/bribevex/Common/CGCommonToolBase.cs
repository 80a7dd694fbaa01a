/*
 * Defines signed requests to the activity tool server, whose base address comes from
 * ActivityModel.gameDetailData.ServerUrl rather than MessageManager.Url. SendMessage raises the
 * base UI block, posts the public fields as UTF-8 JSON to ServerUrl + "commonTool.htm?action=" +
 * path, and logs that same URL. The constructors here start the signed string with gamePackage and
 * identify the user by gameDetailData.UserId instead of the TowerModel player id.
 */
using System.Text;
using com.bribevex.Activity;
using com.bribevex.SDK.Http;
using UnityEngine;

namespace com.bribevex.Common
{
    public class CGCommonToolBase : CGBase
    {
        public override void SendMessage(int timeout = 5000)
        {
            base.SendMessage(timeout);

            // gameDetailData must already be filled when a request is built and sent, because both
            // UserId and the URL are read from it.
            NetworkManager.SendMessage(Singleton<ActivityModel>.Instance.gameDetailData.ServerUrl + "commonTool.htm?action=" + path, path, Encoding.UTF8.GetBytes(JsonUtility.ToJson(this)), timeout);
            Debug.Log(Singleton<ActivityModel>.Instance.gameDetailData.ServerUrl + "commonTool.htm?action=" + path);
        }
    }


    public class CGNewerAward : CGCommonToolBase
    {
        public string userId;
        public string gamePackage;
        public long timestamp;
        public string sign;

        public CGNewerAward()
        {
            this.path = "BEGINNER_DRAW_INFO";
            timestamp = MessageManager.GetTimeStamp();
            userId = Singleton<ActivityModel>.Instance.gameDetailData.UserId;
            gamePackage = Application.identifier;
            // The order is gamePackage, timestamp, userId, key. CGNewerAwardRecord uses the same
            // layout.
            var str = gamePackage + timestamp + userId + Md5Key;
            sign = MessageManager.GetMd5Sign(str);
        }
    }

    public class CGNewerAwardProgress : CGCommonToolBase
    {
        public string userId;
        public string gamePackage;
        public int taskId;
        public long timestamp;
        public string sign;

        public CGNewerAwardProgress(int taskId)
        {
            this.path = "BEGINNER_DRAW";
            userId = Singleton<ActivityModel>.Instance.gameDetailData.UserId;
            this.taskId = taskId;
            gamePackage = Application.identifier;
            timestamp = MessageManager.GetTimeStamp();
            // taskId goes between gamePackage and timestamp.
            var str = gamePackage + taskId + timestamp + userId + Md5Key;
            sign = MessageManager.GetMd5Sign(str);
        }
    }

    public class CGNewerAwardRecord : CGCommonToolBase
    {
        public string userId;
        public string gamePackage;
        public long timestamp;
        public string sign;

        public CGNewerAwardRecord()
        {
            this.path = "BEGINNER_DRAW_RECORD";
            userId = Singleton<ActivityModel>.Instance.gameDetailData.UserId;
            gamePackage = Application.identifier;
            timestamp = MessageManager.GetTimeStamp();
            var str = gamePackage + timestamp + userId + Md5Key;
            sign = MessageManager.GetMd5Sign(str);
        }
    }


    public class CGPhoneInit : CGCommonToolBase
    {
        public string redPackId;
        public string gamePackage;
        public int level;
        public long timestamp;
        public string sign;

        public CGPhoneInit(int _level)
        {
            this.path = "PHONE_INIT_V2";
            // The UserId value is sent under the field name redPackId.
            redPackId = Singleton<ActivityModel>.Instance.gameDetailData.UserId;
            gamePackage = Application.identifier;
            level = _level;
            timestamp = MessageManager.GetTimeStamp();
            // level comes before redPackId, and the timestamp comes last before the key.
            var str = gamePackage + level + redPackId + timestamp + Md5Key;
            sign = MessageManager.GetMd5Sign(str);
        }
    }


}
