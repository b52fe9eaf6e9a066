/*
 * Exercises the running portal end to end. Reports are stored in its database the way the add-in
 * stores them, or created through its admin requests; scheduled or queued jobs then refresh them,
 * and their status and rows are read back. Get, Scope, Admin and Bare come from the statically
 * imported Portal class and reach the portal's services and requests. Scalar writes rows directly
 * over SQL, Workbook and ExcelReport build what the add-in would save, and WaitFor polls a
 * report's DataStatus until a job ends. Reports get fresh random names or ids, so the tests can
 * share one database.
 */
using System.Diagnostics;
using MediatR;
using Microsoft.Data.SqlClient;
using Microsoft.Extensions.DependencyInjection;
using MiriTec.Shared.Cache;
using MiriTec.Shared.Configuration;
using NavSmartLib.Shared.DataAccess.Contracts;
using NavSmartLib.Shared.DataAccess.Entities;
using NavSmartLib.Shared.Enums;
using NavSmartLib.Shared.HttpClients;
using NavSmartLib.Shared.Models.BridgeService;
using NavSmartLib.Shared.Models.DTOs.WebReports;
using NavSmartLib.Shared.Models.NavTemplates;
using NPOI.SS;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;
using TelleRel.Core.BackgroundTaskQueue;
using TelleRel.Core.ErpReports.Tiger;
using TelleRel.Core.ErpReports.Tiger.Enums;
using TelleRel.Core.ErpReports.Tiger.Models;
using TelleRel.Core.Features.Report.Commands;
using TelleRel.Core.Features.Report.Queries;
using TelleRel.Core.Features.ScheduledTask.Commands;
using TelleRel.Core.Scheduler.Contracts;
using TelleRel.Core.Scheduler.Models;
using TelleRel.Core.Services;
using Xunit;
using static Refresh.Tests.Portal;

namespace Refresh.Tests;

/// <summary>
/// Report refreshes in the running portal: Excel reports the add-in saved (their workbook backup
/// and web report written here as the add-in writes them) recalculated through the bridge
/// stand-in, the add-in's query reports run, Tiger reports queued on the Tiger REST stand-in;
/// each scheduled through the portal's requests on Quartz's job store in the Navigator database.
/// </summary>
public class RefreshTests
{
    /// <summary>
    /// The connection string comes from the portal's own configuration, so rows written here land
    /// in the database the portal reads.
    /// </summary>
    static readonly string Connection = Get<INavigatorConfiguration>().ConnectionString;

    /// <summary>
    /// Opens a connection per call and returns the first column of the first row, which lets the
    /// inserts below return their new id through SELECT SCOPE_IDENTITY(). AddWithValue infers each
    /// parameter's SQL type from its value, so a byte array is sent as binary.
    /// </summary>
    static object Scalar(string sql, params (string Name, object Value)[] parameters)
    {
        using var connection = new SqlConnection(Connection);
        connection.Open();
        using var command = new SqlCommand(sql, connection);
        foreach (var (name, value) in parameters) command.Parameters.AddWithValue(name, value);
        return command.ExecuteScalar();
    }

    /// <summary>An xlsx whose sheet "Rapor" holds the table "Tablo1" of the header and rows, cells starting with '=' as formulas.</summary>
    static byte[] Workbook(string[] header, IEnumerable<string[]> rows)
    {
        // Row 0 is the header and each data row follows it. A cell text starting with '=' is
        // stored as a formula without the '=', so "=CARI_BAKIYE(A2,...)" becomes the formula
        // CARI_BAKIYE(A2,...). Every row must hold at least header.Length texts.
        using var workbook = new XSSFWorkbook();
        var sheet = (XSSFSheet)workbook.CreateSheet("Rapor");
        var all = rows.Prepend(header).ToList();
        for (var r = 0; r < all.Count; r++)
        {
            var row = sheet.CreateRow(r);
            for (var c = 0; c < header.Length; c++)
                if (all[r][c].StartsWith('=')) row.CreateCell(c).SetCellFormula(all[r][c][1..]);
                else row.CreateCell(c).SetCellValue(all[r][c]);
        }
        var table = sheet.CreateTable();
        table.Name = table.DisplayName = "Tablo1";
        // The table spans from A1 to the last row and column; two columns with two data rows give
        // A1:B3.
        table.SetCellReferences(new AreaReference(new CellReference(0, 0), new CellReference(all.Count - 1, header.Length - 1), SpreadsheetVersion.EXCEL2007));
        using var stream = new MemoryStream();
        workbook.Write(stream);
        return stream.ToArray();
    }

