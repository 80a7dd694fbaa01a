/*
 * Key-value repository of NpcDef entries, keyed by their int id.
 */
using Mmo.Data;

namespace RedLottery
{
    [ResourcesRepositoryBean]
    public class NpcDefRepository : KeyValueRepository<NpcDef, int>
    {
    }
}
