
/*
 * Lifecycle of a lottery quest, with values in declaration order: NotStarted, Running, Finished.
 */
namespace RedLottery
{
    public enum QuestState
    {
        NotStarted,
        Running,
        Finished
    }
}
