using NavSmartLib.Shared.Enums;

namespace NavSmartLib.CronJob
{
    /// <summary>
    /// Builds the Quartz cron expression ("sec min hour day-of-month month day-of-week") of a
    /// report's refresh schedule: daily or weekly at the hour and minute on the selected weekdays
    /// (every day when none is selected), monthly on the day of the selected months (every month
    /// when none is selected), or every Interval minutes, hours or days.
    /// </summary>
    public class CronJobExpressionBuilder
    {
        private TaskUpdateFrequencyType _frequencyType;
        private IEnumerable<int> _months;
        private IEnumerable<int> _days;
        private int _day;
        private int _hour;
        private int _minute;
        private TaskRecurringIntervalType _intervalType;
        private int _interval;

        public CronJobExpressionBuilder WithFrequencyType(TaskUpdateFrequencyType frequencyType) { _frequencyType = frequencyType; return this; }

        /// <summary>Months 1 to 12.</summary>
        public CronJobExpressionBuilder WithMonths(IEnumerable<int> months) { _months = months; return this; }

        /// <summary>Weekdays as Quartz numbers them, 1 (Sunday) to 7 (Saturday).</summary>
        public CronJobExpressionBuilder WithDays(IEnumerable<int> days) { _days = days; return this; }

        /// <summary>Day of the month, 1 to 31.</summary>
        public CronJobExpressionBuilder WithDay(int day) { _day = day; return this; }

        public CronJobExpressionBuilder WithHour(int hour) { _hour = hour; return this; }

        public CronJobExpressionBuilder WithMinute(int minute) { _minute = minute; return this; }

        public CronJobExpressionBuilder WithIntervalType(TaskRecurringIntervalType intervalType) { _intervalType = intervalType; return this; }

        public CronJobExpressionBuilder WithInterval(int interval) { _interval = interval; return this; }

        public string Build()
        {
            return _frequencyType switch
            {
                TaskUpdateFrequencyType.Daily or TaskUpdateFrequencyType.Weekly => $"0 {_minute} {_hour} ? * {ListOrAll(_days)}",
                TaskUpdateFrequencyType.Monthly => $"0 {_minute} {_hour} {_day} {ListOrAll(_months)} ?",
                TaskUpdateFrequencyType.RecurringInterval when _interval > 0 => _intervalType switch
                {
                    TaskRecurringIntervalType.Minute => $"0 0/{_interval} * * * ?",
                    TaskRecurringIntervalType.Hour => $"0 {_minute} 0/{_interval} * * ?",
                    TaskRecurringIntervalType.Day => $"0 {_minute} {_hour} 1/{_interval} * ?",
                    _ => throw new ArgumentOutOfRangeException(nameof(TaskRecurringIntervalType), _intervalType, null)
                },
                _ => throw new ArgumentOutOfRangeException(nameof(TaskUpdateFrequencyType), _frequencyType, null)
            };
        }

        private static string ListOrAll(IEnumerable<int> values) => values?.Any() == true ? string.Join(",", values.Distinct().OrderBy(v => v)) : "*";
    }
}
