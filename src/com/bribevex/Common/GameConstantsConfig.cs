/*
 * Holds activity and reward constants filled by JsonData.Load, which maps each key of the JSON
 * file onto the public field of the same name; a key absent from the file, or a missing file,
 * leaves that field at 0.
 */
using System;

namespace com.bribevex.Common
{
    /// <summary>
    /// Activity and reward constants from Config/GameConstantsConfig.
    /// </summary>
    [Serializable]
    public class GameConstantsConfig : JsonData
    {
        public int PHONE_FRAGMENT_EXCHANGE_MAX_NUM;
        public int RED_PACKET_FRAGMENT_EXCHANGE_MAX_NUM;
        public int PHONE_COIN;
        public int PHONE_EVERYDAY_VIDEO_CHANCE_NUM_MAX;
        public int PHONE_EVERYDAY_OPEN_RED_PACKET_NUM;
        public int PHONE_UP_EVERYDAY_GAIN_CHANCE_NUM_MAX;
        public int PHONE_EVERYDAY_FREE_CHANCE_NUM;
        /// <summary>
        /// In hundredths of a yuan.
        /// </summary>
        public int ACT_RED_PACKET_CASH_MONEY_MAX;
        public int MORE_COIN_TIME_LIMIT;
        public int DROP_COIN_MIN;
        public int DROP_COIN_MAX;
        public int GET_COIN;
    }
}
