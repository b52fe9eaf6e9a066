// Does the web host's part for the cash-flow library and no more: keeps the language files under
// WebRoot/CashFlow/language in the host's folder, hands CashFlowManager the user's session and asks
// it for what the pages ask for, printing the answers. First it puts the run data (sql/rows.sql,
// in the tables of 010's schema scripts) on the SQL Server of the settings file.
// Usage: dotnet run --project Dorlevel.CashFlow/example -- <company db> <start dd.MM.yyyy> <end dd.MM.yyyy> [Daily|Weekly|Monthly]
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Dorlevel.CashFlow.Manager;
using Dorlevel.CashFlow.Model;
using Dorlevel.Common;
using Newtonsoft.Json;

static class Program
{
    const string EnglishLanguage = "{\"weekDesc\":\"week\",\"BankDebts\":\"Bank debts\",\"Cash\":\"Cash\",\"CustomerChecks\":\"Customer checks\"," +
        "\"CustomerPNotes\":\"Customer promissory notes\",\"DebtCheck\":\"Checks payable\",\"DebtPNotes\":\"Notes payable\",\"CustomerOrders\":\"Customer orders\"," +
        "\"PurchaseOrders\":\"Purchase orders\",\"CurrentAccountDebt\":\"Current account debt\",\"CurrentAccountCredit\":\"Current account credit\",\"BankCredit\":\"Bank credit\"}";

    static void Main(string[] args)
    {
        string db = args.Length > 0 ? args[0] : "CASHDEMO";
        DateTime start = DateTime.ParseExact(args.Length > 1 ? args[1] : "01.03.2024", "dd.MM.yyyy", CultureInfo.InvariantCulture);
        DateTime end = DateTime.ParseExact(args.Length > 2 ? args[2] : "01.05.2024", "dd.MM.yyyy", CultureInfo.InvariantCulture);
        var periodType = (CashFlowPeriodType)Enum.Parse(typeof(CashFlowPeriodType), args.Length > 3 ? args[3] : "Monthly");

        Directory.SetCurrentDirectory(AppContext.BaseDirectory);
        SqlScripts.CashFlow("sql", "sql", db, "Demo trading company");
        SqlScripts.Run(db, Path.Combine("sql", "rows.sql"));

        Directory.CreateDirectory(Path.Combine("WebRoot", "CashFlow", "language"));

        var manager = CashFlowManager.Instance(new NetContextInfo { DbName = db, BranchId = 0, LanguageId = 1 });

        // The language page saves the session's language file; the dashboard reads it back.
        manager.PrepareLanguageFile(EnglishLanguage);
        Console.WriteLine("Language file: " + File.ReadAllText(Path.Combine("WebRoot", "CashFlow", "language", "en.json")));

        var model = new CashFlowModel { PeriodType = periodType, StartDate = start, EndDate = end, BaseStartDate = start };
        manager.ArrangeCultureAndLanguage(model);
        var dashboard = manager.GetDashboardData(model);
        Console.WriteLine($"== Dashboard {dashboard.ReportCompanyName} ({dashboard.ReportCompanyDBName}) {dashboard.ReportPeriodTypeInfo} {dashboard.ReportPeriodType}");
        foreach (var period in dashboard.Periods)
            Console.WriteLine($"  {period.Id} {period.FriendlyName,-16} in {period.IncomeAmount,10} out {period.OutgoingAmount,10}");
        foreach (var item in dashboard.IncomeCashFlowItems.Concat(dashboard.OutgoingCashFlowItems))
            Console.WriteLine($"  {item.IncommingOutgoingType,-8} {item.Name,-26} {string.Join(" ", item.PeriodAmount.Select(p => p.Key + ":" + p.Value))}");
        Console.WriteLine($"  begin {dashboard.CashAtBeginningOfPeriod}{dashboard.CurrencySymbol} collection {dashboard.TotalCollection} payout {dashboard.TotalPayout} end {dashboard.CashAtEndOfPeriod}");
        Console.WriteLine("  JSON: " + JsonConvert.SerializeObject(dashboard, new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore }).Length + " characters");

        var rows = manager.GetDataByDate(start, end);
        Console.WriteLine($"== Rows {start:dd.MM.yyyy} - {end:dd.MM.yyyy}: {rows.Count} (all rows: {manager.GetTestData().Count})");
        foreach (var row in rows)
            Console.WriteLine($"  {row.ID} {row.TARIH:dd.MM.yyyy} {row.TIP,-20} +{row.POZITIF_TUTAR} -{row.NEGATIF_TUTAR} {row.ACIKLAMA}");

        var link = manager.GetLinkMap($"http://127.0.0.1/CashFlow/Dashboard?db={db}&IsFromDorlevel=true");
        var found = manager.GetLinkMapByGuid(link.GUID);
        Console.WriteLine($"== Short link {link.ID} {link.GUID} -> {found?.Link}");
    }
}
