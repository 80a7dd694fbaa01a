using System;

namespace com.bribevex.Common
{
    // Reply to LEGAL_MONEY: the pocket money (LingHua) in hundredths of a yuan.
    [Serializable]
    public class GCLegalMoney : GCBase
    {
        public long legalMoney;
    }
}
