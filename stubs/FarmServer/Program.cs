// Stand-in of the farm server, for running Seldetro off the farm. The real server commands the
// farm's gates, lights and milking stations; this one serves the routes the app calls from an
// in-memory farm that starts from a seed file.
//   FarmServer [--urls http://127.0.0.1:80] [--seed farm.json]
using System.Text;
using System.Text.RegularExpressions;
using FarmServer;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

var urls = "http://127.0.0.1:80";
var seedPath = Path.Combine(AppContext.BaseDirectory, "farm.json");
for (var i = 0; i < args.Length - 1; i++)
{
    if (args[i] == "--urls") urls = args[i + 1];
    if (args[i] == "--seed") seedPath = args[i + 1];
}

var app = FarmServerApp.Start(urls, seedPath);
app.WaitForShutdown();

namespace FarmServer
{
    public static class FarmServerApp
    {
        /// <summary>Serves the farm loaded from seedPath on urls until stopped (StopAsync, or DisposeAsync).</summary>
        public static WebApplication Start(string urls, string seedPath)
        {
            var state = FarmState.Load(seedPath);
            var builder = WebApplication.CreateSlimBuilder();
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            builder.Services.AddSingleton(state);
            var app = builder.Build();
            app.Urls.Add(urls);

            foreach (var route in Routes.All)
            {
                var r = route;
                app.MapMethods("/" + r.Path, new[] { r.Method.ToUpperInvariant() }, (HttpContext http) => Dispatcher.Run(r, http, state));
            }

            app.Start();
            Console.WriteLine($"Farm server stand-in: farm {state.Farm.FarmId} on {urls} (seed {seedPath})");
            return app;
        }
    }

    /// <summary>What a handler gets: the route values in placeholder order, the query, the body and the state.</summary>
    public sealed class Call
    {
        public HttpContext Http { get; init; }
        public string[] Args { get; init; }
        public JToken Body { get; init; }
        public FarmState S { get; init; }

        public int Arg(int i) => int.TryParse(Args.ElementAtOrDefault(i), out var v) ? v : 0;
        public string Q(string key) => Http.Request.Query.TryGetValue(key, out var v) ? v.ToString() : null;
        public T BodyAs<T>() => Body == null ? default : Body.ToObject<T>();
        public JObject BodyObject => Body as JObject ?? new JObject();
    }

    /// <summary>A reply with a status of its own; a null body sends nothing.</summary>
    public sealed record Reply(int Status, object Body = null)
    {
        public static readonly Reply Empty = new(200);
        public static Reply NotFound() => new(404);

        /// <summary>The failure the app reads: 400 with Succeeded false and one failure, inside Result where the app's model wants it.</summary>
        public static Reply Failure(string key, string field = null, bool wrap = false)
        {
            object body = new { Succeeded = false, Failures = new[] { new { Key = key, FieldName = field } } };
            return new(400, wrap ? new { Result = body } : body);
        }

        /// <summary>A whole list, paged as the app's paged lists are read.</summary>
        public static Reply Collection<T>(IReadOnlyCollection<T> items) => new(200, new { offset = 0, limit = items.Count, total = items.Count, Result = items });
    }

    public static class Dispatcher
    {
        private static readonly JsonSerializerSettings Settings = new() { Converters = { new Newtonsoft.Json.Converters.StringEnumConverter() } };
        private static readonly Regex Placeholder = new(@"\{([A-Za-z]+)\}");

        public static async Task Run(Route route, HttpContext http, FarmState state)
        {
            JToken body = null;
            if (http.Request.ContentLength is > 0 || http.Request.Headers.TransferEncoding.Count > 0)
            {
                using var reader = new StreamReader(http.Request.Body, Encoding.UTF8);
                var raw = await reader.ReadToEndAsync();
                if (!string.IsNullOrWhiteSpace(raw))
                {
                    try { body = JToken.Parse(raw); }
                    catch (JsonException)
                    {
                        http.Response.StatusCode = 400;
                        return;
                    }
                }
            }

            var call = new Call
            {
                Http = http,
                Body = body?.Type == JTokenType.Null ? null : body,
                S = state,
                Args = Placeholder.Matches(route.Path).Select(m => http.Request.RouteValues[m.Groups[1].Value]?.ToString()).ToArray()
            };

            Reply reply;
            string text;
            lock (state.Lock)
            {
                var result = Authorized(route, http, state) ? route.Handler(call) : new Reply(401);
                reply = result as Reply ?? new Reply(200, result);
                text = reply.Body == null ? null : JsonConvert.SerializeObject(reply.Body, Settings);
            }
            http.Response.StatusCode = reply.Status;
            if (text == null)
                return;
            http.Response.ContentType = "application/json";
            await http.Response.WriteAsync(text);
        }

        private static bool Authorized(Route route, HttpContext http, FarmState state)
        {
            var header = http.Request.Headers.Authorization.ToString();
            return route.Auth switch
            {
                AuthKind.None => true,
                AuthKind.Refresh => header.StartsWith("Bearer ") && state.RefreshTokens.Contains(header[7..]),
                AuthKind.Ims => ImsHeaders(state.Farm.FarmId).Contains(header),
                _ => header.StartsWith("Bearer ") && state.AccessTokens.Contains(header[7..])
            };
        }

        private static IEnumerable<string> ImsHeaders(string farmId) =>
            new[] { farmId.ToLowerInvariant(), farmId.ToUpperInvariant(), farmId }
                .Select(id => "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(id + ":" + id)));
    }
}
