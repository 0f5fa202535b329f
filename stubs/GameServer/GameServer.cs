// Plain stand-in for the game's HTTP server: the endpoints HttpCommand calls, kept in memory, on 127.0.0.1 only.
// It never confirms a purchase (the iOS verify and the UC purchase result always answer unpaid).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Threading;
using System.Web;

public class GameServer
{
    class User { public string Uid, Pass, Account; }
    class Entry { public string Uid; public int Score; public long Seq; }

    // 1x1 white PNG, the head image of every player
    static readonly byte[] BlankPng = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGP4//8/AAX+Av4N70a4AAAAAElFTkSuQmCC");
    static readonly JsonSerializerOptions JsonOut = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

    readonly HttpListener listener;
    readonly Thread thread;
    readonly object sync = new object();
    readonly Dictionary<string, User> usersByAccount = new Dictionary<string, User>();   // "wx:account" / "uc:account"
    readonly Dictionary<string, User> usersByUid = new Dictionary<string, User>();
    readonly Dictionary<string, Dictionary<string, Entry>> ranks = new Dictionary<string, Dictionary<string, Entry>>();
    readonly Dictionary<string, List<string>> records = new Dictionary<string, List<string>>();
    readonly Dictionary<string, string> deviceTokens = new Dictionary<string, string>();
    readonly Dictionary<string, string> auxinfo = new Dictionary<string, string>();      // userId -> JSON array text
    int nextUid = 10001;
    long seq;

    public string Address { get; }

    GameServer(HttpListener listener, int port)
    {
        this.listener = listener;
        Address = "http://127.0.0.1:" + port;
        thread = new Thread(Serve) { IsBackground = true, Name = "GameServer" };
        thread.Start();
    }

