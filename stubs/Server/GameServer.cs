// Stands in for the game's server: a small HTTP server on 127.0.0.1 that keeps
// each player's state (in server-state.json under GAME_DATA_DIR, read back on start) and answers
// every request the client sends, computed from the request and that state: platform.htm /
// junior.htm / commonTool.htm actions (errorCode 0 or a row of the game's wrong-text table), the
// red-packet SDK's redPack.htm actions, the Ball2k [{type,data}] envelopes on api/messages
// (system_error where a request is refused), and a blank image for the avatar/<id>.png addresses
// it hands out.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace GameServerStandIn
{
    public partial class GameServer
    {
        // Error codes of junior/platform/commonTool replies: rows of Table/WrongTextDict.
        private const int ErrWorking = 1, ErrBalance = 2, ErrBadRequest = 3, ErrNoChance = 4, ErrNotLoggedIn = 5;

        private static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions { IncludeFields = true };
        private readonly object _lock = new object();
        private readonly Random _random = new Random();
        private HttpListener _listener;

        // A blank 132x132 PNG, the size of the head icon TowerMain cuts from it.
        private static readonly byte[] BlankPng = Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAIQAAACECAYAAABRRIOnAAAAW0lEQVR42u3BAQ0AAADCoPdPbQ43oAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAADgwwAQ0wABLTQkrAAAAABJRU5ErkJggg==");

        public int Port { get; private set; }

        // The port of the GAME_SERVER_URL setting (the address the game is given), else 8765.
        public static int ConfiguredPort()
        {
            string url = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
            Uri uri;
            return !string.IsNullOrEmpty(url) && Uri.TryCreate(url, UriKind.Absolute, out uri) ? uri.Port : 8765;
        }

        public void Start(int port)
        {
            Port = port;
            Load();
            _listener = new HttpListener();
            _listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            _listener.Start();
            Log("listening on 127.0.0.1:" + port);
            Task.Run(Loop);
        }

        public void Stop()
        {
            if (_listener == null)
            {
                return;
            }
            _listener.Close();
            _listener = null;
            Log("stopped");
        }

        private async Task Loop()
        {
            HttpListener listener = _listener;
            while (listener != null && listener.IsListening)
            {
                HttpListenerContext ctx;
                try
                {
                    ctx = await listener.GetContextAsync();
                }
                catch (Exception)
                {
                    return;
                }
                _ = Task.Run(() => Serve(ctx));
            }
        }

        private void Serve(HttpListenerContext ctx)
        {
            int status = 200;
            string reply;
            byte[] bytes = null;
            try
            {
                string body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
                string page = ctx.Request.Url.AbsolutePath;
                page = page.Substring(page.LastIndexOf('/') + 1);
                string action = ctx.Request.QueryString["action"];
                lock (_lock)
                {
                    switch (page)
                    {
                        case "messages":
                            reply = Ball2k(ctx.Request.QueryString["accessToken"], body);
                            break;
                        case "platform.htm":
                        case "junior.htm":
                        case "commonTool.htm":
                        case "redPack.htm":
                            reply = Serialize(Action(page, action, Parse(body, new JsonObject()), "http://" + ctx.Request.Url.Authority + "/"));
                            Log(action + " " + body + " -> " + reply);
                            break;
                        default:
                            if (ctx.Request.Url.AbsolutePath == "/avatar/" + page && page.EndsWith(".png"))
                            {
                                reply = "";
                                bytes = BlankPng;
                                Log("avatar " + page);
                                break;
                            }
                            status = 404;
                            reply = "";
                            break;
                    }
                    if (status == 200 && bytes == null)
                    {
                        Save();
                    }
                }
            }
            catch (Exception e)
            {
                status = 500;
                reply = e.Message;
                Log("error: " + e);
            }
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = bytes != null ? "image/png" : "application/json; charset=utf-8";
            bytes = bytes ?? Encoding.UTF8.GetBytes(reply);
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }

        private object Action(string page, string action, JsonObject req, string baseUrl)
        {
            switch (page)
            {
                case "platform.htm":
                    return Platform(action, req, baseUrl);
                case "junior.htm":
                    return Junior(action, req);
                case "commonTool.htm":
                    return CommonTool(action, req);
                default:
                    return RedPack(action, req);
            }
        }

        // ---- the state file
        // Everything the server keeps, and the time it was saved.
        private class State
        {
            public Dictionary<string, Player> Players = new Dictionary<string, Player>();
            public Dictionary<string, RedPackUser> RedPackUsers = new Dictionary<string, RedPackUser>();
            public Dictionary<long, Ball2kUser> Ball2kUsers = new Dictionary<long, Ball2kUser>();
            public int RecordSeq;
            public DateTime Time;
        }

        private static string StatePath()
        {
            string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
            return Path.Combine(string.IsNullOrEmpty(dir) ? Path.Combine(Directory.GetCurrentDirectory(), "run-data") : dir, "server-state.json");
        }

        // Reads the state file back (none: no players yet). The server's time never runs back: when
        // the file was saved later than the clock says, the clock goes on from there.
        private void Load()
        {
            string path = StatePath();
            State state = File.Exists(path) ? JsonSerializer.Deserialize<State>(File.ReadAllText(path), JsonOptions) : new State();
            lock (_lock)
            {
                _players.Clear();
                _redPackUsers.Clear();
                _ball2kUsers.Clear();
                foreach (var p in state.Players)
                {
                    _players.Add(p.Key, p.Value);
                }
                foreach (var u in state.RedPackUsers)
                {
                    _redPackUsers.Add(u.Key, u.Value);
                }
                foreach (var u in state.Ball2kUsers)
                {
                    _ball2kUsers.Add(u.Key, u.Value);
                }
                _recordSeq = state.RecordSeq;
            }
            TimeSpan behind = state.Time - Clock();
            if (behind > TimeSpan.Zero)
            {
                Func<DateTime> clock = Clock;
                Clock = () => clock() + behind;
            }
            Log("state: " + _players.Count + " players, " + _ball2kUsers.Count + " Ball2k users from " + path);
        }

        private void Save()
        {
            string path = StatePath();
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            var state = new State { Players = _players, RedPackUsers = _redPackUsers, Ball2kUsers = _ball2kUsers, RecordSeq = _recordSeq, Time = Clock() };
            File.WriteAllText(path + ".tmp", JsonSerializer.Serialize(state, JsonOptions));
            File.Move(path + ".tmp", path, true);
        }

        // ---- helpers
        private static void Log(string line)
        {
            Console.WriteLine("[server] " + line);
        }

        private static string Serialize(object o)
        {
            return JsonSerializer.Serialize(o, JsonOptions);
        }

        // The body as a JSON object or array, else the empty one given.
        private static T Parse<T>(string body, T empty) where T : JsonNode
        {
            try
            {
                return JsonNode.Parse(body) as T ?? empty;
            }
            catch (JsonException)
            {
                return empty;
            }
        }

        private static Dictionary<string, object> Err(int code)
        {
            return new Dictionary<string, object> { { "errorCode", code } };
        }

        // A reply with errorCode 0 and the given fields (name, value, name, value...).
        private static Dictionary<string, object> Ok(params object[] fields)
        {
            var d = Err(0);
            for (int i = 0; i + 1 < fields.Length; i += 2)
            {
                d[(string)fields[i]] = fields[i + 1];
            }
            return d;
        }

        private static string Str(JsonObject o, string key)
        {
            JsonNode n = o?[key];
            return n == null ? "" : n.GetValueKind() == JsonValueKind.String ? n.GetValue<string>() : n.ToJsonString();
        }

        private static double Num(JsonObject o, string key)
        {
            double d;
            return double.TryParse(Str(o, key), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out d) ? d : 0;
        }

        // The server's clock; the host ties it to the game's clock, so both agree on days and cool-downs.
        public static Func<DateTime> Clock = () => DateTime.Now;

        private static long NowMs()
        {
            return new DateTimeOffset(Clock()).ToUnixTimeMilliseconds();
        }

        private static string Today()
        {
            return Clock().ToString("yyyyMMdd");
        }

        private static bool IsToday(long ms)
        {
            return ms > 0 && DateTimeOffset.FromUnixTimeMilliseconds(ms).LocalDateTime.Date == Clock().Date;
        }

        private static string TimeText(DateTime t)
        {
            return t.ToString("yyyy-MM-dd HH:mm:ss");
        }
    }
}
