/*
 * Writes a settings file to a temp path, points NAVSMART_CONFIG at it and checks what
 * AddPelveTixShared derives from it: connection strings, service addresses, ERP settings, the
 * certificate and the SQL Server cache. It restores the variable afterwards.
 */
using System;
using System.IO;
using Microsoft.Extensions.Caching.SqlServer;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using MiriTec.Shared;
using MiriTec.Shared.Cache;
using MiriTec.Shared.Configuration;
using NavSmartLib.Shared.Enums;
using Xunit;

namespace ExcelFunctions.Tests;

[Collection("Settings file")]
public class ConfigurationTests
{
    [Fact]
    public void AddPelveTixSharedServesTheSettingsFile()
    {
        var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
        File.WriteAllText(path, """
            {"SqlServerName":"127.0.0.1,1433","DbName":"NAVDB","UserName":"sa","Password":"pw","IsHttps":false,
             "Address":"127.0.0.1","Port":5100,"ErpBridgeServicePort":5101,"ErpType":1,"ErpRestServiceAddress":"http://127.0.0.1:5200",
             "ErpUsername":"u","ErpPassword":"p","ErpDatabaseName":"ERPDB","ErpFirmNumber":7}
            """);
        // The previous value, possibly null, is kept so the finally block can put it back for the
        // other tests.
        var settingsFile = Environment.GetEnvironmentVariable("NAVSMART_CONFIG");
        Environment.SetEnvironmentVariable("NAVSMART_CONFIG", path);
        try
        {
            using var provider = new ServiceCollection().AddPelveTixShared().BuildServiceProvider();
            var config = provider.GetRequiredService<INavigatorConfiguration>();

            // Server, database, user and password combine into one string, with Encrypt=False
            // going with IsHttps false.
            Assert.Equal("Data Source=127.0.0.1,1433;Initial Catalog=NAVDB;User ID=sa;Password=pw;Encrypt=False", config.ConnectionString);
            Assert.Contains("Initial Catalog=master;", config.MasterDatabaseConnectionString);
            Assert.Contains("Initial Catalog=PRINELIN_SNAPSHOTS;", config.SnapshotDatabaseConnectionString);
            // Address with Port gives the server address, and Address with ErpBridgeServicePort
            // gives the bridge address, both over http.
            Assert.Equal(("http://127.0.0.1:5100", "http://127.0.0.1:5101"), (config.ServerAddress, config.BridgeServiceAddress));
            // ErpType 1 reads as ErpType.Tiger.
            Assert.Equal((ErpType.Tiger, "ERPDB"), (config.ErpType, config.ErpDatabaseName));
            Assert.Equal(("http://127.0.0.1:5200", "u", "p"), (config.TigerRestSettings.Url, config.TigerRestSettings.Username, config.TigerRestSettings.Password));
            // ErpDatabaseName and ErpFirmNumber also feed DorlevelRestSettings as DatabaseName and
            // BranchCode.
            Assert.Equal(("ERPDB", 7), (config.DorlevelRestSettings.DatabaseName, config.DorlevelRestSettings.BranchCode));
            Assert.Null(config.Certificate);
            // The distributed SQL Server cache uses the same connection string.
            Assert.Equal(config.ConnectionString, provider.GetRequiredService<IOptions<SqlServerCacheOptions>>().Value.ConnectionString);
            Assert.NotNull(provider.GetRequiredService<INavigatorCache>());
        }
        finally
        {
            Environment.SetEnvironmentVariable("NAVSMART_CONFIG", settingsFile);
            File.Delete(path);
        }
    }
}