    public static GameServer Start(int port)
    {
        for (int attempt = 0; ; attempt++)
        {
            int p = port;
            if (p == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                p = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            var l = new HttpListener();
            l.Prefixes.Add("http://127.0.0.1:" + p + "/");
            try { l.Start(); return new GameServer(l, p); }
            catch (HttpListenerException) when (port == 0 && attempt < 20) { l.Close(); }
        }
    }

    public void Stop()
    {
        try { listener.Stop(); listener.Close(); } catch (ObjectDisposedException) { }
        thread.Join(2000);
    }

    // what a test may look at; the game itself never reads these back
    public int BestScore(string rankName, string uid)
    {
        lock (sync) return ranks.TryGetValue(rankName, out var r) && r.TryGetValue(uid, out var e) ? e.Score : -1;
    }
    public List<string> OpRecords(string uid)
    {
        lock (sync) return records.TryGetValue(uid, out var l) ? new List<string>(l) : new List<string>();
    }

    void Serve()
    {
        while (true)
        {
            HttpListenerContext c;
            try { c = listener.GetContext(); }
            catch (Exception) { return; }
            try { lock (sync) Handle(c); }
            catch (Exception e) { try { Reply(c, 500, e.GetType().Name + ": " + e.Message, "text/plain"); } catch (Exception) { } }
        }
    }

    void Handle(HttpListenerContext c)
    {
        var req = c.Request;
        string[] s = req.Url.AbsolutePath.Split('/').Skip(1).Select(Uri.UnescapeDataString).ToArray();
        bool get = req.HttpMethod == "GET", post = req.HttpMethod == "POST";
        var form = post ? ReadForm(req) : new NameValueCollection();
        int n = s.Length;

        if (get && n == 3 && s[0] == "kjyx" && s[1] == "applogin") Login(c, "wx", s[2]);
        else if (get && n == 5 && s[0] == "android" && s[1] == "uc" && s[2] == "kjyx" && s[3] == "applogin") Login(c, "uc", s[4]);
        else if (get && n == 2 && s[0] == "ginfo")
        {
            if (usersByUid.TryGetValue(s[1], out var u))
                Json(c, new Dictionary<string, object> { ["nickname"] = u.Account, ["headimgurl"] = Address + "/head/" + u.Uid + ".png" });
            else Reply(c, 200, "", "application/json", "unknown uid: empty body");
        }
        else if (get && n == 2 && s[0] == "head" && s[1].EndsWith(".png") && usersByUid.ContainsKey(s[1][..^4]))
            Reply(c, 200, BlankPng, "image/png");
        else if (n >= 2 && s[0].StartsWith("kjyx_rank_") && s[0].Length > "kjyx_rank_".Length) Rank(c, s[0]["kjyx_rank_".Length..], s, get, post, form);
        else if (post && n == 3 && s[0] == "kjyx" && s[1] == "oprecord")
        {
            if (!Check(c, s[2], form["pass"])) return;
            if (!records.TryGetValue(s[2], out var l)) records[s[2]] = l = new List<string>();
            l.Add(form["content"] ?? "");
            Json(c, new Dictionary<string, object> { ["ok"] = true, ["count"] = l.Count });
        }
        else if (post && n == 4 && s[0] == "ios" && s[1] == "kjyx" && s[2] == "apple" && s[3] == "devicetoken")
        {
            string uid = form["uid"] ?? "", token = form["deviceToken"];
            if (!Check(c, uid, form["pass"])) return;
            if (string.IsNullOrEmpty(token)) { Reply(c, 400, "deviceToken missing", "text/plain"); return; }
            deviceTokens[uid] = token;
            Json(c, new Dictionary<string, object> { ["ok"] = true });
        }
        else if (post && n == 6 && s[0] == "ios" && s[1] == "kjyx" && s[2] == "apple" && s[3] == "purchase" && s[4] == "verify")
            Json(c, new Dictionary<string, object> { ["status"] = 21003 }, "unpaid");   // Apple's verifyReceipt: 0 = valid, 21003 = receipt not authenticated
        else if (get && n == 6 && s[0] == "android" && s[1] == "uc" && s[2] == "kjyx" && s[3] == "purchase" && s[4] == "result")
            Json(c, new Dictionary<string, object> { ["orderId"] = s[5], ["state"] = "unpaid" }, "unpaid");
        else if (n == 6 && s[0] == "android" && s[1] == "uc" && (s[2] == "ginfo" || s[2] == "goinfo") && s[3] == "kjyx" && s[4] == "auxinfo")
        {
            // HttpCommand writes through "ginfo" and reads through "goinfo"; both name the same data
            if (get) Reply(c, 200, "{\"auxinfo\":" + (auxinfo.TryGetValue(s[5], out var a) ? a : "[]") + "}", "application/json");
            else if (post) WriteAuxinfo(c, s[5], form);
            else Reply(c, 404, "not found", "text/plain");
        }
        else if (get && n == 3 && s[0] == "assets" && s[1] == "nmodels") Reply(c, 404, "no models are kept", "text/plain");
        else Reply(c, 404, "not found", "text/plain");
    }

    void Login(HttpListenerContext c, string kind, string code)
    {
        int dot = code.LastIndexOf('.');
        string account = dot > 0 ? code[..dot] : code;
        if (account == "") { Reply(c, 400, "empty code", "text/plain"); return; }
        if (!usersByAccount.TryGetValue(kind + ":" + account, out var u))
        {
            u = new User { Uid = (nextUid++).ToString(), Pass = Convert.ToHexString(RandomNumberGenerator.GetBytes(16)).ToLowerInvariant(), Account = account };
            usersByAccount[kind + ":" + account] = u;
            usersByUid[u.Uid] = u;
        }
        Json(c, new Dictionary<string, object> { ["uid"] = u.Uid, ["pass"] = u.Pass });
    }

    void Rank(HttpListenerContext c, string name, string[] s, bool get, bool post, NameValueCollection form)
    {
        ranks.TryGetValue(name, out var rank);
        var order = rank == null ? new List<Entry>() : rank.Values.OrderByDescending(e => e.Score).ThenBy(e => e.Seq).ToList();
        if (post && s.Length == 2 && s[1] == "newrank")
        {
            string uid = form["uid"] ?? "";
            if (!Check(c, uid, form["pass"])) return;
            if (!int.TryParse(form["score"], out int score)) { Reply(c, 400, "bad score", "text/plain"); return; }
            if (rank == null) ranks[name] = rank = new Dictionary<string, Entry>();
            if (!rank.TryGetValue(uid, out var e) || score > e.Score) rank[uid] = new Entry { Uid = uid, Score = score, Seq = ++seq };
            Json(c, new Dictionary<string, object> { ["score"] = rank[uid].Score });
        }
        else if (get && s.Length == 3 && s[1] == "bestranks")
        {
            int i = order.FindIndex(e => e.Uid == s[2]);
            if (i < 0) Reply(c, 200, "", "application/json", "not ranked: empty body");
            else Json(c, new Dictionary<string, object> { ["score"] = order[i].Score, ["total"] = order.Count, ["rank"] = i + 1 });
        }
        else if (post && s.Length == 2 && s[1] == "bestrankls")
        {
            if (!int.TryParse(form["start"], out int start) || !int.TryParse(form["stop"], out int stop)) { Reply(c, 400, "bad start/stop", "text/plain"); return; }
            var list = new List<Dictionary<string, object>>();
            for (int r = Math.Max(start, 1); r <= Math.Min(stop, order.Count); r++)
                list.Add(new Dictionary<string, object> { ["uid"] = order[r - 1].Uid, ["rank"] = r, ["score"] = order[r - 1].Score });
            Json(c, list);
        }
        else Reply(c, 404, "not found", "text/plain");
    }

    void WriteAuxinfo(HttpListenerContext c, string userId, NameValueCollection form)
    {
        if (!Check(c, userId, form["pass"])) return;
        string array = null;
        try
        {
            using var doc = JsonDocument.Parse(form["auxinfo"] ?? "");
            if (doc.RootElement.ValueKind == JsonValueKind.Object && doc.RootElement.TryGetProperty("auxinfo", out var a)
                && a.ValueKind == JsonValueKind.Array && a.EnumerateArray().All(x => x.ValueKind == JsonValueKind.Object))
                array = a.GetRawText();
        }
        catch (JsonException) { }
        if (array == null) { Reply(c, 400, "auxinfo must be {\"auxinfo\":[{...},...]}", "text/plain"); return; }
        auxinfo[userId] = array;   // the game sends the whole list it read plus the new entry, so this replaces
        Json(c, new Dictionary<string, object> { ["ok"] = true });
    }

    bool Check(HttpListenerContext c, string uid, string pass)
    {
        if (usersByUid.TryGetValue(uid ?? "", out var u) && u.Pass == pass) return true;
        Reply(c, 403, "uid and pass do not match", "text/plain");
        return false;
    }

    static NameValueCollection ReadForm(HttpListenerRequest req)
    {
        string body;
        using (var r = new System.IO.StreamReader(req.InputStream, Encoding.UTF8)) body = r.ReadToEnd();
        string type = req.ContentType ?? "";
        if (!type.StartsWith("multipart/form-data", StringComparison.OrdinalIgnoreCase)) return HttpUtility.ParseQueryString(body, Encoding.UTF8);
        var form = new NameValueCollection();
        string boundary = type.Split(';').Select(p => p.Trim()).FirstOrDefault(p => p.StartsWith("boundary="))?["boundary=".Length..].Trim('"');
        if (boundary == null) return form;
        foreach (string part in body.Split("--" + boundary))
        {
            int split = part.IndexOf("\r\n\r\n");
            if (split < 0) continue;
            string head = part[..split];
            int i = head.IndexOf("name=\"");
            if (i < 0) continue;
            i += 6;
            string name = head[i..head.IndexOf('"', i)];
            string value = part[(split + 4)..];
            if (value.EndsWith("\r\n")) value = value[..^2];
            form.Add(name, value);
        }
        return form;
    }

    void Json(HttpListenerContext c, object value, string note = null) => Reply(c, 200, JsonSerializer.Serialize(value, JsonOut), "application/json", note);

    void Reply(HttpListenerContext c, int status, string body, string type, string note = null) =>
        Reply(c, status, Encoding.UTF8.GetBytes(body), type + (type.StartsWith("image/") ? "" : "; charset=utf-8"), note);

    void Reply(HttpListenerContext c, int status, byte[] body, string type, string note = null)
    {
        c.Response.StatusCode = status;
        c.Response.ContentType = type;
        c.Response.ContentLength64 = body.Length;
        c.Response.OutputStream.Write(body, 0, body.Length);
        c.Response.Close();
        Console.WriteLine("game server: " + c.Request.HttpMethod + " " + c.Request.Url.AbsolutePath + " -> " + status + (note != null ? " (" + note + ")" : ""));
    }
}
