namespace com.bribevex.SDK.RedPacket
{
    /// <summary>
    /// Request of the red-packet SDK: the draw records.
    /// </summary>
    public class CGRedPackDrawRecord : CGRedPackBase
    {
        public CGRedPackDrawRecord() : base("redPackDrawRecord")
        {
        }
    }
}
