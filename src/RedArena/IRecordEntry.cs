namespace RedArena
{
    /// <summary>
    /// A record shown in a defence list row.
    /// </summary>
    public interface IRecordEntry
    {
    }
}
