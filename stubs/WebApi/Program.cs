// Stand-in for the product's web API, which cannot be had here: a small server on this machine that
// answers the calls GroundSchool.Core makes (POST api/{action}, see CloudAction) and keeps what it
// receives in memory, per account. The account check, a sign-in service, accepts any well-formed
// credentials; the site-licence seat service (seat/...), a licence server, always refuses.
// Start: dotnet run --project stubs/WebApi [-- http://localhost:5077]
using System.Collections.Concurrent;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

var url = args.Length > 0 ? args[0] : "http://localhost:5077";
var builder = WebApplication.CreateBuilder(new[] { "--urls", url });
builder.Logging.SetMinimumLevel(LogLevel.Warning);
var app = builder.Build();
var accounts = new ConcurrentDictionary<string, Account>(StringComparer.OrdinalIgnoreCase);
var telemetry = new List<JsonNode>();

app.MapPost("/api/{action}", async (string action, HttpRequest request) =>
{
    var form = await request.ReadFormAsync();
    string email = form["email"], password = form["password"], data = form["data"];
    Console.WriteLine($"{action} from '{email}'");

    // Telemetry is taken from anyone; every other call is made for an account.
    if (action == "SendTelemetry")
    {
        lock (telemetry)
        {
            telemetry.AddRange(JsonNode.Parse(data).AsArray().Select(x => x.DeepClone()));
            return Results.Text($"{telemetry.Count} records");
        }
    }

    if (!Regex.IsMatch(email ?? "", @"^[^@\s]+@[^@\s]+\.[^@\s]+$") || string.IsNullOrEmpty(password))
    {
        return Results.Unauthorized();
    }

    var account = accounts.GetOrAdd(email, e => new Account { Id = accounts.Count + 1, Email = e });
    lock (account)
    {
        var id = long.TryParse(form["id"], out var n) ? n : 0;
        switch (action)
        {
            case "ValidateAccount":
                return Results.Json(new { account.Id, account.Email });
            case "DeleteAccount":
                accounts.TryRemove(email, out _);
                return Results.Ok();
            case "SendSettings":
                account.Settings = JsonNode.Parse(data);
                return Results.Ok();
            case "SyncUserData":
                account.UserData = JsonNode.Parse(data);
                return Results.Ok();
            case "UploadSession":
                var file = form.Files["file"];
                if (file == null)
                {
                    return Results.BadRequest("no file");
                }
                using (var stream = file.OpenReadStream())
                {
                    var session = JsonNode.Parse(stream).AsObject();
                    account.Sessions[(long)session["Id"]] = session;
                }
                return Results.Ok();
            case "GetSessionList":
                return Results.Json(account.Sessions.Values.Select(s => new
                {
                    Id = (long)s["Id"], Name = (string)s["Name"], Synchronized = true
                }).ToArray());
            case "GetAllSessions":
                return Results.Text(new JsonArray(account.Sessions.Values.Select(s => s.DeepClone()).ToArray()).ToJsonString(),
                    "application/json");
            case "RenameSession":
                if (!account.Sessions.TryGetValue(id, out var renamed))
                {
                    return Results.NotFound();
                }
                renamed["Name"] = (string)form["name"];
                return Results.Ok();
            case "DeleteSession":
                return account.Sessions.Remove(id) ? Results.Ok() : Results.NotFound();
            default:
                return Results.NotFound();
        }
    }
});

// The site-licence seat service is a licence server: the stand-in grants no seat.
app.MapMethods("/seat/{**rest}", new[] { "GET", "POST" }, () => Results.StatusCode(StatusCodes.Status403Forbidden));

Console.WriteLine($"Web API stand-in listening on {url}");
app.Run();

class Account
{
    public int Id;
    public string Email;
    public JsonNode Settings;
    public JsonNode UserData;
    public Dictionary<long, JsonObject> Sessions = new();
}