    /// <summary>What the add-in saves for a workbook report: the workbook's backup and the web report of its table.</summary>
    static int ExcelReport(byte[] workbook, string template)
    {
        // A random id links the backup row to the report row through WorkbookId.
        var workbookId = Random.Shared.Next(1000, int.MaxValue);
        // A null workbook writes no backup, which leaves a report with a WorkbookId but no stored
        // workbook.
        if (workbook != null)
            Scalar("INSERT INTO QDMBackup (WorkbookId, CreatedDate, FileData) VALUES (@w, GETDATE(), @f)", ("@w", workbookId), ("@f", workbook));
        // SCOPE_IDENTITY() returns numeric, so it is cast to int in SQL before Convert.ToInt32
        // reads it.
        return Convert.ToInt32(Scalar("INSERT INTO QDMWebReport (FolderId, Name, Published, CreatedDate, CreatedBy, TemplateJson, Type, Source, DataStatus, WorkbookId) " +
            "VALUES (1, @n, 1, GETDATE(), 1, @t, 1, 0, 0, @w); SELECT CAST(SCOPE_IDENTITY() AS int)", ("@n", $"Rapor {Guid.NewGuid():N}"), ("@t", template), ("@w", workbookId)));
    }

    static async Task<QDMWebReport> Report(int id)
    {
        // Each read uses a new scope, so every poll gets its own unit of work instead of one held
        // across the loop.
        using var scope = Scope();
        return await scope.ServiceProvider.GetRequiredService<IUnitOfWork>().WebReports.FindByIdAsync(id);
    }

    /// <summary>
    /// Polls every 100 ms and returns the first status found in the list. After 60 seconds it
    /// returns whatever status the report has, so a timeout shows up as a failed equality rather
    /// than a hang.
    /// </summary>
    static async Task<DataStatusType> WaitFor(int id, params DataStatusType[] statuses)
    {
        var watch = Stopwatch.StartNew();
        while (true)
        {
            var status = (DataStatusType)(await Report(id)).DataStatus;
            if (statuses.Contains(status) || watch.Elapsed > TimeSpan.FromSeconds(60)) return status;
            await Task.Delay(100);
        }
    }

    /// <summary>
    /// Reads the first page, up to 50 rows, through the admin request; each row is a dictionary
    /// keyed by column name.
    /// </summary>
    static async Task<List<IDictionary<string, object>>> Rows(int id) =>
        (await Admin(new GetWebReportDataQuery { Id = id, CurrentPage = 1, PageSize = 50 })).Data.Items.Cast<IDictionary<string, object>>().ToList();

    /// <summary>
    /// Points at the table Tablo1 on sheet Rapor that Workbook builds, and marks it as holding
    /// formulas.
    /// </summary>
    const string TableTemplate = """{"ObjectType":1,"WorksheetName":"Rapor","ReportName":"Tablo1","HasFormula":true}""";

    [Fact]
    public async Task AnUpdatedExcelReportIsRecalculatedThroughTheBridgeAndStored()
    {
        var id = ExcelReport(Workbook(["Kod", "Bakiye"], [["120.001", "=CARI_BAKIYE(A2,\"\",\"\",\"\",\"\",0,\"\",\"\")"], ["320.001", "=CARI_BAKIYE(A3,\"\",\"\",\"\",\"\",0,\"\",\"\")"]]), TableTemplate);
        var report = await Report(id);
        using var scope = Scope();
        var bridge = scope.ServiceProvider.GetRequiredService<IBridgeServiceClient>();
        // Logging out first closes any session left for this user, so the logout at the end
        // reports on the job's session alone.
        await bridge.LogoutAsync(new BridgeLogoutRequest { UserId = 1, Platform = "api" });

        // Updating the report is what starts its refresh; the test then waits for the job to
        // finish.
        await Admin(new UpdateWebReportCommand { Id = id, FolderId = report.FolderId, Name = report.Name, Template = TableTemplate, Type = "Table" });

        Assert.Equal(DataStatusType.Updated, await WaitFor(id, DataStatusType.Updated, DataStatusType.CreateError));
        // The balances are what the bridge answers for the two account codes, read back as text.
        Assert.Equal([("120.001", "3150.5"), ("320.001", "-2000")], (await Rows(id)).Select(r => ((string)r["Kod"], (string)r["Bakiye"])));
        // The job's bridge session was closed after the run.
        Assert.False((await bridge.LogoutAsync(new BridgeLogoutRequest { UserId = 1, Platform = "api" })).Succeeded);
    }

