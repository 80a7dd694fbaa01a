namespace com.bribevex.SDK.Http
{
    /// <summary>
    /// One reply of the game server: the request's action name and the reply body.
    /// </summary>
    public class Message
    {
        public string Type;
        public byte[] Payload;
    }
}
