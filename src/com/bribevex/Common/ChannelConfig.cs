using System;

namespace com.bribevex.Common
{
    /// <summary>
    /// Distribution channel settings from Config/ChannelConfig.
    /// </summary>
    [Serializable]
    public class ChannelConfig : JsonData
    {
        public int EvmeRioThirdRegGameId;
    }
}
