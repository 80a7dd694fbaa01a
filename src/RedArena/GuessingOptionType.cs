namespace RedArena
{
    /// <summary>
    /// In this order each option beats the one before it, wrapping round. Stone (1) beats Scissors
    /// (0), and Scissors (0) beats Paper (2).
    /// </summary>
    public enum GuessingOptionType
    {
        /// <summary>
        /// 剪刀
        /// </summary>
        Scissors,

        /// <summary>
        /// 石头
        /// </summary>
        Stone,

        /// <summary>
        /// 布
        /// </summary>
        Paper,
    }
}
