using System;
using System.Collections.Generic;
using System.Linq;
using Mmo.Util;

namespace Mmo.Data
{
    /// Basic Pageable implementation.
    [Serializable]
    public class PageRequest : IPageable {
        private int _pageNo;
        private int _pageSize;
        private Sort _sort;

        /// Create a new PageRequest of the given page index and page size with unsorted result defaults.
        ///
        /// <param name="page">the number of the page to return, must be greater than or equal to zero.</param>
        /// <param name="size">the size of the page to return, must be greater than 0.</param>
        /// Returns a new PageRequest instance with the given page size.
        public static PageRequest Of(int page, int size)
        {
            return Of(page, size, Sort.Unsorted());
        }

        /// Create a new PageRequest of the given page index and page size, sorted by the given properties.
        public static PageRequest Of(int page, int size, Direction direction, params string[] properties)
        {
            return Of(page, size, Sort.By(direction, properties));
        }

        /// Creates a new PageRequest with the given parameters. This is a static factory method to gloss over the
        /// use of the constructor.
        public static PageRequest Of(int page, int size, Sort sort)
        {
            return new PageRequest(page, size, sort);
        }

        /// Creates a new PageRequest. Pages are zero indexed, thus returning the first page means
        /// PageRequest.Of(0, 20).
        ///
        /// <param name="pageNo">zero-based page index, must not be negative.</param>
        /// <param name="pageSize">the size of the page to be returned, must be greater than 0.</param>
        protected PageRequest(int pageNo, int pageSize, Sort sort)
        {
            // Page and size are not checked, only sort.
            Assert.NotNull(sort, "Sort must not be null!");

            this._pageNo = pageNo;
            this._pageSize = pageSize;
            this._sort = sort;
        }

        public int pageNo
        {
            get
            {
                return _pageNo;
            }
        }

        public int pageSize
        {
            get
            {
                return _pageSize;
            }
        }

        public long offset
        {
            get
            {
                // Widened to long before multiplying so large page numbers do not overflow int.
                return ((long)pageNo) * pageSize;
            }
        }

        public Sort sort
        {
            get
            {
                return this._sort;
            }
        }

        public Optional<IPageable> ToOptional()
        {
            return this.isPaged ? Optional<IPageable>.Of(this) : Optional<IPageable>.Empty();
        }

        public bool isPaged
        {
            get
            {
                // Always paged, so ToOptional is never empty.
                return true;
            }
        }
    }

    public class Page<T> : IPage<T>
    {
        private readonly IList<T> _content = new List<T>();

        private readonly long _totalElements;

        private readonly IPageable _pageable;

        public Page(IList<T> content, IPageable pageable, long total)
        {
            Assert.NotNull(content, "Content must not be null!");
            Assert.NotNull(pageable, "Pageable must not be null!");

            // Content is copied, so later changes to the caller's list do not affect the page.
            foreach (var item in content)
            {
                this._content.Add(item);
            }

            this._pageable = pageable;
            // On a last partial page the total is derived: offset 40 with 5 items and size 20
            // against a stated total of 100 gives 45; otherwise the given total is kept.
            this._totalElements = pageable.ToOptional()
                    .Filter(it => content.Count != 0)
                    .Filter(it => it.offset + it.pageSize > total)
                    .Map(it => it.offset + content.Count)
                    .OrElse(total);
        }

        public IList<T> content => _content;

        public long totalElements => _totalElements;
    }
}
