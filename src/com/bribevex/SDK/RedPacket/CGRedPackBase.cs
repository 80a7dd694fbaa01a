using System.Text;
using com.bribevex.Common;
using com.bribevex.SDK.Http;
using UnityEngine;

namespace com.bribevex.SDK.RedPacket
{
    /// <summary>
    /// A request of the red-packet SDK: its public fields as JSON, posted to the connection's
    /// server with the action in the query; the reply comes back through NetworkManager under the
    /// action's name. The player is the SDK's own id (from redPackInfo, kept in PlayerPrefs).
    /// </summary>
    public class CGRedPackBase
    {
        protected string path;

        public string id;
        public string gamePackage;
        public long timestamp;

        protected CGRedPackBase(string path)
        {
            this.path = path;
            id = MessageManager.Instance.PlayerId ?? PlayerPrefs.GetString("PlayerId", "");
            gamePackage = MessageManager.Instance.GetFakerPackName();
            timestamp = MessageManager.GetTimeStamp();
        }

        public void SendMessage(int connection)
        {
            NetworkManager.SendMessage(ConnectManager.GetUrl(connection) + "?action=" + path, path, Encoding.UTF8.GetBytes(JsonUtility.ToJson(this)), 5000);
        }
    }
}
