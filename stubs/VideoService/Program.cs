// Stand-in for the video service that the video task executers (Dorlevel.NTask.Executer) call.
// GET /YouTube/GetToken?CustomerID= answers a token ({"TimeStamp": ...}) encrypted with LogoCrypt;
// GET /YouTube/GetVideos and /YouTube/GetAllVideos list the videos of videos.json once the caller
// sends that time stamp back encrypted (EncryptedTimeStamp, for the same CustomerID, within five
// minutes, once). GetVideos lists only the videos published after LastUpdateDate.
// Start: dotnet run --project stubs/VideoService -- <port>   (listens on 127.0.0.1)
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using Dorlevel.Common.Models;
using Dorlevel.Utils;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;

var builder = WebApplication.CreateBuilder();
builder.WebHost.UseUrls("http://127.0.0.1:" + (args.Length > 0 ? args[0] : "9005"));
var app = builder.Build();

var crypt = new LogoCrypt();
var issued = new ConcurrentDictionary<string, (string Customer, DateTime At)>();
var videos = JsonConvert.DeserializeObject<List<PublishedVideo>>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "videos.json")));

IResult Json(object value) => Results.Content(JsonConvert.SerializeObject(value), "application/json");

app.MapGet("/YouTube/GetToken", (HttpRequest req) =>
{
    string customer = req.Query["CustomerID"];
    if (string.IsNullOrEmpty(customer)) return Results.BadRequest("CustomerID is required");
    string stamp = DateTime.UtcNow.ToString("o") + "|" + Guid.NewGuid().ToString("N");
    issued[stamp] = (customer, DateTime.UtcNow);
    return Json(crypt.Encrypt(JsonConvert.SerializeObject(new Token { TimeStamp = stamp })));
});

IResult List(HttpRequest req, bool sinceLastUpdate)
{
    string customer = req.Query["CustomerID"];
    string encrypted = req.Query["EncryptedTimeStamp"];
    if (string.IsNullOrEmpty(customer) || string.IsNullOrEmpty(encrypted)) return Results.BadRequest("CustomerID and EncryptedTimeStamp are required");

    string stamp;
    try { stamp = crypt.Decrypt(encrypted); }
    catch (Exception) { return Results.StatusCode((int)HttpStatusCode.Unauthorized); }
    if (!issued.TryRemove(stamp, out var token) || token.Customer != customer || DateTime.UtcNow - token.At > TimeSpan.FromMinutes(5))
        return Results.StatusCode((int)HttpStatusCode.Unauthorized);

    IEnumerable<PublishedVideo> list = videos;
    if (sinceLastUpdate)
    {
        if (!DateTime.TryParseExact(req.Query["LastUpdateDate"], "yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out var since))
            return Results.BadRequest("LastUpdateDate is required as yyyy-MM-ddTHH:mm:ss");
        list = list.Where(v => v.Published > since);
    }
    return Json(list.OrderByDescending(v => v.Published).Select(v => new YouTubeVideo
    {
        VideoID = v.VideoID,
        Title = WebUtility.HtmlEncode(v.Title),
        Description = WebUtility.HtmlEncode(v.Description),
    }));
}

app.MapGet("/YouTube/GetVideos", (HttpRequest req) => List(req, true));
app.MapGet("/YouTube/GetAllVideos", (HttpRequest req) => List(req, false));

app.Run();

class PublishedVideo
{
    public string VideoID { get; set; }
    public string Title { get; set; }
    public string Description { get; set; }
    public DateTime Published { get; set; }
}
