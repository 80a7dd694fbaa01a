namespace com.bribevex.Context.Game.Tower
{
    /// <summary>
    /// What a piggy-bank plan task counts; picks the task's icon.
    /// </summary>
    public enum TaskType
    {
        RECEIVE_VIDEO_MONEY,
        DO_WORK,
        PASS_LEVEL,
        USE_PROP,
    }
}
