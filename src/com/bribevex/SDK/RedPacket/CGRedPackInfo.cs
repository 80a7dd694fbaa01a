namespace com.bribevex.SDK.RedPacket
{
    public class CGRedPackInfo : CGRedPackBase
    {
        public CGRedPackInfo() : base("redPackInfo")
        {
        }
    }
}
