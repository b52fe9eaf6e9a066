/*
 * Fills SqlServerCacheOptions from the Navigator configuration when the options system asks for
 * them.
 */
using Microsoft.Extensions.Caching.SqlServer;
using Microsoft.Extensions.Options;
using MiriTec.Shared.Configuration;

namespace MiriTec.Shared.Cache;

/// <summary>The distributed cache lives in the table dbo.NavigatorCache of the Navigator database.</summary>
public class ConfigureSqlServerCacheOptions : IConfigureOptions<SqlServerCacheOptions>
{
    private readonly INavigatorConfiguration _navConfig;

    public ConfigureSqlServerCacheOptions(INavigatorConfiguration navConfig)
    {
        _navConfig = navConfig;
    }

    /// <summary>
    /// The connection string comes from INavigatorConfiguration.ConnectionString, so the cache
    /// table must exist in that database.
    /// </summary>
    public void Configure(SqlServerCacheOptions options)
    {
        options.ConnectionString = _navConfig.ConnectionString;
        options.SchemaName = "dbo";
        options.TableName = "NavigatorCache";
    }
}
