using System;
using com.bribevex.Context.UI;

namespace com.bribevex.Common
{
    /// <summary>
    /// Settings read from Resources/Config: the app's (static AppInfoConfig), the game constants,
    /// the channel and the per-screen UI data.
    /// </summary>
    public class ConfigManager
    {
        /// <summary>
        /// App and build switches from Config/AppInfoConfig, and the game server's address.
        /// </summary>
        public static class AppInfoConfig
        {
            [Serializable]
            private class Values : JsonData
            {
                public bool IsNextVersion;
                public float AppRedTime = 30f;
                public bool IsShowLingHua;
                public string AppFValue = "";
            }

            private const string DefaultServerBaseURL = "http://127.0.0.1:8765/";
            private static Values _values;

            private static Values Data => _values ?? (_values = JsonData.Load<Values>("Config/AppInfoConfig"));

            /// <summary>
            /// The GAME_SERVER_URL setting (environment), else the default address. Always ends
            /// with '/', as the request paths are appended to it.
            /// </summary>
            public static string ServerBaseURL
            {
                get
                {
                    string url = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
                    if (string.IsNullOrEmpty(url))
                    {
                        return DefaultServerBaseURL;
                    }
                    return url.EndsWith("/") ? url : url + "/";
                }
            }

            /// <summary>
            /// Review build: the money features (red packets, ads, loading bar) are hidden.
            /// </summary>
            public static bool IsNextVersion()
            {
                return Data.IsNextVersion;
            }

            /// <summary>
            /// Seconds between red packets of the red-packet SDK.
            /// </summary>
            public static float GetAppRedTime()
            {
                return Data.AppRedTime;
            }

            public static bool GetIsShowLingHua()
            {
                return Data.IsShowLingHua;
            }

            public static string GetAppFValue()
            {
                return Data.AppFValue;
            }
        }

        public GameConstantsConfig GameConstantsConfig { get; private set; }

        public ChannelConfig ChannelConfig { get; private set; }

        public UIConfig UIConfig { get; private set; }

        public ConfigManager()
        {
            GameConstantsConfig = JsonData.Load<GameConstantsConfig>("Config/GameConstantsConfig");
            ChannelConfig = JsonData.Load<ChannelConfig>("Config/ChannelConfig");
            UIConfig = new UIConfig();
            // Config/UIConfig is an array of UIData rows, keyed here by their UIName.
            string text = JsonData.ReadText("Config/UIConfig");
            if (text != null)
            {
                foreach (UIConfig.UIData data in LitJson.JsonMapper.ToObject<UIConfig.UIData[]>(text))
                {
                    UIConfig.Add(data);
                }
                UIConfig.Check();
            }
        }
    }
}