    static string Job() => Guid.NewGuid().ToString();

    static Dictionary<string, int> Data(int id) => new() { ["JobDataReportId"] = id };

    [Fact]
    public async Task ScheduledTasksAreCreatedWithTheirReportChangedAndDeletedAndARunningRefreshIsCancelled()
    {
        // The report's schedule is kept while the report's own transaction is open.
        var watch = Stopwatch.StartNew();
        // Creates the report together with a daily schedule at 06:30 on all seven days.
        var id = (await Admin(new CreateWebReportCommand { FolderId = 1, Name = $"Rapor {Guid.NewGuid():N}", Template = TableTemplate, Type = "Table",
            ScheduledTasks = [new WebReportTaskRequestDto { UpdateFrequency = "Daily", StartTime = new DateTime(2024, 5, 1, 6, 30, 0), SelectedDays = [1, 2, 3, 4, 5, 6, 7], RecurringIntervalType = "UnDefine" }] })).Data;
        Assert.True(watch.Elapsed < TimeSpan.FromSeconds(10), $"{watch.Elapsed}");
        using var scope = Scope();
        var task = Assert.Single(await scope.ServiceProvider.GetRequiredService<IUnitOfWork>().WebReportTasks.FindByReportIdAsync(id));
        // A report without a workbook is an ERP report: refreshed by Tiger jobs.
        Assert.Equal(((int)ReportSourceType.TigerDataQueryEngineSQL, (int)TaskJobType.TigerDataRefresh), ((await Report(id)).Source, task.JobClassType));
        var scheduler = Get<ISchedulerManager>();
        // The trigger's next fire time keeps the schedule's 06:30.
        var next = (await scheduler.GetTriggerInfo(task.JobKey)).Data.NextFireTime;
        Assert.Equal((6, 30), (next?.Hour, next?.Minute));

        // The Quartz cron "0 15 7 ? * *" fires at second 0, minute 15, hour 7 every day, so the
        // next fire moves to 07:15.
        await Admin(new UpdateScheduledTaskCommand { JobKey = task.JobKey, JobClassType = task.JobClassType, JobData = Data(id), CronExpression = "0 15 7 ? * *", StartTime = DateTime.Now });
        next = (await scheduler.GetTriggerInfo(task.JobKey)).Data.NextFireTime;
        Assert.Equal((7, 15), (next?.Hour, next?.Minute));

        await Admin(new DeleteScheduledTaskCommand { JobKey = task.JobKey });
        // Once the task is deleted, its trigger can no longer be found.
        Assert.False((await scheduler.GetTriggerInfo(task.JobKey)).Succeeded);

        // A refresh long enough to be cancelled: one bridge call per row.
        var rows = Enumerable.Range(2, 1500).Select(r => new[] { "120.001", $"=CARI_BAKIYE(A{r},\"\",\"\",\"\",\"\",0,\"\",\"\")" });
        // The formula in row r refers to A{r}, that row's own Kod cell, for r from 2 to 1501.
        var slow = ExcelReport(Workbook(["Kod", "Bakiye"], rows), TableTemplate);
        await Admin(new CreateOneTimeScheduledTaskCommand { JobKey = Job(), JobClassType = (int)TaskJobType.ExcelDataRefresh, JobData = Data(slow) });
        // Updated also ends the wait, so a refresh that finished before the cancel fails this
        // assertion instead of hanging.
        Assert.Equal(DataStatusType.Creating, await WaitFor(slow, DataStatusType.Creating, DataStatusType.Updated));

        var cancel = await Admin(new CancelRunningJobsCommand { ReportID = slow });

        Assert.True(cancel.Succeeded, cancel.Message);
        // The cancelled run ends as CreateError because the report had no data before it.
        Assert.Equal(DataStatusType.CreateError, await WaitFor(slow, DataStatusType.CreateError, DataStatusType.Updated));
        // The cancelled run leaves no snapshot table named after the report.
        Assert.False(await scope.ServiceProvider.GetRequiredService<ISnapshotService>().IsTableExistsAsync($"LMN_SNAPSHOT_{slow}"));
    }

