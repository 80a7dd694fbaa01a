namespace com.bribevex.ChannelSDK
{
    /// <summary>
    /// Kind of money a withdrawal report is about; the report text is the name followed by the amount.
    /// </summary>
    public enum CashOutType
    {
        REDMONEY,
        LINGHUAQIAN,
        PIGGY_BANK
    }
}
