/*
 * Store for progress and join records, marked as a PlayerPrefs repository bean.
 */
using Mmo.Data;

namespace RedLottery
{
    [PlayerPrefsRepositoryBean]
    public class UserQuestResultRepository : KeyValueRepository<UserQuest, long>
    {
    }
}
