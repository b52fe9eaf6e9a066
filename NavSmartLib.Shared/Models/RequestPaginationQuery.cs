using System.Collections.Generic;

namespace NavSmartLib.Shared.Models
{
    /// <summary>A query for one page of a list, narrowed by filters; page 0 or size 0 asks for all.</summary>
    public class RequestPaginationQuery
    {
        public int CurrentPage { get; set; }
        public int PageSize { get; set; }
        public List<Filter> FilterList { get; set; }
    }
}
