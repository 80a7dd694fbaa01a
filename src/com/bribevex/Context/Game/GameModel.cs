namespace com.bribevex.Context.Game
{
    /// <summary>
    /// Model of the game-server commands (GameBaseCommand); it holds no data yet.
    /// </summary>
    public class GameModel
    {
    }
}
