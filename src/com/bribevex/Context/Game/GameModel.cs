namespace com.bribevex.Context.Game
{
    /// <summary>
    /// Model of the game-server commands (GameBaseCommand).
    /// </summary>
    public class GameModel
    {
    }
}
