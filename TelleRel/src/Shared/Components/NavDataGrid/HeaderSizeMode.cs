/*
 * Two header size options, Small and Large, with explicit numeric values.
 */
namespace TelleRel.Shared.Components.NavDataGrid
{
    public enum HeaderSizeMode
    {
        Small = 20,
        Large = 42
    }
}
