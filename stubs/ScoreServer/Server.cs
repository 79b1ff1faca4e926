// Stand-in for the game's web server (its PHP pages): a plain HTTP server on 127.0.0.1 that the
// game reaches as its proxy, answering by path whatever host the code names, and keeping users,
// scores and sessions in memory.
//   dotnet run --project stubs/ScoreServer -- [PORT]     (or SCORE_SERVER_PORT; 8642 by default)
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace ScoreServer
{
    public sealed class Server : IDisposable
    {
        /// <summary>The keys the game's code signs its requests with.</summary>
        const string LoginKey = "YOUR_LOGIN_SECRET_KEY", ScoreKey = "YOUR_SECRET_KEY";
        /// <summary>Where the notification page sends the game for everything else.</summary>
        public const string GlobalUrl = "http://scores.example/scoreshumble/";

        sealed class User { public int Id; public string Name, Password, Email; }
        sealed class Score { public int User, Value, Difficulty; public string Level; public DateTime At; }
        sealed class Session { public int Id, User; public string Start; public Dictionary<string, string> Fields; }

        readonly TcpListener listener;
        readonly CancellationTokenSource stop = new CancellationTokenSource();
        readonly object gate = new object();
        readonly List<User> users = new List<User>();
        readonly List<Score> scores = new List<Score>();
        readonly List<Session> sessions = new List<Session>();
        public readonly List<string> Statuses = new List<string>();
        /// <summary>Each request's target (path and query), as a web server's access log keeps it.</summary>
        public readonly List<string> Requests = new List<string>();
        public int Port { get; }

        public Server(int port = 0)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            Task.Run(Accept);
        }

        public void Dispose() { stop.Cancel(); listener.Stop(); }

        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : int.TryParse(Environment.GetEnvironmentVariable("SCORE_SERVER_PORT"), out var p) ? p : 8642;
            using var server = new Server(port);
            Console.WriteLine("score server on 127.0.0.1:" + server.Port);
            Thread.Sleep(Timeout.Infinite);
        }

        async Task Accept()
        {
            while (!stop.IsCancellationRequested)
            {
                TcpClient client;
                try { client = await listener.AcceptTcpClientAsync(stop.Token); }
                catch { return; }
                _ = Task.Run(() => Serve(client));
            }
        }

        void Serve(TcpClient client)
        {
            using (client)
            using (var stream = client.GetStream())
            {
                var reader = new StreamReader(stream, Encoding.UTF8);
                string requestLine = reader.ReadLine();
                if (requestLine == null) return;
                int length = 0;
                // The body's size comes only from Content-Length. A body sent chunked, which an
                // HTTP/1.1 server has to accept, is left unread, so its fields never reach the
                // page.
                for (string h; !string.IsNullOrEmpty(h = reader.ReadLine());)
                    if (h.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase)) length = int.Parse(h.Substring(15).Trim());
                var body = new char[length];
                for (int read = 0; read < length;) read += reader.Read(body, read, length - read);
                // The method is never checked, so a HEAD request gets a body just as a GET would,
                // though HTTP allows no body in a reply to HEAD.
                var parts = requestLine.Split(' ');
                var target = parts[1];
                lock (gate) Requests.Add(target);
                var uri = new Uri(target.StartsWith("http") ? target : "http://localhost" + target);
                var query = Parse(uri.Query.TrimStart('?'));
                foreach (var kv in Parse(new string(body))) query[kv.Key] = kv.Value;
                var (status, text) = Answer(uri.AbsolutePath, query);
                var bytes = Encoding.UTF8.GetBytes(text);
                // Every status but 200 gets the reason phrase "Error" rather than HTTP's own (403
                // Forbidden, 404 Not Found). Each reply also closes its connection, whereas an
                // HTTP/1.1 server keeps a connection open by default for further requests.
                var head = Encoding.ASCII.GetBytes($"HTTP/1.1 {status} {(status == 200 ? "OK" : "Error")}\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: {bytes.Length}\r\nConnection: close\r\n\r\n");
                stream.Write(head); stream.Write(bytes);
            }
        }

        static Dictionary<string, string> Parse(string s) =>
            s.Split('&', StringSplitOptions.RemoveEmptyEntries).Select(p => p.Split('=', 2))
             .GroupBy(p => Uri.UnescapeDataString(p[0].Replace('+', ' ')))
             .ToDictionary(g => g.Key, g => g.Last().Length > 1 ? Uri.UnescapeDataString(g.Last()[1].Replace('+', ' ')) : "");

        static string Md5(string s) => string.Concat(MD5.HashData(Encoding.UTF8.GetBytes(s)).Select(b => b.ToString("x2")));
        static string Get(Dictionary<string, string> q, string k) => q.TryGetValue(k, out var v) ? v : "";

        (int, string) Answer(string path, Dictionary<string, string> q)
        {
            string page = path.Substring(path.LastIndexOf('/') + 1);
            lock (gate)
            {
                if (path.Contains("notification"))
                    return (200, "Welcome back!\nhttp://studio.example/news\n" + GlobalUrl + "\n[ $4.99 ]");
                switch (page)
                {
                    case "login.php": return Login(Get(q, "name"), Get(q, "password"), Get(q, "email"), Get(q, "hash"));
                    case "addscore.php":
                        if (Md5(Get(q, "user_id") + Get(q, "score") + Get(q, "difficulty_id") + ScoreKey) != Get(q, "hash")) return (403, "bad hash");
                        scores.Add(new Score { User = Int(q, "user_id"), Value = Int(q, "score"), Difficulty = Int(q, "difficulty_id"), Level = Get(q, "level_id"), At = DateTime.UtcNow });
                        return (200, "OK");
                    case "display.php":
                        return (200, string.Join("\n", scores.OrderByDescending(s => s.Value).Take(10).Select(s => Name(s.User) + " " + s.Value)));
                    case "leaderboard.php": return Leaderboard(Get(q, "level"), Int(q, "difficulty"), Get(q, "type"), Int(q, "page"));
                    case "addsession.php":
                    case "fotonica_push_session.php":
                        if (Md5(Get(q, "user_id") + ScoreKey) != Get(q, "hash")) return (403, "bad hash");
                        sessions.Add(new Session { Id = sessions.Count + 1, User = Int(q, "user_id"), Start = Get(q, "session_start_local"), Fields = q });
                        return (200, "OK");
                    case "get_session_id.php":
                        var open = sessions.LastOrDefault(s => s.User == Int(q, "user_id") && s.Start == Get(q, "session_start_local"));
                        return (200, open == null ? "" : open.Id.ToString());
                    case "add_session_results.php":
                        if (Md5(Get(q, "id") + ScoreKey) != Get(q, "hash")) return (403, "bad hash");
                        var session = sessions.FirstOrDefault(s => s.Id == Int(q, "id"));
                        if (session == null) return (404, "no such session");
                        foreach (var kv in q) session.Fields[kv.Key] = kv.Value;
                        return (200, "OK");
                    case "update.json":
                        Statuses.Add(Get(q, "status"));
                        return (200, "{\"text\":\"" + Get(q, "status").Replace("\"", "\\\"") + "\"}");
                    default: return (404, "not found: " + path);
                }
            }
        }

        static int Int(Dictionary<string, string> q, string k) => int.TryParse(Get(q, k), NumberStyles.Integer, CultureInfo.InvariantCulture, out var i) ? i : 0;
        string Name(int id) => users.FirstOrDefault(u => u.Id == id)?.Name ?? "player" + id;

        /// <summary>A new name makes an account; a known name needs its password. The reply is the user id.</summary>
        (int, string) Login(string name, string password, string email, string hash)
        {
            if (name == "" || Md5(name + password + LoginKey) != hash) return (403, "bad request");
            var user = users.FirstOrDefault(u => u.Name == name);
            if (user == null) users.Add(user = new User { Id = users.Count + 1, Name = name, Password = password, Email = email });
            else if (user.Password != password) return (403, "wrong password");
            return (200, user.Id.ToString());
        }

        /// <summary>Ten entries a page, best score per user: a first line with the count, then "position TAB name TAB score".</summary>
        (int, string) Leaderboard(string level, int difficulty, string type, int page)
        {
            var since = type == "today" ? DateTime.UtcNow.Date : type == "week" ? DateTime.UtcNow.AddDays(-7) : type == "month" ? DateTime.UtcNow.AddMonths(-1) : DateTime.MinValue;
            var best = scores.Where(s => s.Level == level && s.Difficulty == difficulty && s.At >= since)
                .GroupBy(s => s.User).Select(g => (user: g.Key, score: g.Max(s => s.Value))).OrderByDescending(e => e.score).ToList();
            var lines = best.Skip(page * 10).Take(10).Select((e, i) => (page * 10 + i + 1) + "\t" + Name(e.user) + "\t" + e.score);
            return (200, string.Join("\n", new[] { best.Count.ToString() }.Concat(lines)));
        }
    }
}
