/*
 * The two sort directions available to a NavDataGrid column.
 */
namespace TelleRel.Shared.Components.NavDataGrid
{
    public enum NavDataGridSortDirection
    {
        Ascending,
        Descending
    }
}
