/*
 * Drives CashFlowManager against a seeded CASHTEST database, covering monthly dashboard totals
 * named from a saved language file, date-range row queries, a manager keeping its own context, and
 * short links. xUnit makes a new instance per test, so the constructor reseeds FINANSTEMP before
 * each one.
 */
using Dorlevel.CashFlow.Manager;
using Dorlevel.CashFlow.Model;
using Dorlevel.Common;

namespace Dorlevel.Tests;

/// <summary>
/// CashFlowManager as the web host calls it, against the SQL Server stand-in.
/// </summary>
[Collection("SqlServer")]
public class CashFlowTests
{
    const string Db = "CASHTEST";

    public CashFlowTests()
    {
        // The company name passed here is what the dashboard later reports as ReportCompanyName.
        SqlScripts.CashFlow(Sql.Folder("rozet"), Sql.Folder("cashflow"), Db, "Cash test company");
        // Clearing first leaves exactly the nine rows below, and the row-count assertions rely on
        // that.
        SqlScripts.Execute(Db, "DELETE FROM FINANSTEMP");
        // TIP holds the item type, and 4 reads back as DebtCheck. The first and last rows fall
        // outside the dashboard range and test its bounds.
        SqlScripts.Execute(Db, @"INSERT INTO FINANSTEMP (TARIH, TIP, ACIKLAMA, POZITIF_TUTAR, NEGATIF_TUTAR) VALUES
            ('2024-02-28T10:00:00', 11, 'rent, before the range', 0, 77),
            ('2024-03-01T00:00:00', 1, 'cash on hand', 1000, 0),
            ('2024-03-05T00:00:00', 4, 'check to supplier', 0, 400),
            ('2024-03-10T00:00:00', 2, 'check from customer', 300, 0),
            ('2024-03-31T23:00:00', 2, 'check from customer', 200, 0),
            ('2024-04-15T00:00:00', 2, 'check from customer', 150, 0),
            ('2024-04-20T00:00:00', 9, 'receivable', 80, 30),
            ('2024-04-25T00:00:00', 7, 'purchase order', 0, 120),
            ('2024-05-01T00:00:00', 0, 'loan, after the range', 0, 999)");
    }

    static CashFlowManager Manager() => CashFlowManager.Instance(new NetContextInfo { DbName = Db, BranchId = 3, LanguageId = 1 });

    [Fact]
    public void Dashboard_totals_each_type_per_period_from_the_saved_language()
    {
        var webHost = Directory.CreateTempSubdirectory().FullName;
        Directory.CreateDirectory(Path.Combine(webHost, "WebRoot", "CashFlow", "language"));
        // The language file is written relative to the current directory, so a fresh temp folder
        // with the expected subfolders serves as the web host root.
        Directory.SetCurrentDirectory(webHost);
        var manager = Manager();
        // Quotes in the argument arrive backslash-escaped and are written plain. With LanguageId 1
        // the file is en.json, and TrimStart drops a byte order mark if one was written.
        manager.PrepareLanguageFile("{\\\"weekDesc\\\":\\\"week\\\",\\\"Cash\\\":\\\"Cash\\\",\\\"CustomerChecks\\\":\\\"Customer checks\\\",\\\"DebtCheck\\\":\\\"Checks payable\\\",\\\"PurchaseOrders\\\":\\\"Purchase orders\\\",\\\"CurrentAccountCredit\\\":\\\"Receivables\\\"}");
        Assert.StartsWith("{\"weekDesc\"", File.ReadAllText(Path.Combine(webHost, "WebRoot", "CashFlow", "language", "en.json")).TrimStart('\uFEFF'));

        // An EndDate at the start of the following month gives exactly two monthly periods, and
        // the row stamped at EndDate itself is left out.
        var model = new CashFlowModel { PeriodType = CashFlowPeriodType.Monthly, StartDate = new DateTime(2024, 3, 1), EndDate = new DateTime(2024, 5, 1) };
        manager.ArrangeCultureAndLanguage(model);
        var dashboard = manager.GetDashboardData(model);

        Assert.Equal(new[] { "March '24", "April '24" }, dashboard.Periods.Select(p => p.FriendlyName));
        // Cash is not income, so the first month is 300 + 200, which counts the row late on its
        // last day. The second month is 150 + (80 − 30), the receivable counting by its net.
        Assert.Equal(new[] { 500m, 200m }, dashboard.Periods.Select(p => p.IncomeAmount));
        Assert.Equal(new[] { 400m, 120m }, dashboard.Periods.Select(p => p.OutgoingAmount));
        Assert.Equal(new[] { "Cash", "Customer checks", "Receivables" }, dashboard.IncomeCashFlowItems.Select(i => i.Name));
        Assert.Equal(new[] { "Checks payable", "Purchase orders" }, dashboard.OutgoingCashFlowItems.Select(i => i.Name));
        Assert.Equal(new Dictionary<int, decimal> { [1] = 500, [2] = 150 }, dashboard.IncomeCashFlowItems[1].PeriodAmount);
        Assert.Equal(new Dictionary<int, decimal> { [1] = 0, [2] = 50 }, dashboard.IncomeCashFlowItems[2].PeriodAmount);
        // Collection 700 = 500 + 200 and payout 520 = 400 + 120, so the end is 1000 + 700 − 520 =
        // 1180.
        Assert.Equal((1000m, 700m, 520m, 1180m), (dashboard.CashAtBeginningOfPeriod, dashboard.TotalCollection, dashboard.TotalPayout, dashboard.CashAtEndOfPeriod));
        Assert.Equal(("Cash test company", "CASHTEST", "3"), (dashboard.ReportCompanyName, dashboard.ReportCompanyDBName, dashboard.ReportCompanyBrachCode));
    }

    [Fact]
    public void Rows_come_by_date_range_or_all()
    {
        var manager = Manager();

        var march = manager.GetDataByDate(new DateTime(2024, 3, 1), new DateTime(2024, 3, 31, 23, 59, 59));
        Assert.Equal(new[] { 1000m, 0m, 300m, 200m }, march.Select(r => r.POZITIF_TUTAR));
        Assert.Equal(CashFlowItemType.DebtCheck, march[1].TIP);
        Assert.All(march, r => Assert.Equal(r.INCKEYNO, r.ID));
        // GetTestData ignores dates and returns all nine rows.
        Assert.Equal(9, manager.GetTestData().Count);
    }

    [Fact]
    public void A_manager_keeps_its_session_when_another_caller_passes_one()
    {
        var manager = Manager();
        // A second Instance call with another database must not redirect the manager made before
        // it.
        CashFlowManager.Instance(new NetContextInfo { DbName = "OTHERCOMPANY", BranchId = 7, LanguageId = 1 });

        Assert.Equal(9, manager.GetTestData().Count);
    }

    [Fact]
    public void A_short_link_is_stored_without_the_flag_and_found_by_its_guid()
    {
        var manager = Manager();

        // IsFromDorlevel is dropped from the stored link, while the other parameters keep their
        // order.
        var first = manager.GetLinkMap("http://127.0.0.1/CashFlow/Dashboard?db=CASHTEST&IsFromDorlevel=true&period=2");
        var second = manager.GetLinkMap("http://127.0.0.1/CashFlow/Dashboard?db=CASHTEST");

        Assert.Equal("http://127.0.0.1/CashFlow/Dashboard?db=CASHTEST&period=2", first.Link);
        Assert.True(first.ID > 0 && second.ID > first.ID);
        Assert.NotEqual(first.GUID, second.GUID);
        var found = manager.GetLinkMapByGuid(first.GUID);
        Assert.Equal((first.ID, first.Link), (found.ID, found.Link));
        Assert.Null(manager.GetLinkMapByGuid(Guid.NewGuid().ToString()));
    }
}
