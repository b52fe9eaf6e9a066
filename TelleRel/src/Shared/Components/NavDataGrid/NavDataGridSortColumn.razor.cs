/*
 * One sort choice offered by the grid: a field, its display caption and a direction.
 */
#nullable enable

namespace TelleRel.Shared.Components.NavDataGrid
{
  public class NavDataGridSortColumn
  {
    public string? Field { get; set; }
    public string? Caption { get; set; }
    public NavDataGridSortDirection SortDirection { get; set; }
  }
}
