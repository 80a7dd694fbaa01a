/// <summary>
/// Session counters of the player.
/// </summary>
public static class Player
{
    /// <summary>
    /// Red packets opened in this session (UICommand counts them; the gift panel reads them).
    /// </summary>
    public static int getTimes;
}
