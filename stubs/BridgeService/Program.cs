// Stand-in for the ERP bridge service that BridgeServiceClient talks to. Start:
//   dotnet run --project stubs/BridgeService [-- PORT]
// Listens on 127.0.0.1 at PORT, else at ErpBridgeServicePort of the settings file (DbConfigCls.FilePath).
// POST api/bridge/login, logout, execute and formula take the request models as JSON and answer a
// Result: login checks the users of bridge-data.json and opens an in-memory session on the chosen
// companies; execute and formula run an ERP method of Erp.cs in an open session.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Text.Json;
using BridgeService;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using NavSmartLib.DbConfig;
using NavSmartLib.Shared.Extensions;
using NavSmartLib.Shared.Models.BridgeService;
using NavSmartLib.Shared.Models.WrapperModels;

var port = args.Length > 0 && int.TryParse(args[0], out var p) ? p
    : ((File.Exists(DbConfigCls.FilePath) ? File.ReadAllText(DbConfigCls.FilePath).FromJson<DbConfigCls>() : null) ?? new DbConfigCls()).ErpBridgeServicePort;
var data = JsonSerializer.Deserialize<ErpData>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "bridge-data.json")),
    new JsonSerializerOptions { PropertyNameCaseInsensitive = true });
var instance = $"{Environment.MachineName}:{port}";
var sessions = new ConcurrentDictionary<string, Session>();

var builder = WebApplication.CreateBuilder();
builder.WebHost.UseUrls($"http://127.0.0.1:{port}");
var app = builder.Build();

// Messages follow the Accept-Language the client sets (Turkish or English).
static string Text(HttpRequest request, string english, string turkish)
    => request.Headers.AcceptLanguage.ToString().StartsWith("tr", StringComparison.OrdinalIgnoreCase) ? turkish : english;

static IResult Fail<T>(string message, int status) => Results.Json(new ErrorResult<T>(message), statusCode: status);

app.MapPost("/api/bridge/login", (BridgeDorlevelLoginRequest login, HttpRequest request) =>
{
    var user = data.Users.FirstOrDefault(u => string.Equals(u.Username, login.Username, StringComparison.OrdinalIgnoreCase) && u.Password == login.Password);
    if (user == null)
        return Fail<BridgeLoginResponse>(Text(request, "Wrong user name or password.", "Kullanıcı adı veya şifre hatalı."), 401);

    // A login without companies (NavSmart, Tiger) opens all of them.
    var requested = login.Companies?.Length > 0 ? login.Companies : data.Companies.Select(c => c.Name).ToArray();
    var companies = requested.Select(name => data.Companies.FirstOrDefault(c => string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase))?.Name).ToArray();
    var unknown = requested.Where((name, i) => companies[i] == null).FirstOrDefault();
    if (unknown != null)
        return Fail<BridgeLoginResponse>(Text(request, $"Unknown company {unknown}.", $"{unknown} şirketi bulunamadı."), 400);

    var sessionId = Guid.NewGuid().ToString("N");
    sessions[sessionId] = new Session(user, companies, login.Platform);
    return Results.Json(new SuccessResult<BridgeLoginResponse>(new BridgeLoginResponse
    {
        SessionId = sessionId,
        BridgeInstance = instance,
        UserId = user.Id,
        IsAdmin = user.IsAdmin
    }));
});

// Closes every session the user holds on the platform.
app.MapPost("/api/bridge/logout", (BridgeLogoutRequest logout, HttpRequest request) =>
{
    var closed = sessions.Where(s => s.Value.User.Id == logout.UserId && s.Value.Platform == logout.Platform)
        .Count(s => sessions.TryRemove(s.Key, out _));
    return closed > 0
        ? Results.Json(new SuccessResult<bool>(true))
        : Fail<bool>(Text(request, "The user has no open session.", "Kullanıcının açık oturumu yok."), 400);
});

IResult Run(BridgeFunctionRequest call, string service, HttpRequest request)
{
    if (call.InstanceName != instance || call.SessionId == null || !sessions.TryGetValue(call.SessionId, out var session))
        return Fail<BridgeMethodResponse>(Text(request, "The session is not open.", "Oturum açık değil."), 401);
    if (!string.IsNullOrEmpty(service) || call.MethodName == null || !Erp.Methods.TryGetValue(call.MethodName, out var method))
        return Fail<BridgeMethodResponse>(Text(request, $"Unknown method {service}{call.MethodName}.", $"{service}{call.MethodName} metodu bulunamadı."), 400);
    try
    {
        var arguments = (call.Parameters ?? Array.Empty<object>()).Select(a => a is JsonElement e ? e : default).ToArray();
        return Results.Json(new SuccessResult<BridgeMethodResponse>(new BridgeMethodResponse { Value = method(new Call(data, session, arguments)) }));
    }
    catch (Exception e) when (e is BridgeError || e is IndexOutOfRangeException)
    {
        return Fail<BridgeMethodResponse>(e is BridgeError ? e.Message : $"{call.MethodName}: too few arguments.", 400);
    }
}

app.MapPost("/api/bridge/execute", (BridgeMethodRequest call, HttpRequest request) => Run(call, call.ServiceName, request));
app.MapPost("/api/bridge/formula", (BridgeFunctionRequest call, HttpRequest request) => Run(call, null, request));
app.Run();
