namespace Mmo.Data
{
    /// <summary>
    /// Repository over a key-value store: CRUD, paging and sorting, and predicate queries.
    /// </summary>
    public interface IKeyValueRepository<T, ID> : IPagingAndSortingRepository<T, ID>, IQuerydslPredicateExecutor<T>
    {
    }
}
