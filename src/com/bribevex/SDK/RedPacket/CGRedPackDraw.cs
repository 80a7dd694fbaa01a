namespace com.bribevex.SDK.RedPacket
{
    /// <summary>
    /// A withdrawal of amount cents to the Alipay account given.
    /// </summary>
    public class CGRedPackDraw : CGRedPackBase
    {
        public int amount;
        public string alipayAccount;
        public string realName;
        public string mobilePhone;

        public CGRedPackDraw(int amount, string alipayAccount, string realName, string mobilePhone) : base("redPackDraw")
        {
            this.amount = amount;
            this.alipayAccount = alipayAccount;
            this.realName = realName;
            this.mobilePhone = mobilePhone;
        }
    }
}
