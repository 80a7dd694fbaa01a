using System.Collections.Generic;

namespace Mmo.Data
{
    /// <summary>
    /// The paged method is spelled findAll in lower case. It is a separate member from FindAll, not
    /// an overload, so call sites must match that casing.
    /// </summary>
    public interface IPagingAndSortingRepository<T, ID> : ICrudRepository<T, ID>, IRepository<T, ID> {
 
  /**
   * Returns all entities sorted by the given options.
   * 
   * @param sort
   * @return all entities sorted by the given options
   */
 
  IEnumerable<T> FindAll(Sort sort);

  /**
   * Returns a {@link Page} of entities meeting the paging restriction provided in the {@code Pageable} object.
   *
   * @param pageable
   * @return a page of entities
   */
  IPage<T> findAll(IPageable pageable);
}
}
