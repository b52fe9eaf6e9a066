using System.Collections.Generic;
using NavSmartLib.Shared.Enums;

namespace NavSmartLib.Shared.Models.NavTemplates
{
    /// <summary>
    /// A pivot table: its row, column, data and filter fields and the captions of its source
    /// fields. Its data comes from Source, a table of the workbook, or else from the query report
    /// ReportId.
    /// </summary>
    public class NavPivotTable : NavTableBase
    {
        public NavPivotTable()
        {
            ObjectType = NavObjectType.PivotTable;
        }

        public List<NavPivotRow> Rows { get; set; } = new List<NavPivotRow>();
        public List<NavDataField> DataFields { get; set; } = new List<NavDataField>();
        public List<NavTableColumn> Filters { get; set; } = new List<NavTableColumn>();
        public List<NavPivotCaption> Captions { get; set; } = new List<NavPivotCaption>();
        public int? ReportId { get; set; }
        public NavTable Source { get; set; }
    }

    public class NavPivotRow
    {
        public string Name { get; set; }
        public string Caption { get; set; }
    }

    /// <summary>A column field of a pivot table.</summary>
    public class NavPivotColumn : NavTableColumn
    {
    }

    public class NavDataField
    {
        public string FieldName { get; set; }
        public string Caption { get; set; }
        public string SummaryType { get; set; }
    }

    /// <summary>The caption a source field shows under.</summary>
    public class NavPivotCaption
    {
        public string Name { get; set; }
        public string Caption { get; set; }
    }

    /// <summary>A chart of a pivot table.</summary>
    public class NavPivotChart : NavObjectTemplateBase
    {
        public NavPivotChart()
        {
            ObjectType = NavObjectType.PivotChart;
        }

        public ChartType Type { get; set; }

        public NavPivotTable Source { get; set; }
    }

    /// <summary>A query table: the columns the query report ReportId returns.</summary>
    public class NavQueryTable : NavTableBase
    {
        public NavQueryTable()
        {
            ObjectType = NavObjectType.QueryTable;
        }

        public int? ReportId { get; set; }
    }

    /// <summary>A chart or picture of the workbook drawn from Source, a table or a pivot table.</summary>
    public abstract class NavChartBase : NavObjectTemplateBase
    {
        public NavObjectTemplateBase Source { get; set; }
    }

    public class NavChart : NavChartBase
    {
        public NavChart()
        {
            ObjectType = NavObjectType.Chart;
        }

        public ChartType Type { get; set; }

        public List<NavChartSeries> Series { get; set; } = new List<NavChartSeries>();
    }

    public class NavChartSeries
    {
        public string Name { get; set; }
        public string ArgumentField { get; set; }
        public string ValueField { get; set; }
    }
}
