/*
 * Winner entry with a user id and a whole-number reward amount, as built by LotteryManager. Its
 * ToString reflects properties for logs.
 */
using Mmo;

namespace RedLottery
{
    /// <summary>
    /// 中奖用户
    /// </summary>
    public class WinningUser
    {
        public int userId { get; set; }
        public int questRewardAmount { get; set; }

        public override string ToString()
        {
            return ObjectUtils.ToStringReflection(this);
        }
    }
}
