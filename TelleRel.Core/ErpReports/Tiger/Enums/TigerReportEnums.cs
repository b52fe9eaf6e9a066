namespace TelleRel.Core.ErpReports.Tiger.Enums
{
    /// <summary>A queued report's state in the ERP's report queue.</summary>
    public enum TigerReportStatusType
    {
        Queued = 1,
        Running = 2,
        Completed = 3
    }

    /// <summary>How a report run ended; OK and Success are the same result.</summary>
    public enum TigerReportResultType
    {
        OK = 1,
        Success = OK,
        Error = 2
    }

    /// <summary>The file a report run produces.</summary>
    public enum TigerReportFileType
    {
        Json = 1
    }

    /// <summary>The ERP's report (grid) type, passed on as the number the report's additional info gives.</summary>
    public enum TigerReportGridType
    {
    }
}
