using System;
using System.Collections.Generic;

namespace NavSmartLib.Shared.Models.WrapperModels
{
    /// <summary>One page of a list: its items, the page (1-based), the page size and the total count.</summary>
    public class PaginatedList<T>
    {
        public PaginatedList()
        {
        }

        public PaginatedList(List<T> items, int totalItems, int currentPage, int pageSize)
        {
            Items = items;
            TotalItems = totalItems;
            CurrentPage = currentPage;
            PageSize = pageSize;
        }

        public List<T> Items { get; set; } = new List<T>();
        public int CurrentPage { get; set; }
        public int PageSize { get; set; }
        public int TotalItems { get; set; }
        public int TotalPages => PageSize > 0 ? (int)Math.Ceiling(TotalItems / (double)PageSize) : (TotalItems > 0 ? 1 : 0);
    }
}
