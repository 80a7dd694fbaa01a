namespace RedArena
{
    /// <summary>
    /// Draw is 0, the default, so an unset result reads as a draw.
    /// </summary>
    public enum GuessingResult
    {
        /// <summary>
        /// 平
        /// </summary>
        Draw,

        /// <summary>
        /// 赢
        /// </summary>
        Win,

        /// <summary>
        /// 输
        /// </summary>
        Loss,
    }
}