    [Fact]
    public async Task AQueryTableReportRunsItsStoredQuery()
    {
        // A query report whose stored SQL reads NavigatorFirm, written directly into the add-in's
        // table.
        var reportId = Convert.ToInt32(Scalar("INSERT INTO QDM_XLSMART (REPORTNAME, MODELTYPE, REPORTSQL) VALUES (N'Firmalar', 0, N'SELECT Name AS Firma, Title AS Unvan FROM NavigatorFirm ORDER BY Id'); SELECT CAST(SCOPE_IDENTITY() AS int)"));
        // The column names are stored with brackets, and one has a trailing space. They come back
        // without either, in insertion order, with Unvan before Firma.
        Scalar("INSERT INTO QDMXlSmartColumn (ReportId, Name) VALUES (@r, N'[Unvan]'); INSERT INTO QDMXlSmartColumn (ReportId, Name) VALUES (@r, N'[Firma] ')", ("@r", reportId));
        // The template names the stored query report by ReportId, and no workbook is written; the
        // template later reads back as a NavQueryTable.
        var id = ExcelReport(null, $$"""{"ObjectType":7,"WorksheetName":"Rapor","ReportName":"Sorgu1","ReportId":{{reportId}}}""");

        await Admin(new CreateOneTimeScheduledTaskCommand { JobKey = Job(), JobClassType = (int)TaskJobType.ExcelDataRefresh, JobData = Data(id) });

        Assert.Equal(DataStatusType.Updated, await WaitFor(id, DataStatusType.Updated, DataStatusType.CreateError));
        // The rows are the two firms in the portal's database, in Id order.
        Assert.Equal([("DORLEVEL", "Dorlevel Ticaret A.Ş."), ("DORLEVEL2", "Dorlevel Sanayi A.Ş.")], (await Rows(id)).Select(r => ((string)r["Firma"], (string)r["Unvan"])));
        Assert.Equal(["Unvan", "Firma"], ((NavQueryTable)(await Report(id)).Template).Columns.Select(c => c.FieldName));
    }

    [Fact]
    public async Task ATigerReportIsQueuedRunAndItsRowsStored()
    {
        // AdditionalInfo carries the Tiger report settings, and the update below passes it back
        // unchanged so the refresh still has them.
        var id = (await Admin(new CreateWebReportCommand { FolderId = 1, Name = $"Rapor {Guid.NewGuid():N}", Template = TableTemplate, Type = "Table",
            AdditionalInfo = """{"LFIRMID":1,"LREPORTID":101,"LREPORTTYPE":0,"LCUSTDSGID":0,"LFILTERID":0}""" })).Data;
        var report = await Report(id);

        await Admin(new UpdateWebReportCommand { Id = id, FolderId = report.FolderId, Name = report.Name, Template = TableTemplate, AdditionalInfo = report.AdditionalInfo, Type = "Table" });

        // A failed Tiger refresh ends as UpdateError, so that status also ends the wait.
        Assert.Equal(DataStatusType.Updated, await WaitFor(id, DataStatusType.Updated, DataStatusType.UpdateError));
        // The stored rows keep their decimal and DateTime values rather than text.
        Assert.Equal([("120.001", 3150.5m, new DateTime(2024, 3, 12)), ("120.002", 800m, new DateTime(2024, 1, 20)), ("320.001", -2000m, new DateTime(2024, 2, 15))],
            (await Rows(id)).Select(r => ((string)r["Kod"], (decimal)r["Bakiye"], (DateTime)r["SonIslem"])));
    }

    [Fact]
    public async Task AJobStatusSetsTheReportDataStatusByWhetherTheReportHasDataYet()
    {
        var id = ExcelReport(null, TableTemplate);
        // Sends a job status for the report and reads the DataStatus it leads to.
        async Task<DataStatusType> After(JobStatusType status)
        {
            await Admin(new UpdateReportDataStatusCommand { Id = id, JobStatus = status });
            return (DataStatusType)(await Report(id)).DataStatus;
        }

        // Before the report has data, Starting maps to Creating, Failed and Canceled map to
        // CreateError, and Completed maps to Updated.
        Assert.Equal([DataStatusType.Creating, DataStatusType.CreateError, DataStatusType.CreateError, DataStatusType.Updated],
            [await After(JobStatusType.Starting), await After(JobStatusType.Failed), await After(JobStatusType.Canceled), await After(JobStatusType.Completed)]);
        // Saving columns, even with no rows, makes the report count as having data.
        await Admin(new SaveReportDataCommand { ReportId = id, Columns = [new() { Name = "Kod", Type = "String" }], Data = [] });
        // From this point the same kinds of status map to Updating, UpdateError and Updated.
        Assert.Equal([DataStatusType.Updating, DataStatusType.UpdateError, DataStatusType.UpdateError, DataStatusType.Updated],
            [await After(JobStatusType.Processing), await After(JobStatusType.Faulted), await After(JobStatusType.CompletedWithError), await After(JobStatusType.Succeeded)]);
        // Undefined has no mapping and is refused with NotSupportedException.
        await Assert.ThrowsAsync<NotSupportedException>(() => After(JobStatusType.Undefined));
    }

