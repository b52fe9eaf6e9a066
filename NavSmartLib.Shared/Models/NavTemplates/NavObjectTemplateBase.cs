using System.Collections.Generic;
using NavSmartLib.Shared.Enums;

namespace NavSmartLib.Shared.Models.NavTemplates
{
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
        public List<NavTableColumn> Columns { get; set; } = new List<NavTableColumn>();
    }
}
