namespace NavSmartLib.Shared.Enums
{
    /// <summary>The job a scheduled task runs.</summary>
    public enum TaskJobType
    {
        ExcelDataRefresh = 0,
        TigerDataRefresh = 1
    }

    /// <summary>How often a scheduled task runs: daily or weekly on the selected days, monthly on a day of the selected months, or every so many minutes, hours or days.</summary>
    public enum TaskUpdateFrequencyType
    {
        UnDefine = 0,
        Daily,
        Weekly,
        Monthly,
        RecurringInterval
    }

    public enum TaskRecurringIntervalType
    {
        UnDefine = 0,
        Minute,
        Hour,
        Day
    }
}
