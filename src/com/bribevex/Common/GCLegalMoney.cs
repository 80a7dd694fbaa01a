using System;

namespace com.bribevex.Common
{
    /// <summary>
    /// Reply to LEGAL_MONEY: the pocket money (LingHua) in hundredths of a yuan.
    /// </summary>
    [Serializable]
    public class GCLegalMoney : GCBase
    {
        public long legalMoney;
    }
}
