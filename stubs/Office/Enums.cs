// Stand-in for the Excel enumerations the add-in passes and compares, with the members it names
// (and the neutral member a property starts with).
namespace Microsoft.Office.Interop.Excel
{
    public enum XlCalculationState { xlDone, xlCalculating }

    public enum XlCellInsertionMode { xlOverwriteCells, xlInsertEntireRows }

    public enum XlCmdType { xlCmdDefault, xlCmdSql }

    public enum XlPivotTableSourceType { xlDatabase, xlExternal }

    public enum XlPivotTableVersionList { xlPivotTableVersion12, xlPivotTableVersion14 }

    public enum XlPivotFieldOrientation { xlHidden, xlRowField, xlColumnField, xlPageField, xlDataField }

    public enum XlConsolidationFunction { xlSum, xlAverage }

    public enum XlPivotFieldCalculation { xlNoAdditionalCalculation, xlPercentOfTotal, xlPercentOfColumn }

    public enum XlChartType { xlColumnClustered }

    public enum XlDataLabelsType { xlDataLabelsShowNone, xlDataLabelsShowValue }
}
