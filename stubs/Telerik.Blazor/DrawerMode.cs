// Stand-in for Telerik's DrawerMode: the one mode the portal names.
namespace Telerik.Blazor.Components
{
    public enum DrawerMode { Push }
}
