namespace com.bribevex.Context.Game.RedPacket
{
    // The panel the red-packet screen starts on (its first show param).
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
