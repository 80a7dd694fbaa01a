/// <summary>
/// Declares a handler contract for MessageObj messages, and a context-key enum whose only entry is
/// a message dispatcher.
/// </summary>
public interface IMessageHandler{

	void handleMessage(MessageObj message);

}

public enum Ball2kContextKeys{

	MESSAGE_DISPATCHER

}
