using System.Collections.Generic;

namespace Mmo.Data
{
    /// <summary>
    /// One page of a query result (Page&lt;T&gt; holds the content and the paging facts).
    /// </summary>
    public interface IPage<T>
    {
        IList<T> content { get; }

        long totalElements { get; }
    }
}
