/*
 * Holds one sort entry: an id, a value string, direction flag and field name.
 */
namespace TelleRel.Shared.Components.Grids.Models
{
    public class GridListSortItem
    {
        public int ItemId { get; set; }

        public string SortItemValue { get; set; }

        public bool AscendingSort { get; set; }

        public string FieldName { get; set; }
    }
}
