/*
 * Adds an injected, untyped message payload to the player command base.
 */
namespace com.bribevex.Context.Game.Player
{
    public abstract class PlayerBaseMessageHandleCommand : PlayerBaseCommand, IMessageHandleCommand
    {
        [Inject] public object MessageContent { get; set; }
    }
}
