namespace com.bribevex.SDK.Http
{
    // One reply of the game server: the request's action name and the reply body.
    public class Message
    {
        public string Type;
        public byte[] Payload;
    }
}
