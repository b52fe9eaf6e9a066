// Stand-in for the Tiger ERP's REST service. Start: dotnet TigerRest.dll --urls http://127.0.0.1:PORT [--RunSeconds N]
// POST api/v1/token (form: grant_type=password, username, password, firmno) grants a bearer token
// to a user of tiger-data.json on one of the user's firms. With it, GET under
// api/v1/methods/ERPApplication/ works on the firm's report queue:
//   AddToReportQueue/{task}/{fileType}/{gridType}/{design}/{filter}/ queues a run of the report task
//     and answers its queue id;
//   GetQueueList/{queueId}/{statuses}/{results}/ lists the entry when its status (1 queued,
//     2 running, 3 completed) and, once completed, its result (1 OK, 2 error) are among the
//     ';'-separated numbers;
//   RunReportFromQueue/{queueId}/{force}/ runs the queued report (True: anew when it has run) and
//     answers its result once the run ends: the run is Running for RunSeconds (default 2), then
//     Completed with the report's columns and rows of tiger-data.json as its JSON file.
// Lists and results come as JSON text inside a JSON string, as the service's methods answer.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;

const int Queued = 1, Running = 2, Completed = 3, Ok = 1, Error = 2, JsonFile = 1;

var data = JsonSerializer.Deserialize<TigerData>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "tiger-data.json")),
    new JsonSerializerOptions { PropertyNameCaseInsensitive = true });
var builder = WebApplication.CreateBuilder(args);
var runTime = TimeSpan.FromSeconds(builder.Configuration.GetValue("RunSeconds", 2.0));
var app = builder.Build();
var tokens = new ConcurrentDictionary<string, (int Firm, DateTime Expires)>();
var queue = new ConcurrentDictionary<string, Entry>();
var json = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

IResult Text(object value) => Results.Json(JsonSerializer.Serialize(value, json), json);

app.MapPost("/api/v1/token", async (HttpRequest request) =>
{
    var form = await request.ReadFormAsync();
    var user = data.Users.FirstOrDefault(u => u.Username == form["username"] && u.Password == form["password"]);
    if (form["grant_type"] != "password" || user == null || !int.TryParse(form["firmno"], out var firm) || !user.Firms.Contains(firm))
        return Results.BadRequest(new { error = "invalid_grant" });
    var token = Guid.NewGuid().ToString("N");
    tokens[token] = (firm, DateTime.Now.AddHours(1));
    return Results.Ok(new { access_token = token, token_type = "bearer", expires_in = 3600 });
});

var api = app.MapGroup("/api/v1/methods/ERPApplication").AddEndpointFilter(async (context, next) =>
{
    var header = context.HttpContext.Request.Headers.Authorization.ToString();
    if (!header.StartsWith("Bearer ") || !tokens.TryGetValue(header[7..], out var token) || token.Expires < DateTime.Now)
        return Results.Unauthorized();
    context.HttpContext.Items["firm"] = token.Firm;
    return await next(context);
});

api.MapGet("AddToReportQueue/{task:int}/{fileType:int}/{gridType:int}/{design:int}/{filter:int}/",
    (HttpContext http, int task, int fileType, int gridType, int design, int filter) =>
    {
        var entry = new Entry { QueueId = Guid.NewGuid().ToString(), Firm = (int)http.Items["firm"], TaskId = task, FileType = fileType,
            GridType = gridType, DesignRef = design, FilterRef = filter, Status = Queued, QueuedAt = DateTime.Now };
        queue[entry.QueueId] = entry;
        return Results.Json(entry.QueueId);
    });

api.MapGet("GetQueueList/{queueId}/{statuses}/{results}/", (HttpContext http, string queueId, string statuses, string results) =>
{
    int[] Numbers(string list) => list.Split(';', StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToArray();
    var (status, result) = (Numbers(statuses), Numbers(results));
    return Text(queue.Values.Where(e => e.QueueId == queueId && e.Firm == (int)http.Items["firm"] && status.Contains(e.Status)
        && (e.Status != Completed || result.Contains(e.Output.Result))).Select(e => e.Row()).ToList());
});

api.MapGet("RunReportFromQueue/{queueId}/{force}/", async (HttpContext http, string queueId, bool force) =>
{
    if (!queue.TryGetValue(queueId, out var entry) || entry.Firm != (int)http.Items["firm"])
        return Results.NotFound();
    Task run;
    lock (entry)
    {
        if (entry.Run == null || force && entry.Status == Completed)
            entry.Run = Task.Run(() => RunAsync(entry));
        run = entry.Run;
    }
    // The run goes on when the caller stops waiting.
    await run;
    return Text(entry.Output);
});

app.Run();

async Task RunAsync(Entry entry)
{
    entry.Status = Running;
    await Task.Delay(runTime);
    var report = data.Reports.FirstOrDefault(r => r.Firm == entry.Firm && r.TaskId == entry.TaskId);
    entry.Output = report == null || entry.FileType != JsonFile
        ? new Output(Error, null, null, null)
        : new Output(Ok, JsonSerializer.Serialize(new
        {
            report.Columns,
            Data = report.Rows.Select(row => report.Columns.Select((c, i) => (c.Name, Value: row[i])).ToDictionary(x => x.Name, x => x.Value))
        }, json), "", $"{entry.TaskId}.json");
    entry.Status = Completed;
}

record TigerData(User[] Users, Report[] Reports);
record User(string Username, string Password, int[] Firms);
record Report(int Firm, int TaskId, Column[] Columns, JsonElement[][] Rows);
record Column(string Name, string Type);
record Output(int Result, string FileContent, string FileContentCss, string FileName);

/// <summary>A queued report run; the date and time are packed as the ERP packs them.</summary>
class Entry
{
    public string QueueId;
    public int Firm, TaskId, FileType, GridType, DesignRef, FilterRef;
    public volatile int Status;
    public DateTime QueuedAt;
    public Task Run;
    public Output Output = new(0, null, null, null);

    public object Row() => new
    {
        QUEUEID = QueueId, TASKID = TaskId, CUSTDSGREF = DesignRef, FILTERREF = FilterRef, STATUS = Status, GRIDTYPE = GridType,
        RESULT = Output.Result, DEVTYPE = FileType,
        QUEUEDATE = QueuedAt.Year * 0x10000 + QueuedAt.Month * 0x100 + QueuedAt.Day,
        QUEUETIME = QueuedAt.Hour * 0x1000000 + QueuedAt.Minute * 0x10000 + QueuedAt.Second * 0x100
    };
}
