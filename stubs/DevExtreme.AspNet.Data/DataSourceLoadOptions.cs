// Stand-in for DevExtreme.AspNet.Data's load options: what a grid asks its data callback for
// (page window, sort order, filter row conditions), with only the members the portal reads.
using System.Collections;

namespace DevExtreme.AspNet.Data
{
    public class DataSourceLoadOptionsBase
    {
        public int Skip { get; set; }
        public int Take { get; set; }
        public SortingInfo[] Sort { get; set; }
        /// <summary>Conditions as lists [field, operator, value], joined by "and".</summary>
        public IList Filter { get; set; }
    }

    public class SortingInfo
    {
        public string Selector { get; set; }
        public bool Desc { get; set; }
    }
}

namespace DevExtreme.AspNet.Data.ResponseModel
{
    /// <summary>One page of rows and the row count of the whole filtered set.</summary>
    public class LoadResult
    {
        public IEnumerable data { get; set; }
        public int totalCount { get; set; } = -1;
        public int groupCount { get; set; } = -1;
        public object[] summary { get; set; }
    }
}
