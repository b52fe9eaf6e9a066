/*
 * Data holders for a grid list: untyped rows with column descriptions, and sort entries that pair
 * a field with a direction.
 */
using DevExpress.Blazor;
using System.Collections.Generic;

namespace TelleRel.Shared.Components.Grids.Models
{
    public class GridListBase
    {
        public IEnumerable<object>? DataSource { get; set; } = null;
        public IEnumerable<GridListColumn>? Columns { get; set; } = null; 
    }

    public class GridListColumn
    {
        public string? ColumnName { get; set; } = null;
        public string? ColumnType { get; set; } = null;
        public string? ColumnCaption { get; set; } = null;
        public bool IsSortEnabled { get; set; }
    }

    public class GridListSortItem
    {    
        public int ItemId { get; set; }
        public string? SortItemValue { get; set; } = null;
        /// <summary>
        /// When false, sorting on FieldName runs descending.
        /// </summary>
        public bool AscendingSort { get; set; }
        public string? FieldName { get; set; }
    }
}
