/*
 * Describes one grid column: field name, type string, header caption and whether sorting is
 * enabled.
 */
namespace TelleRel.Shared.Components.Grids.Models
{
    public class GridListColumn
    {
        public string ColumnName { get; set; }
        
        public string ColumnType { get; set; }
        
        public string ColumnCaption { get; set; }

        public bool IsSortEnabled { get; set; }
    }
}
