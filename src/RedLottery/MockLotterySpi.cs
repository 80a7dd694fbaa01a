/*
 * Provides a user id from PlayerPrefs, creating and storing one on first use so later calls return
 * the same value.
 */
using UnityEngine;

namespace RedLottery
{
    public class MockLotterySpi : ILotterySpi
    {
        [Inject] public LotteryProperties LotteryProperties { private get; set; }


        public object GetUserId()
        {
            var userId = PlayerPrefs.GetString(LotteryProperties.userIdPrefsKey);
            if (string.IsNullOrWhiteSpace(userId))
            {
                // Range excludes its integer maximum, giving ids from T10000 to T99998.
                userId = "T" + Random.Range(10000, 99999);
                PlayerPrefs.SetString(LotteryProperties.userIdPrefsKey, userId);
            }

            return userId;
        }
    }
}
