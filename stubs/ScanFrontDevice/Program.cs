// Stand-in for the ScanFront 400 device, used to run the administration tool without the hardware.
// One process plays one device (state in memory): the web application under /chorin-webapp and the
// web API under /api/v2, as ../shared/scanfront-device.md (from the project root) describes, over HTTPS and HTTP.
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;

const string Usage = "usage: ScanFrontDevice --address 127.0.0.x [--ssl-port 50443] [--port 50080] " +
    "[--admin-password PW] [--device-password PW] [--user NAME=SERVER]... [--version 1.0.0] " +
    "[--remote-off] [--held] [--older-model]";

string? address = null;
int sslPort = 50443, port = 50080;
string adminPassword = "", devicePassword = "", version = "1.0.0";
bool remoteOff = false, held = false, olderModel = false;
var users = new List<(string Name, string Server)>();
try
{
    for (int i = 0; i < args.Length; i++)
    {
        string Value() => i + 1 < args.Length ? args[++i] : throw new ArgumentException($"{args[i]} needs a value");
        switch (args[i])
        {
            case "--address": address = Value(); break;
            case "--ssl-port": sslPort = int.Parse(Value()); break;
            case "--port": port = int.Parse(Value()); break;
            case "--admin-password": adminPassword = Value(); break;
            case "--device-password": devicePassword = Value(); break;
            case "--version": version = Value(); break;
            case "--user": users.Add(Device.SplitUser(Value(), '=')); break;
            case "--remote-off": remoteOff = true; break;
            case "--held": held = true; break;
            case "--older-model": olderModel = true; break;
            default: throw new ArgumentException($"unknown option {args[i]}");
        }
    }
    if (address == null) throw new ArgumentException("--address is required");
}
catch (Exception e) when (e is ArgumentException or FormatException)
{
    Console.Error.WriteLine(e.Message);
    Console.Error.WriteLine(Usage);
    return 2;
}

var gate = new object();                          // guards everything below
var sessions = new Dictionary<string, bool>();    // web application session id -> logged in
var connections = new Dictionary<string, bool>(); // web API connection id -> administrator

// Self-signed certificate for HTTPS, re-imported from PFX so that Kestrel can use its key.
using var rsa = RSA.Create(2048);
var certRequest = new CertificateRequest($"CN=ScanFront400 {address}", rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
using var selfSigned = certRequest.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddYears(5));
var httpsCert = X509CertificateLoader.LoadPkcs12(selfSigned.Export(X509ContentType.Pfx), null);

var builder = WebApplication.CreateBuilder();
builder.Logging.ClearProviders();
builder.WebHost.ConfigureKestrel(k =>
{
    k.Limits.MaxRequestBodySize = null;
    k.Listen(IPAddress.Parse(address), sslPort, o => o.UseHttps(httpsCert));
    k.Listen(IPAddress.Parse(address), port);
});
var app = builder.Build();

app.Run(async ctx =>
{
    string path = ctx.Request.Path.Value ?? "/";
    if (olderModel)
        await Reply(ctx, Device.OlderModelLoginPage);
    else if (path.StartsWith("/api/v2/", StringComparison.OrdinalIgnoreCase))
        await Api(ctx, path["/api/v2/".Length..].Trim('/'));
    else if (path == "/chorin-webapp" || path.StartsWith("/chorin-webapp/", StringComparison.OrdinalIgnoreCase))
        await WebApp(ctx, path["/chorin-webapp".Length..].Trim('/'));
    else if (path == "/")
        ctx.Response.Redirect("/chorin-webapp/"); // the web menu's top, where Open Web Menu goes
    else
        ctx.Response.StatusCode = 404;
});

await app.StartAsync();
Log("listening");
await app.WaitForShutdownAsync();
return 0;

