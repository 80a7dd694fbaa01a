namespace com.bribevex.Context.Game.Tower
{
    // What a piggy-bank plan task counts; picks the task's icon.
    public enum TaskType
    {
        RECEIVE_VIDEO_MONEY,
        DO_WORK,
        PASS_LEVEL,
        USE_PROP,
    }
}
