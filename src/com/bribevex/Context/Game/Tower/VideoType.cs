namespace com.bribevex.Context.Game.Tower
{
    /// <summary>
    /// What a rewarded video was watched for; CGVideo sends it to the server as its number.
    /// </summary>
    public enum VideoType
    {
        NORMAL,
        TASK,
        PAPER_MONEY_VIDEO,
        PAPER_MONEY_FREE_VIDEO,
    }
}
