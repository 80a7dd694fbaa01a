namespace com.bribevex.Activity
{
    // Main-screen red packet of a passed level: as the video one, reported as a level packet.
    public class LevelRedPacket : VideoRedPacket
    {
        protected override OpenRedPacketType PacketType
        {
            get { return OpenRedPacketType.LevelRedPacket; }
        }
    }
}
