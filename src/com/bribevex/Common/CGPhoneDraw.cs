namespace com.bribevex.Common
{
    /// <summary>
    /// PHONE_DRAW_V2: the fields and signature of CGPhoneInit.
    /// </summary>
    public class CGPhoneDraw : CGPhoneInit
    {
        public CGPhoneDraw(int _level) : base(_level)
        {
            this.path = "PHONE_DRAW_V2";
        }
    }
}
