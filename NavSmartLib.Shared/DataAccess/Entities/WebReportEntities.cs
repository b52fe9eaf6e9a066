using System;
using NavSmartLib.Shared.Extensions;
using NavSmartLib.Shared.JsonConverters;
using NavSmartLib.Shared.Models.NavTemplates;

namespace NavSmartLib.Shared.DataAccess.Entities
{
    /// <summary>
    /// A web report (table QDMWebReport). Type is a NavObjectType, Source a ReportSourceType,
    /// DataStatus a DataStatusType; TemplateJson holds the template that Template reads.
    /// </summary>
    public class DORRANORWebReport
    {
        private string _templateJson;
        private NavObjectTemplateBase _template;

        public int Id { get; set; }
        public int FolderId { get; set; }
        public string Name { get; set; }
        public bool Published { get; set; }
        public DateTime CreatedDate { get; set; }
        public int CreatedBy { get; set; }
        public DateTime? ModifiedDate { get; set; }
        public int? ModifiedBy { get; set; }
        public string AdditionalInfo { get; set; }
        public int Type { get; set; }
        public int Source { get; set; }
        public int DataStatus { get; set; }
        public DateTime? DataUpdateDate { get; set; }
        public int? WorkbookId { get; set; }

        public string TemplateJson
        {
            get => _templateJson;
            set
            {
                _templateJson = value;
                _template = null;
            }
        }

        /// <summary>The template TemplateJson holds, as the class its ObjectType names; not a column.</summary>
        public NavObjectTemplateBase Template => _template ??= string.IsNullOrWhiteSpace(_templateJson)
            ? null
            : _templateJson.FromJson<NavObjectTemplateBase>(new NavObjectTemplateBaseConverter());
    }

    public class QDMWebReport : DORRANORWebReport
    {
    }

    /// <summary>A report folder (table QDMWebReportsFolders); ParentId 0 marks a root folder.</summary>
    public class DORRANORWebReportsFolders
    {
        public int Id { get; set; }
        public int ParentId { get; set; }
        public string Name { get; set; }
    }

    public class QDMWebReportsFolders : DORRANORWebReportsFolders
    {
    }

    /// <summary>
    /// A report's refresh schedule (table QDMWebReportTask): the Quartz job JobKey of the
    /// TaskJobType JobClassType, run by CronExpression from StartTime on. SelectedDays and
    /// SelectedMonths are comma lists.
    /// </summary>
    public class QDMWebReportTask
    {
        public int Id { get; set; }
        public int ReportId { get; set; }
        public int UpdateFrequencyType { get; set; }
        public DateTime StartTime { get; set; }
        public string CronExpression { get; set; }
        public string JobKey { get; set; }
        public int JobClassType { get; set; }
        public string SelectedDays { get; set; }
        public string SelectedMonths { get; set; }
        public int DayOfMonth { get; set; }
        public int RecurringInterval { get; set; }
        public int RecurringIntervalType { get; set; }
        public DateTime CreatedDate { get; set; }
        public int CreatedBy { get; set; }
    }

    /// <summary>A user's favourite (table QDMFavorite).</summary>
    public class QDMFavorite
    {
        public int Id { get; set; }
        public int ItemId { get; set; }
        public Enums.FavoritesType ItemType { get; set; }
        public int UserId { get; set; }
    }

    /// <summary>A workbook saved by the add-in (table QDMBackup); FileData is the xlsx.</summary>
    public class QDMBackup
    {
        public int Id { get; set; }
        public int WorkbookId { get; set; }
        public DateTime CreatedDate { get; set; }
        public DateTime? ModifiedDate { get; set; }
        public byte[] FileData { get; set; }
    }

    /// <summary>
    /// A report of the add-in (table QDM_XLSMART): a stored procedure to run first, then
    /// Query; ModelName names the model, a report viewer when ModelType is Viewer.
    /// </summary>
    public class QDMXlSmartReport
    {
        public int Id { get; set; }
        public string StoredProcedureName { get; set; }
        public string StoredProcedureParameters { get; set; }
        public Enums.ModelType ModelType { get; set; }
        public string ModelName { get; set; }
        public string Query { get; set; }
    }

    /// <summary>A column of a query report (table QDMXlSmartColumn).</summary>
    public class QDMXlSmartColumn
    {
        public int Id { get; set; }
        public int ReportId { get; set; }
        public string Name { get; set; }
    }

    /// <summary>A filter field of a web report (table QDMXlSmartFilter, ReportId the web report's id); FieldType is a NavFieldType.</summary>
    public class QDMXlSmartFilter
    {
        public int Id { get; set; }
        public int ReportId { get; set; }
        public string Name { get; set; }
        public string Caption { get; set; }
        public int FieldType { get; set; }
    }

    /// <summary>A report viewer (table QDMReportViewer): the database view behind the key.</summary>
    public class QDMReportViewer
    {
        public int Id { get; set; }
        public string Key { get; set; }
        public string ViewName { get; set; }
    }
}
