/*
 * Lottery settings: an enabled flag under the red-lottery.enabled key, the PlayerPrefs key for the
 * user id, and the cap on history records.
 */
using Mmo;

namespace RedLottery
{
    [ConfigurationProperties]
    public class LotteryProperties
    {
        [Value(@"red-lottery.enabled")] public bool enabled;
        public static float GiveUpButtonShowDelayTime { get; set; } = 2f;
        public string userIdPrefsKey = "RedLottery.userId";
        public int meRecordCount = 6;
    }
}
