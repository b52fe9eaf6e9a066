namespace NavSmartLib.Shared.Enums
{
    /// <summary>
    /// The ERP kind a installation works with. Nav is the same kind as NAV under the name the UI uses.
    /// </summary>
    public enum ErpType
    {
        NavSmart = 0,
        Tiger = 1,
        Dorlevel = 2,
        NAV = 3,
        Nav = NAV,
        BC = 4,
        Logo = 5
    }
}
