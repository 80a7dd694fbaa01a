using com.bribevex.Activity;
using UnityEngine;

namespace com.bribevex.Common
{
    // PHONE_DRAW_V2, signed like CGPhoneInit.
    public class CGPhoneDraw : CGCommonToolBase
    {
        public string redPackId;
        public string gamePackage;
        public int level;
        public long timestamp;
        public string sign;

        public CGPhoneDraw(int _level)
        {
            this.path = "PHONE_DRAW_V2";
            redPackId = Singleton<ActivityModel>.Instance.gameDetailData.UserId;
            gamePackage = Application.identifier;
            level = _level;
            timestamp = MessageManager.GetTimeStamp();
            var str = gamePackage + level + redPackId + timestamp + Md5Key;
            sign = MessageManager.GetMd5Sign(str);
        }
    }
}
