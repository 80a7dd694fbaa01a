namespace com.bribevex.SDK.RedPacket
{
    public class CGRedPackDrawRecord : CGRedPackBase
    {
        public CGRedPackDrawRecord() : base("redPackDrawRecord")
        {
        }
    }
}
