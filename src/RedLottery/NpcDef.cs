/*
 * Configuration entity for a lottery NPC, read from the lotteryNpcs table of the lottery metadata,
 * with a reflective ToString used for logging.
 */
using Mmo;
using Mmo.Data;

namespace RedLottery
{
    [Entity, JsonFileBag("Config/metadata-lottery"), KeySpace("lotteryNpcs")]
    public class NpcDef
    {
        [Id] public int id { get; set; }
        public string name { get; set; }

        public override string ToString()
        {
            return ObjectUtils.ToStringReflection(this);
        }
    }
}
