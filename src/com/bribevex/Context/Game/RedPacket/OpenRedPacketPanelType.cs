namespace com.bribevex.Context.Game.RedPacket
{
    /// <summary>
    /// The panel the red-packet screen starts on (its first show param).
    /// </summary>
    public enum OpenRedPacketPanelType
    {
        WaitOpenPanel,
        DropWaitOpenPanel,
        HaveOpenPanel,
        TipPanel,
        SubInfoPanel,
        RecordInfoPanel,
        FillInfoPanel,
        HaveOpenGetCashPanel,
    }
}
