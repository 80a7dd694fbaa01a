/// <summary>
/// Session counters of the player.
/// </summary>
public static class Player
{
    /// <summary>
    /// Red packets opened in this session (UICommand counts them; the new menu offers the daily
    /// lottery welcome from the second on).
    /// </summary>
    public static int getTimes;
}
