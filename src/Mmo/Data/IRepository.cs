namespace Mmo.Data
{
    /// <summary>
    /// Marker of a repository of T keyed by ID; factories read T and ID from it.
    /// </summary>
    public interface IRepository<T, ID>
    {
    }
}
