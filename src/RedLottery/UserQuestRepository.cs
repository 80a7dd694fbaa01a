/*
 * In-memory store that LotteryManager refills with today's quests on every load.
 */
using Mmo.Data;

namespace RedLottery
{
    [InMemRepositoryBean]
    public class UserQuestRepository : KeyValueRepository<UserQuest, long>
    {
    }
}
