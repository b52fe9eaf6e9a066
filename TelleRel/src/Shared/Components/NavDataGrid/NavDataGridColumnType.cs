/*
 * Kinds of data a NavDataGrid column can show, including custom.
 */
namespace TelleRel.Shared.Components.NavDataGrid
{
    public enum NavDataGridColumnType
    {
        Text,
        Number,
        Currency,
        Percentage,
        Date,
        Custom
    }
}