// ---- 1. The web application ----
async Task WebApp(HttpContext ctx, string route)
{
    var req = ctx.Request;
    string sid = req.Cookies["JSESSIONID"] ?? "";
    bool loggedIn;
    lock (gate)
    {
        if (!sessions.TryGetValue(sid, out loggedIn))
        {
            sid = Guid.NewGuid().ToString("N");
            sessions[sid] = false;
            ctx.Response.Cookies.Append("JSESSIONID", sid, new CookieOptions { Path = "/" });
        }
    }
    var form = req.HasFormContentType ? await req.ReadFormAsync() : FormCollection.Empty;
    bool post = HttpMethods.IsPost(req.Method);

    if (route == "")
    {
        await Reply(ctx, Device.Page("Top", "<a href=\"Login/\">Login</a>"));
    }
    else if (route.Equals("Login", StringComparison.OrdinalIgnoreCase))
    {
        if (!post) { await Reply(ctx, Device.LoginPage(false)); return; }
        bool ok = form["managerPassword"].ToString() == adminPassword;
        lock (gate) sessions[sid] = ok;
        Log(ok ? "login ok" : "login refused");
        await Reply(ctx, ok ? Device.MenuPage : Device.LoginPage(true));
    }
    else if (!loggedIn)
    {
        await Reply(ctx, Device.SessionErrorPage);
    }
    else if (route.Equals("AllBackup/initial", StringComparison.OrdinalIgnoreCase))
    {
        string settings;
        lock (gate) settings = Device.WriteSettings(version, users);
        ctx.Response.Headers.ContentDisposition = "attachment; filename=\"settings.dat\"";
        await Reply(ctx, settings, "application/octet-stream");
    }
    else if (route.Equals("AllRestore/initial", StringComparison.OrdinalIgnoreCase))
    {
        await Reply(ctx, Device.RestorePage(false));
    }
    else if (route.Equals("AllRestore/restoreByPc", StringComparison.OrdinalIgnoreCase))
    {
        var file = form.Files.GetFile("importFile");
        string text = "";
        if (file != null)
            using (var reader = new StreamReader(file.OpenReadStream(), Encoding.UTF8))
                text = await reader.ReadToEndAsync();
        var restored = Device.ReadSettings(text);
        if (restored != null)
            lock (gate) { version = restored.Value.Version; users = restored.Value.Users; }
        Log(restored != null ? "restored settings" : "restore refused");
        await Reply(ctx, Device.RestorePage(restored == null));
    }
    else if (route.Equals("UserManagement/initial", StringComparison.OrdinalIgnoreCase))
    {
        string html;
        lock (gate) html = Device.UserManagementPage(users);
        await Reply(ctx, html);
    }
    else if (route.Equals("VersionInformation/initial", StringComparison.OrdinalIgnoreCase))
    {
        string html;
        lock (gate) html = Device.VersionInformationPage(version);
        await Reply(ctx, html);
    }
    else
    {
        ctx.Response.StatusCode = 404;
        await Reply(ctx, Device.Page("Not Found", "Not Found"));
    }
}

// ---- 2. The web API ----
async Task Api(HttpContext ctx, string name)
{
    if (remoteOff) { ctx.Response.StatusCode = 401; return; }
    var req = ctx.Request;
    var form = req.HasFormContentType ? await req.ReadFormAsync() : FormCollection.Empty;
    string P(string key) => req.Query.ContainsKey(key) ? req.Query[key].ToString() : form[key].ToString();

    string json;
    switch (name.ToLowerInvariant())
    {
        case "connect":
            json = Connect(P("user"), P("password"));
            break;
        case "disconnect":
            bool known;
            lock (gate) known = connections.Remove(P("id"));
            if (known) Log($"disconnect {P("id")}");
            json = Result(known ? 0 : 2);
            break;
        case "controller":
            lock (gate) known = connections.ContainsKey(P("id"));
            json = known ? "{\"result\":0,\"mode\":\"normal\"}" : Result(2);
            break;
        case "upload":
            json = Result(await Upload(P("id"), P("password"), form.Files.GetFile("module")));
            break;
        default:
            json = Result(8); // ERROR_INVALID_API
            break;
    }
    await Reply(ctx, json, "application/json");
}

string Connect(string user, string password)
{
    bool admin = user != "" || password != "";
    lock (gate)
    {
        if (admin)
        {
            bool nameOk = user == "" || user.Equals("administrator", StringComparison.OrdinalIgnoreCase) || user.Contains('\\');
            if (!nameOk || password != adminPassword) { Log("connect refused (100)"); return Result(100); }
            if (held || connections.ContainsValue(true)) { Log("connect refused (1): administrator connection already open"); return Result(1); }
        }
        string id = Guid.NewGuid().ToString("N");
        connections[id] = admin;
        Log($"connect {(admin ? "administrator" : "user")} {id}");
        return $"{{\"result\":0,\"connectionid\":\"{id}\"}}";
    }
}

async Task<int> Upload(string id, string password, IFormFile? file)
{
    lock (gate)
        if (!connections.ContainsKey(id)) return 2;
    if (password != devicePassword) { Log("upload refused (13): device password"); return 13; }
    if (file == null) { Log("upload refused (99): no module part"); return 99; }
    using var buffer = new MemoryStream();
    await file.CopyToAsync(buffer);
    var (ok, message, newVersion) = ModuleCheck.Check(buffer.ToArray());
    if (ok && newVersion != null)
        lock (gate) version = newVersion;
    Log(ok ? message : $"upload refused (99): {message}");
    return ok ? 0 : 99;
}

static string Result(int result) => $"{{\"result\":{result}}}";

static async Task Reply(HttpContext ctx, string body, string contentType = "text/html; charset=UTF-8")
{
    ctx.Response.ContentType = contentType;
    await ctx.Response.WriteAsync(body, Encoding.UTF8);
}

static void Log(string line) => Console.WriteLine(line);
