using NavSmartLib.Shared.Enums;
using System.Collections.Generic;

namespace NavSmartLib.Shared.Models.NavTemplates
{
    /// <summary>A template whose data comes in columns.</summary>
    public abstract class NavTableBase : NavObjectTemplateBase
    {
    }

    /// <summary>A named table of a worksheet; Rows holds its cells when they were read.</summary>
    public class NavTable : NavTableBase
    {
        public NavTable()
        {
            ObjectType = NavObjectType.Table;
        }

        /// <summary>Whether a data cell holds a formula, so the workbook must be recalculated to refresh it.</summary>
        public bool HasFormula { get; set; }

        public List<NavTableRow> Rows { get; set; }
    }

    /// <summary>FieldType is the .NET type name of the column's values, e.g. "System.Double".</summary>
    public class NavTableColumn
    {
        public string FieldName { get; set; }
        public string Caption { get; set; }
        public string FieldType { get; set; }
        public int Index { get; set; }

        /// <summary>How a pivot table groups the column's dates (a PivotGridGroupInterval name).</summary>
        public string GroupIntervalType { get; set; }
    }

    public class NavTableRow
    {
        public List<NavTableCell> Cells { get; set; } = new List<NavTableCell>();
    }

    public class NavTableCell
    {
        public string FieldName { get; set; }
        public object Value { get; set; }
    }
}
