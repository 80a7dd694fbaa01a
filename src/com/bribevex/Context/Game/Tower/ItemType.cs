namespace com.bribevex.Context.Game.Tower
{
    /// <summary>
    /// A reward's kind. The number is the itemId of the turntable table (1 gold, 2 red packet,
    /// 3 free tank); the name is the text key of the claim title.
    /// </summary>
    public enum ItemType
    {
        EMPTY,
        GOLD,
        REDPACKET,
        FREETANK,
        RED_PACK_CHIP,
        PHONE_CHIP,
    }
}
