namespace com.bribevex.Activity
{
    /// <summary>
    /// Main-screen red packet of a passed level: as the video one, reported as a level packet.
    /// </summary>
    public class LevelRedPacket : VideoRedPacket
    {
        protected override OpenRedPacketType PacketType
        {
            get { return OpenRedPacketType.LevelRedPacket; }
        }
    }
}
