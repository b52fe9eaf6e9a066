using System;
using System.Collections.Generic;
using NavSmartLib.Shared.Enums;
using NavSmartLib.Shared.JsonConverters;
using NavSmartLib.Shared.Models.NavTemplates;
using NavSmartLib.Shared.Models.WrapperModels;
using Newtonsoft.Json;

namespace NavSmartLib.Shared.Models.DTOs.WebReports
{
    /// <summary>The fields a web report is created or updated with.</summary>
    public class WebReportDto
    {
        public int FolderId { get; set; }
        public string Name { get; set; }
        public string Template { get; set; }
        public string AdditionalInfo { get; set; }
        public string Type { get; set; }
    }

    /// <summary>A row of a report list; ReportType and DataStatusType are display texts.</summary>
    public class WebReportBrowserDto
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public DateTime? SyncDate { get; set; }
        public DateTime LastUpdDate { get; set; }
        public int FolderId { get; set; }
        public int FolderParentId { get; set; }
        public string FolderName { get; set; }
        public bool Favorite { get; set; }
        public string ReportType { get; set; }
        public string DataStatusType { get; set; }
        public string CreatedBy { get; set; }
    }

    public class WebReportBrowserContainerDto
    {
        public string FolderName { get; set; }
        public PaginatedList<WebReportBrowserDto> Reports { get; set; }
    }

    public class InfoBaseDto
    {
        public string Name { get; set; }

        [JsonConverter(typeof(NavObjectTemplateBaseConverter))]
        public NavObjectTemplateBase Template { get; set; }

        public DateTime LastDataUpdatedAt { get; set; }
    }

    /// <summary>A report's details; TypeName and DataStatusType are display texts, Authorities the titles of who may see it.</summary>
    public class WebReportInfoDto : InfoBaseDto
    {
        public int Id { get; set; }
        public int FolderId { get; set; }
        public string FolderName { get; set; }
        public int FolderParentId { get; set; }
        public NavObjectType Type { get; set; }
        public string TypeName { get; set; }
        public string DataStatusType { get; set; }
        public DateTime? LastSyncedAt { get; set; }
        public IEnumerable<string> Authorities { get; set; }
        public string AdditionalInfo { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedAt { get; set; }
        public bool IsFavorite { get; set; }
    }

    /// <summary>
    /// A filter on a report's data: OperandName is a FilterOperandType name (CLEAR: a filter field
    /// offered, not applied), SecondValue the upper bound of a range, FirstValue a comma list for
    /// IN. FilterValues are the values to choose from.
    /// </summary>
    public class WebReportFilterDto
    {
        public string FieldName { get; set; }
        public string Caption { get; set; }
        public string FieldType { get; set; }
        public string OperandName { get; set; } = nameof(FilterOperandType.CLEAR);
        public string FirstValue { get; set; }
        public string SecondValue { get; set; }
        public WebReportFilterType Type { get; set; }
        public List<FilterValueDto> FilterValues { get; set; } = new List<FilterValueDto>();
    }

    public class FilterValueDto
    {
        public string Display { get; set; }
        public string Value { get; set; }
    }

    /// <summary>
    /// A column of a report's stored data; FieldXType is SQL Server's type number of the column,
    /// FieldType the .NET type name of its values (as in the snapshot service's table of types).
    /// </summary>
    public class WebReportFieldsDto
    {
        public string FieldName { get; set; }
        public string Caption { get; set; }
        public int FieldXType { get; set; }

        public string FieldType => (FieldXType switch
        {
            104 => typeof(bool),
            48 => typeof(byte),
            52 => typeof(short),
            56 => typeof(int),
            127 => typeof(long),
            62 => typeof(double),
            106 => typeof(decimal),
            61 => typeof(DateTime),
            43 => typeof(DateTimeOffset),
            41 => typeof(TimeSpan),
            36 => typeof(Guid),
            165 => typeof(byte[]),
            _ => typeof(string)
        }).FullName;
    }

    public class ColumnOrderByDto
    {
        public string FieldName { get; set; }
        public bool Desc { get; set; }
    }

    /// <summary>A column of report data sent to be stored; Type is a ReportColumnType name.</summary>
    public class WebReportColumnItemDto
    {
        public string Name { get; set; }
        public string Type { get; set; }
    }

    /// <summary>
    /// A refresh schedule of a report. UpdateFrequency and RecurringIntervalType are
    /// TaskUpdateFrequencyType and TaskRecurringIntervalType names; days are Quartz's weekday
    /// numbers (1 = Sunday), months 1 to 12.
    /// </summary>
    public class WebReportTaskRequestDto
    {
        public string UpdateFrequency { get; set; }
        public DateTime StartTime { get; set; }
        public List<int> SelectedDays { get; set; } = new List<int>();
        public List<int> SelectedMonths { get; set; } = new List<int>();
        public int DayOfMonth { get; set; }
        public int RecurringInterval { get; set; }
        public string RecurringIntervalType { get; set; }
    }

    /// <summary>A column the filter popup chose for the report, and its area of a pivot table.</summary>
    public class WebReportColumnDto
    {
        public string FieldName { get; set; }
        public string Caption { get; set; }
        public string FieldType { get; set; }
        public int Index { get; set; }
        public PivotFieldType PivotFieldType { get; set; }
    }
}
