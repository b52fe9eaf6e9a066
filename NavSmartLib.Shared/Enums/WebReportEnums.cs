using System.ComponentModel;

namespace NavSmartLib.Shared.Enums
{
    /// <summary>
    /// A web report's data state, kept in its DataStatus column. A failed first load leaves the
    /// report not created, a failed refresh leaves it not updated.
    /// </summary>
    public enum DataStatusType
    {
        None = 0,
        Creating = 1,
        NotCreated = 2,
        CreateError = NotCreated,
        Updating = 3,
        NotUpdated = 4,
        UpdateError = NotUpdated,
        Updated = 5
    }

    /// <summary>The data states a report takes before and while it is refreshed, in DataStatusType's values.</summary>
    public enum WebReportUpdateStatus
    {
        Queued = DataStatusType.Creating,
        Outdated = DataStatusType.NotCreated,
        Updating = DataStatusType.Updating
    }

    /// <summary>Where a web report's data comes from: a workbook saved by the add-in, or an ERP query.</summary>
    public enum ReportSourceType
    {
        TemplateFile = 0,
        TigerDataQueryEngineSQL = 1
    }

    public enum WebReportSource
    {
        Excel = ReportSourceType.TemplateFile
    }

    /// <summary>The column types report data is sent with.</summary>
    public enum ReportColumnType
    {
        UnDefine = 0,
        String,
        Boolean,
        Int,
        Float,
        Decimal,
        DateTime
    }

    /// <summary>The type of a report's filter field.</summary>
    public enum NavFieldType
    {
        Undefined = 0,
        Boolean = 1,
        Option = 2
    }

    /// <summary>What an Excel report's model names: a query of its own, or a report viewer.</summary>
    public enum ModelType
    {
        Query = 0,
        Viewer = 1
    }

    public enum WebReportFilterType
    {
        QueryFilter = 0,
        PivotFilter = 1
    }

    /// <summary>
    /// A filter's operator; the description is its SQL text. The names the portal, the grid and
    /// the reports send stand for the same operators.
    /// </summary>
    public enum FilterOperandType
    {
        MinusOne = -1,
        [Description("")] CLEAR = 0,
        [Description("")] None = CLEAR,
        [Description("")] NOTUSED = CLEAR,
        [Description("=")] EQUALS = 1,
        [Description("=")] EqualsTo = EQUALS,
        [Description("=")] EQUALTO = EQUALS,
        [Description("=")] EqualTo = EQUALS,
        [Description("<>")] NOTEQUALS = 2,
        [Description("<>")] NOTEQUALTO = NOTEQUALS,
        [Description("<>")] NotEqualTo = NOTEQUALS,
        [Description("<")] LESSTHAN = 3,
        [Description("<")] LessThan = LESSTHAN,
        [Description("<")] LESS = LESSTHAN,
        [Description(">")] GREATERTHAN = 4,
        [Description(">")] GreaterThan = GREATERTHAN,
        [Description(">")] MORE = GREATERTHAN,
        [Description("<=")] LESSTHANOREQUAL = 5,
        [Description("<=")] LessOrEqualthan = LESSTHANOREQUAL,
        [Description("<=")] LESSOREQUAL = LESSTHANOREQUAL,
        [Description(">=")] GREATERTHANOREQUAL = 6,
        [Description(">=")] GreaterOrEqualthan = GREATERTHANOREQUAL,
        [Description(">=")] MOREOREQUAL = GREATERTHANOREQUAL,
        [Description("LIKE")] LIKE = 7,
        [Description("LIKE")] Like = LIKE,
        [Description("NOT LIKE")] NOTLIKE = 8,
        [Description("NOT LIKE")] NotLike = NOTLIKE,
        [Description("NOT LIKE")] NotLIKE = NOTLIKE,
        [Description("IN")] IN = 9,
        [Description("IN")] In = IN,
        [Description("IN")] InList = IN,
        [Description("IN")] IsOneOf = IN,
        [Description("NOT IN")] NOTIN = 10,
        [Description("NOT IN")] NotIn = NOTIN,
        [Description("NOT IN")] NotIN = NOTIN,
        [Description("NOT IN")] NotInList = NOTIN,
        [Description("NOT IN")] IsNotOneOf = NOTIN,
        [Description("BETWEEN")] BETWEEN = 11,
        [Description("BETWEEN")] Between = BETWEEN,
        [Description("BETWEEN")] BET = BETWEEN,
        [Description("BETWEEN")] IsBetween = BETWEEN,
        [Description("NOT BETWEEN")] NOTBETWEEN = 12,
        [Description("NOT BETWEEN")] NotBetween = NOTBETWEEN,
        [Description("NOT BETWEEN")] NotBETWEEN = NOTBETWEEN,
        [Description("NOT BETWEEN")] NOTBET = NOTBETWEEN,
        [Description("NOT BETWEEN")] IsNotBetween = NOTBETWEEN,
        [Description("<>")] IsNotNullOrEmpty = 13
    }

    /// <summary>Where a chosen column goes in a pivot table.</summary>
    public enum PivotFieldType
    {
        Unspecified,
        Row,
        Column,
        ColumnArea,
        DataField
    }
}
