/*
 * Exercises the database layer the web core registers against a live SQL Server: the cache
 * service's table storage by key, the snapshot service storing a DataTable and reading one page of
 * it back filtered, sorted and typed, and plain SqlClient behaviour on failing statements and
 * logins. All tests share one static service provider built from the core's registrations. Each
 * test keeps its rows apart by a fresh Guid in its keys or login name, and no test cleans up after
 * itself.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Data.SqlClient;
using Microsoft.Extensions.DependencyInjection;
using MiriTec.Shared.Cache;
using MiriTec.Shared.Configuration;
using NavSmartLib.Shared.Models.DTOs.WebReports;
using TelleRel.Core;
using TelleRel.Core.Services;
using Xunit;

namespace SqlServer.Tests;

/// <summary>
/// Runs against the SQL Server stand-in that test.sh starts, in the Navigator database it makes from
/// Schema.sql: NAVSMART_CONFIG names the settings file pointing at it; the services are the web
/// core's, as AddNavigatorWebCore joins them.
/// </summary>
public class SqlServerTests
{
    /// <summary>
    /// Built on the class's first use and shared by every test, so the tests must not rely on each
    /// other's data and keep it apart by unique keys.
    /// </summary>
    static readonly ServiceProvider Services = new ServiceCollection().AddLogging().AddNavigatorWebCore().BuildServiceProvider();
    static INavigatorConfiguration Config => Services.GetRequiredService<INavigatorConfiguration>();

    /// <summary>
    /// Cache payload with a string and an int, so reading it back checks that both members survive
    /// storage.
    /// </summary>
    public class Entry
    {
        public string Name { get; set; }
        public int Count { get; set; }
    }

    [Fact]
    public async Task NavigatorCacheSetsGetsListsByPrefixAndRemovesEntriesInTheCacheTable()
    {
        var cache = Services.GetRequiredService<INavigatorCache>();
        // The Guid makes the prefix unique per run, so entries left by earlier runs never fall
        // under it; the N format has no hyphens.
        var prefix = $"test:{Guid.NewGuid():N}:";

        await cache.SetAsync(prefix + "a", new Entry { Name = "a", Count = 1 }, 60);
        cache.Set(prefix + "b", new Entry { Name = "b", Count = 2 }, 60);
        // Writing key a a second time must replace the stored value, not add a second entry: the
        // listing below expects one a with Count 3.
        await cache.SetAsync(prefix + "a", new Entry { Name = "a", Count = 3 }, 60);
        // This key contains the prefix but does not start with it, so listing by prefix must leave
        // it out.
        cache.Set("other:" + prefix, new Entry { Name = "c" }, 60);

        Assert.Equal(3, (await cache.GetAsync<Entry>(prefix + "a")).Count);
        Assert.Equal("b", cache.Get<Entry>(prefix + "b").Name);
        var listed = await cache.GetListAsync<Entry>(prefix);
        // Sorted by key because the listing's order is not relied on; exactly two entries prove
        // that the overwrite kept one row and the foreign key was skipped.
        Assert.Equal([(prefix + "a", 3), (prefix + "b", 2)], listed.Select(x => (x.id, x.value.Count)).OrderBy(x => x.Item1));

        await cache.RemoveAsync(prefix + "a");
        Assert.Null(await cache.GetAsync<Entry>(prefix + "a"));
        Assert.Equal([prefix + "b"], (await cache.GetListAsync<Entry>(prefix)).Select(x => x.id));
    }

    [Fact]
    public async Task SnapshotServiceStoresATableAndReadsItBackPagedFilteredAndTyped()
    {
        using var scope = Services.CreateScope();
        var snapshots = scope.ServiceProvider.GetRequiredService<ISnapshotService>();
        snapshots.ConfigureDatabase();
        var data = new DataTable();
        // One column per CLR type the snapshot must round-trip; the long values go past the int
        // range, so they cannot come back as int.
        foreach (var (name, type) in new[] { ("Name", typeof(string)), ("Qty", typeof(int)), ("Big", typeof(long)), ("Ok", typeof(bool)), ("Price", typeof(decimal)),
                     ("Rate", typeof(double)), ("Day", typeof(DateTime)), ("At", typeof(DateTimeOffset)), ("Key", typeof(Guid)), ("Data", typeof(byte[])) })
            data.Columns.Add(name, type);
        // Row i holds Qty i, Day on day i at 10:30, Ok false for odd i, and a Guid and byte pair
        // built from i, so every row can be told apart.
        for (var i = 1; i <= 25; i++)
            data.Rows.Add($"n{i}", i, 10_000_000_000L + i, i % 2 == 0, 1.25m * i, 0.5 * i, new DateTime(2024, 1, i, 10, 30, 0),
                new DateTimeOffset(2024, 1, i, 10, 0, 0, TimeSpan.FromHours(3)), new Guid(i, 0, 0, new byte[8]), new byte[] { 1, (byte)i });
        var key = $"snap_{Guid.NewGuid():N}";

        Assert.True((await snapshots.SetAsync(key, data)).Succeeded);
        // The Day range matches rows 3 to 21, 19 in all: day 22 at 10:30 lies past the upper
        // bound.
        var days = new WebReportFilterDto { FieldName = "Day", FieldType = "System.DateTime", OperandName = "BETWEEN", FirstValue = "2024-01-03", SecondValue = "2024-01-22" };
        // Page 2 with 10 rows per page, sorted by Qty descending: page one holds Qty 21 to 12, so
        // page two holds the last nine, 11 down to 3.
        var result = await snapshots.GetAsync(key, default, 2, 10, false, new List<WebReportFilterDto> { days }, new List<ColumnOrderByDto> { new() { FieldName = "Qty", Desc = true } });

        Assert.True(result.Succeeded, result.Message);
        Assert.Equal(19, result.Data.TotalItems);
        var rows = result.Data.Items.Cast<IDictionary<string, object>>().ToList();
        Assert.Equal(Enumerable.Range(3, 9).Reverse(), rows.Select(row => (int)row["Qty"]));
        // Row 11 traced: 1.25 × 11 = 13.75, 0.5 × 11 = 5.5, and 11 is odd, so Ok is false.
        // Comparing boxed values also checks that each column came back as its own type, since 11
        // and 11L are not equal.
        Assert.Equal(new object[] { "n11", 11, 10_000_000_011L, false, 13.75m, 5.5, new DateTime(2024, 1, 11, 10, 30, 0),
            new DateTimeOffset(2024, 1, 11, 10, 0, 0, TimeSpan.FromHours(3)), new Guid(11, 0, 0, new byte[8]), new byte[] { 1, 11 } }, rows[0].Values);
    }

    [Fact]
    public void FailingStatementSurfacesAsSqlException()
    {
        using var connection = new SqlConnection(Config.ConnectionString);
        connection.Open();
        // The failure surfaces as an exception carrying the server's error number for the missing
        // table, and the same connection still runs a query afterwards.
        var error = Assert.Throws<SqlException>(() => new SqlCommand("SELECT * FROM [NoSuchTable]", connection).ExecuteNonQuery());
        Assert.Equal(208, error.Number);
        Assert.Equal(1, new SqlCommand("SELECT 1", connection).ExecuteScalar());
    }

    [Fact]
    public void LoginsInMasterAreCheckedByPassword()
    {
        // Only the password differs from the configured master connection, so the refusal can come
        // only from the password check.
        var wrong = new SqlConnectionStringBuilder(Config.MasterDatabaseConnectionString) { Password = "wrong" };
        Assert.Equal(18456, Assert.Throws<SqlException>(() => new SqlConnection(wrong.ConnectionString).Open()).Number);

        // A login added as the settings program adds one is listed by its query and can log in.
        var login = $"u{Guid.NewGuid():N}";
        using (var connection = new SqlConnection(Config.MasterDatabaseConnectionString))
        {
            connection.Open();
            var add = new SqlCommand("sp_addlogin", connection) { CommandType = CommandType.StoredProcedure };
            add.Parameters.AddWithValue("@loginame", login);
            add.Parameters.AddWithValue("@passwd", "Pw-1");
            add.ExecuteNonQuery();
            // The filters drop names with # or $ and Windows logins, so a plain SQL login such as
            // the new one must still be listed.
            using var reader = new SqlCommand("select distinct name from master.dbo.syslogins where (name not like '%#%') AND (name not like '%$%') AND (isntname <> 1) ORDER BY name", connection).ExecuteReader();
            var names = new List<string>();
            while (reader.Read()) names.Add(reader.GetString(0));
            Assert.Contains(login, names);
        }
        // Connects as the new login with the password it was given, which shows that the login
        // works and is not merely listed.
        using var user = new SqlConnection(new SqlConnectionStringBuilder(Config.MasterDatabaseConnectionString) { UserID = login, Password = "Pw-1" }.ConnectionString);
        user.Open();
        Assert.Equal(ConnectionState.Open, user.State);
    }
}
