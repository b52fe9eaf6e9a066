namespace NavSmartLib.Shared.Models.NavTemplates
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

    /// <summary>
    /// The layout of a workbook object saved with a web report: its kind, the worksheet it stands
    /// on and its name in the workbook. Stored as JSON; NavObjectTemplateBaseConverter reads it
    /// back as the class its ObjectType names.
    /// </summary>
    public abstract class NavObjectTemplateBase
    {
        public NavObjectType ObjectType { get; set; }
        public string WorksheetName { get; set; }
        public string ReportName { get; set; }
    }
}
