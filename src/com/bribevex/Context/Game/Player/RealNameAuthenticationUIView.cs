namespace com.bribevex.Context.Game.Player
{
    /// <summary>
    /// Real-name authentication screen.
    /// </summary>
    public class RealNameAuthenticationUIView : PlayerBaseUIView
    {
    }
}
