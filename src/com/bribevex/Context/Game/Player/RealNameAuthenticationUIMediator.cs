namespace com.bribevex.Context.Game.Player
{
    /// <summary>
    /// Mediator of the real-name authentication screen.
    /// </summary>
    public class RealNameAuthenticationUIMediator : PlayerBaseUIMediator
    {
        [Inject]
        public RealNameAuthenticationUIView View { get; set; }
    }
}
