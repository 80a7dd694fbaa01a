/*
 * Key-value repository of RoundDef entries, keyed by round id.
 */
using Mmo.Data;

namespace RedLottery
{
    [ResourcesRepositoryBean]
    public class RoundDefRepository : KeyValueRepository<RoundDef, int>
    {
    }
}
