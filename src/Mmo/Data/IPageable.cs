/*
 * Declares an ascending or descending sort Direction, and a paging request that exposes page
 * number, size, offset, sort, a paged flag and an Optional view.
 */
using Mmo.Util;

namespace Mmo.Data
{
    public enum Direction
    {
        ASC,
        DESC
    }

    public interface IPageable
    {
        int pageNo { get; }

        int pageSize { get; }

        long offset { get; }

        Sort sort { get; }

        Optional<IPageable> ToOptional();

        bool isPaged { get; }
    }
}
