using System.Collections.Generic;

namespace NavSmartLib.Shared.Helpers.Contracts
{
    /// <summary>The date presets offered beside a date column's values, and their SQL form.</summary>
    public interface IDateFilterHelper
    {
        List<string> GetDateFilterValues();

        /// <summary>A date filter value (a preset or a date) as a SQL date literal.</summary>
        string GetParameterSqlValues(string value);
    }
}
