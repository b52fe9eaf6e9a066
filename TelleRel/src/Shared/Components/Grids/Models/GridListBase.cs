/*
 * Pairs untyped row objects with the column definitions a grid uses to show them.
 */
using System.Collections.Generic;

namespace TelleRel.Shared.Components.Grids.Models
{
    public class GridListBase
    {
        public IEnumerable<object> DataSource { get; set; }
        
        public IEnumerable<GridListColumn> Columns { get; set; }
    }
}