    [Fact]
    public async Task ARowWithEmptyCellsIsStored()
    {
        var id = ExcelReport(null, TableTemplate);
        // An ExpandoObject used as a dictionary lets a row carry null for its DateTime and Int
        // columns.
        IDictionary<string, object> row = new System.Dynamic.ExpandoObject();
        row["Kod"] = "120.001";
        row["SonIslem"] = null;
        row["Miktar"] = null;

        var saved = await Admin(new SaveReportDataCommand { ReportId = id, Columns = [new() { Name = "Kod", Type = "String" }, new() { Name = "SonIslem", Type = "DateTime" }, new() { Name = "Miktar", Type = "Int" }], Data = [(System.Dynamic.ExpandoObject)row] });

        // The save must succeed despite the null cells, and the filled cell must read back.
        Assert.True(saved.Succeeded, saved.Message);
        Assert.Equal("120.001", (await Rows(id)).Single()["Kod"]);
    }

    [Fact]
    public async Task AQueuedTigerReportWaitsInTheQueueUntilItsRunIsCompleted()
    {
        var id = (await Admin(new CreateWebReportCommand { FolderId = 1, Name = $"Rapor {Guid.NewGuid():N}", Template = TableTemplate, Type = "Table" })).Data;
        // The services are taken straight from Bare, so the test handles and dequeues the queue's
        // items itself.
        var queue = Bare.GetRequiredService<IBackgroundTaskQueue>();
        var cache = Bare.GetRequiredService<INavigatorCache>();
        var client = Bare.GetRequiredService<ITigerReportClient>();
        var parameters = new TigerReportParameters { FirmId = 1, TaskId = 102, FileType = TigerReportFileType.Json };
        // Sends the command through MediatR in a new scope, then returns the next queued item, or
        // null when the queue is empty.
        async Task<IRequest> Handle(UpdateTigerReportCommand command)
        {
            using (var scope = Bare.CreateScope())
                await scope.ServiceProvider.GetRequiredService<IMediator>().Send(command);
            return queue.WorkItemsCount == 0 ? null : await queue.Dequeue(default);
        }
        // The queue id comes from adding the report to the Tiger report queue.
        var queued = new UpdateTigerReportCommand { ReportId = id, QueueId = await client.AddToReportQueueAsync(parameters), Parameters = parameters };

        // Queued: its run is started and it waits in the queue again.
        Assert.Same(queued, await Handle(queued));
        Assert.NotNull(await cache.GetAsync<UpdateTigerReportCommand>($"erp:queue:{queued.QueueId}"));
        // Waits up to 100 × 200 ms = 20 s for the queue entry to reach Completed.
        for (var wait = 0; wait < 100 && (await client.GetQueueListAsync(1, queued.QueueId, "1;2;3", "1;2")).Single().Status != TigerReportStatusType.Completed; wait++)
            await Task.Delay(200);

        // Completed: its rows are stored and it leaves the queue.
        Assert.Null(await Handle(queued));
        Assert.Null(await cache.GetAsync<UpdateTigerReportCommand>($"erp:queue:{queued.QueueId}"));
        Assert.Equal(DataStatusType.Updated, (DataStatusType)(await Report(id)).DataStatus);
        Assert.Equal([("ST-01", 40, false), ("ST-02", 3, true)], (await Rows(id)).Select(r => ((string)r["Stok"], (int)r["Miktar"], (bool)r["Kritik"])));

        // A queue entry the ERP does not know leaves the queue too.
        var unknown = new UpdateTigerReportCommand { ReportId = id, QueueId = Guid.NewGuid().ToString(), Parameters = parameters };
        // Seeds a cache entry for a queue id the Tiger client never issued.
        await cache.SetAsync($"erp:queue:{unknown.QueueId}", unknown, 60);
        Assert.Null(await Handle(unknown));
        Assert.Null(await cache.GetAsync<UpdateTigerReportCommand>($"erp:queue:{unknown.QueueId}"));
    }
}
