// Stand-in for the PagedList package, which is not served here: one page of a list or query.
// Page numbers start at 1. Only what the services use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace PagedList
{
    /// <summary>
    /// Unlike the PagedList package's own interface, this one offers only page number, page size
    /// and total count: no page count, no next- or previous-page flags and no indexer.
    /// </summary>
    public interface IPagedList<out T> : IEnumerable<T>
    {
        int PageNumber { get; }
        int PageSize { get; }
        int TotalItemCount { get; }
    }

    public class PagedList<T> : IPagedList<T>
    {
        private readonly List<T> _items;

        public PagedList(IQueryable<T> superset, int pageNumber, int pageSize)
        {
            if (pageNumber < 1)
                throw new ArgumentOutOfRangeException("pageNumber", pageNumber, "PageNumber cannot be below 1.");
            if (pageSize < 1)
                throw new ArgumentOutOfRangeException("pageSize", pageSize, "PageSize cannot be less than 1.");
            PageNumber = pageNumber;
            PageSize = pageSize;
            TotalItemCount = superset == null ? 0 : superset.Count();
            _items = superset == null || TotalItemCount == 0
                ? new List<T>()
                : superset.Skip((pageNumber - 1) * pageSize).Take(pageSize).ToList();
        }

        public PagedList(IEnumerable<T> superset, int pageNumber, int pageSize)
            : this(superset == null ? null : superset.AsQueryable(), pageNumber, pageSize)
        {
        }

        public int PageNumber { get; private set; }
        public int PageSize { get; private set; }
        public int TotalItemCount { get; private set; }

        public IEnumerator<T> GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public static class PagedListExtensions
    {
        public static IPagedList<T> ToPagedList<T>(this IQueryable<T> superset, int pageNumber, int pageSize)
        {
            return new PagedList<T>(superset, pageNumber, pageSize);
        }
    }
}
