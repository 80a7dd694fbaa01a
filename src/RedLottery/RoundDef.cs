/*
 * One lottery round from the lotteryRounds table: its time window within a day, its reward amount
 * and winner count, and funcParam0, which UserQuest reads as the progress required to join.
 */
using Mmo;
using Mmo.Data;

namespace RedLottery
{
    [Entity, JsonFileBag("Config/metadata-lottery"), KeySpace("lotteryRounds")]
    public class RoundDef
    {
        [Id] public int id { get; set; }
        public string name { get; set; }
        public string beginTimePart { get; set; }
        public string endTimePart { get; set; }
        public float rewardAmount { get; set; }
        public int rewardUserNumber { get; set; }
        public int funcParam0 { get; set; }

        public override string ToString()
        {
            return ObjectUtils.ToStringReflection(this);
        }
    }
}
