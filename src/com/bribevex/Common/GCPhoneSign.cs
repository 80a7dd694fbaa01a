using System;

namespace com.bribevex.Common
{
    /// <summary>
    /// Reply to PHONE_SIGN_V2: the phone-chip state after today's sign-in.
    /// </summary>
    [Serializable]
    public class GCPhoneSign : GCPhoneInit
    {
    }
}
