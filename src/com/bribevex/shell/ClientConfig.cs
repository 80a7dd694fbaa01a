using UnityEngine;
using com.bribevex.Common;

namespace com.bribevex.shell
{
    /// <summary>
    /// 客户端配置
    /// </summary>
    [System.Serializable]
    public class ClientConfig : JsonData
    {
        /// <summary>
        /// Public serializable fields are matched to config data by field name, so renaming a field
        /// loses the value stored under the old name.
        /// </summary>
        public int ChannelID;

        /// <summary>
        /// 开启调试
        /// </summary>
        public bool IsEnableDebug;
        /// <summary>
        /// Release模式下开启log
        /// </summary>
        public bool DebugLogInReleaseBuild;

        public string CDNServerBaseURL;
        public string DownloadServerBaseURL;
        public string UploadServerBaseURL;

        /// <summary>
        /// 基础分辨率
        /// </summary>
        public Vector2 DatumResolution;
        /// <summary>
        /// 最小点击间隔（单位：秒）。设置为0代表不需要屏蔽快速点击。
        /// </summary>
        public float MinClickInterval;
        /// <summary>
        /// 最大的滑动时间，单位秒
        /// </summary>
        public float ClickSwipeTimeSensitivity;

        /// <summary>
        /// 最大的滑动距离 单位像素
        /// </summary>
        public float ClickSwipeDistanceSensitivity;

    }
}
