namespace com.bribevex.Context.Game
{
    /// <summary>
    /// Marks a command run for a server message; each one has the message injected as its
    /// MessageContent.
    /// </summary>
    public interface IMessageHandleCommand
    {
    }
}
