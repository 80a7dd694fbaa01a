namespace RedLottery
{
    /// <summary>
    /// CannotJoin is 0, the default, so an unset state reads as not joinable.
    /// </summary>
    public enum JoinButtonState
    {
        /// <summary>
        /// 不可加入
        /// </summary>
        CannotJoin,

        /// <summary>
        /// 可以加入
        /// </summary>
        CanJoin,

        /// <summary>
        /// 已加入
        /// </summary>
        Joined,
    }
}
