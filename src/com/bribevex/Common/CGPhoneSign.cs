namespace com.bribevex.Common
{
    /// <summary>
    /// PHONE_SIGN_V2: the fields and signature of CGPhoneInit.
    /// </summary>
    public class CGPhoneSign : CGPhoneInit
    {
        public CGPhoneSign(int _level) : base(_level)
        {
            this.path = "PHONE_SIGN_V2";
        }
    }
}
