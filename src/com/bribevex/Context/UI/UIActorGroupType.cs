namespace com.bribevex.Context.UI
{
    /// <summary>
    /// Kinds of TweenGroup a view plays together; End is the count.
    /// </summary>
    public enum UIActorGroupType
    {
        Default,
        End,
    }
}
