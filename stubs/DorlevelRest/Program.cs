// Stand-in for the Dorlevel ERP's REST service. Start: dotnet DorlevelRest.dll --urls http://127.0.0.1:PORT
// POST /api/token (form: grant_type=password, branchcode, dbname, dbuser, dbpassword, username,
// password) answers an access token when a user of users.json matches all of them, else 400.
using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

var users = JsonSerializer.Deserialize<User[]>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "users.json")));

var app = WebApplication.CreateBuilder(args).Build();
app.MapPost("/api/token", async (HttpRequest request) =>
{
    var form = await request.ReadFormAsync();
    var user = form["grant_type"] == "password"
        ? users.FirstOrDefault(u => u.BranchCode.ToString() == form["branchcode"] && u.DatabaseName == form["dbname"]
            && u.DatabaseUser == form["dbuser"] && u.DatabasePassword == form["dbpassword"]
            && u.Username == form["username"] && u.Password == form["password"])
        : null;
    if (user == null)
        return Results.BadRequest(new { error = "invalid_grant" });
    return Results.Ok(new { access_token = Guid.NewGuid().ToString("N"), token_type = "bearer", expires_in = 3600 });
});
app.Run();

record User(int BranchCode, string DatabaseName, string DatabaseUser, string DatabasePassword, string Username, string Password);
