// Stand-in for the Microsoft.Office.Core types the add-in names beside its own fragments in
// NavSmartXLAddIn/src/Microsoft/Office/Core: the command bar button of the old menu and the
// dispatch bases its command bar controls derive from. The in-memory Excel has no command bars.
namespace Microsoft.Office.Core
{
    public interface _IMsoDispObj
    {
    }

    public interface _IMsoOleAccDispObj : _IMsoDispObj
    {
    }

    /// <summary>A button of the old menu bar; the add-in only shows or hides it.</summary>
    public interface CommandBarButton
    {
        bool Visible { get; set; }
    }
}
