namespace NavSmartLib.Shared.Enums
{
    /// <summary>The kind of workbook object a web report shows.</summary>
    public enum NavObjectType
    {
        Undefined = 0,
        Table = 1,
        List = 2,
        PivotTable = 3,
        PivotChart = 4,
        Chart = 5,
        Image = 6,
        QueryTable = 7,
        Dashboard = 8,
        Custom = 9
    }
}
