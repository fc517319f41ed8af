// Stand-in for the game server and the asset host: an ASP.NET Core minimal API bound to 127.0.0.1.
// POST endpoints (form fields, application/x-www-form-urlencoded) answer JSON computed by Game;
// GET /gacha/<platform>/<bundle> serves the asset bundles that LoadAsset asks for.
// Run: dotnet run --project stubs/GameServer -- --urls http://127.0.0.1:5080
using System.Net;
using System.Text.Encodings.Web;
using System.Text.Json;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace GameServer;

public static class Server
{
    public const string DefaultUrl = "http://127.0.0.1:5080";

    // Bundles: a plain text list of asset names, one a line. The manifest bundle is named after
    // the platform folder (any name) and lists the bundle names.
    public static readonly Dictionary<string, string[]> Bundles = new()
    {
        ["character"] = Enumerable.Range(0, 20).Select(i => "a_" + i.ToString("D2")).ToArray(),
    };

    static readonly JsonSerializerOptions Json = new() { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

    public static int Main(string[] args)
    {
        Build(args).Run();
        return 0;
    }

    // Builds, starts and returns the app on the given URL ("http://127.0.0.1:0" picks a free port);
    // the bound address is then in app.Urls. The Game state is the app's singleton service.
    public static WebApplication Start(string url = "http://127.0.0.1:0")
    {
        var app = Build(Array.Empty<string>(), url);
        app.StartAsync().GetAwaiter().GetResult();
        return app;
    }

    public static WebApplication Build(string[] args, string url = null)
    {
        var builder = WebApplication.CreateBuilder(new WebApplicationOptions
        {
            Args = args,
            ApplicationName = typeof(Server).Assembly.GetName().Name,
            ContentRootPath = AppContext.BaseDirectory,
        });
        builder.Logging.SetMinimumLevel(LogLevel.Warning);
        var urls = (url ?? builder.Configuration["urls"] ?? DefaultUrl).Split(';', StringSplitOptions.RemoveEmptyEntries);
        foreach (var u in urls)
            if (!Uri.TryCreate(u, UriKind.Absolute, out var uri) || !IPAddress.TryParse(uri.Host, out var ip) || !ip.Equals(IPAddress.Loopback))
                throw new ArgumentException("the stand-in server binds to 127.0.0.1 only: " + u);
        builder.WebHost.UseUrls(urls);
        var game = new Game();
        builder.Services.AddSingleton(game);
        var app = builder.Build();
        Map(app, game);
        return app;
    }

    static void Post(WebApplication app, Game game, string path, Func<IFormCollection, Dictionary<string, object>> answer) =>
        app.MapPost(path, async (HttpContext ctx) =>
        {
            var form = ctx.Request.HasFormContentType ? await ctx.Request.ReadFormAsync() : FormCollection.Empty;
            Dictionary<string, object> result;
            lock (game) result = answer(form);
            return Results.Text(JsonSerializer.Serialize(result, Json), "application/json; charset=utf-8");
        });

    // Endpoints that need a known user_id; an unknown one answers error_code.
    static void PostUser(WebApplication app, Game game, string path, Func<User, IFormCollection, Dictionary<string, object>> answer) =>
        Post(app, game, path, f => game.Find(f) is User u ? answer(u, f) : new() { ["error_code"] = Game.ErrUser });

    static void Map(WebApplication app, Game game)
    {
        Post(app, game, "/Login/login", game.Login);
        PostUser(app, game, "/UserTransfer/get", (u, f) => game.TransferGet(u));
        Post(app, game, "/UserTransfer/trans", game.TransferTrans);
        PostUser(app, game, "/User/get", (u, f) => game.Get(u, false));
        PostUser(app, game, "/Useritem/get", (u, f) => game.Get(u, true));
        PostUser(app, game, "/User/add_gamemoney", (u, f) => game.AddGameMoney(u));
        PostUser(app, game, "/gacha/gacha", game.Gacha);
        PostUser(app, game, "/gacha/loginbonus", game.LoginBonus);
        PostUser(app, game, "/gacha/award", game.Award);
        PostUser(app, game, "/user/add_gamepoint", game.SpendPoint);
        PostUser(app, game, "/User/mission_clear", game.MissionClear);
        PostUser(app, game, "/Userdress/cure", game.Cure);
        PostUser(app, game, "/User/tresure", (u, f) => game.Tresure(u, "start"));
        PostUser(app, game, "/User/checkTresure", (u, f) => game.Tresure(u, "check"));
        PostUser(app, game, "/User/endTresure", (u, f) => game.Tresure(u, "end"));
        Post(app, game, "/ranking/get", game.Ranking);

        app.MapGet("/gacha/{platform}/{bundle}", (string platform, string bundle) =>
        {
            var names = bundle == platform ? Bundles.Keys.ToArray() : Bundles.GetValueOrDefault(bundle);
            return names == null ? Results.NotFound()
                : Results.Text(string.Join("\n", names) + "\n", "application/octet-stream", System.Text.Encoding.UTF8);
        });
    }
}
