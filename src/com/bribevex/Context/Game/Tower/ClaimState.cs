namespace com.bribevex.Context.Game.Tower
{
    /// <summary>
    /// Which claim buttons the ClaimItem pop-up offers. HasClaimed (0) shows only the "claimed"
    /// button; every other state also shows the single claim.
    /// </summary>
    public enum ClaimState
    {
        HasClaimed,
        OnlySingleRate,
        DoubleRate,
        AirDropDouble,
        FiveRate,
        TenRate,
    }
}
