// Stand-in HTTP server for running and testing the desktop program here; it is not any real service.
// This file: the listener, request/answer helpers, JSON data files and login sessions shared by the
// three stand-ins (BackEnd.cs = /server/, Alimama.cs = /alimama/, Weibo.cs = /weibo/).
// Usage: mono server.exe <port> <datafolder>
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Web;
using LitJson;

namespace StubServer
{
    static class Server
    {
        static void Main(string[] args)
        {
            int port;
            if (args.Length < 2 || !int.TryParse(args[0], out port))
            {
                Console.Error.WriteLine("usage: mono server.exe <port> <datafolder>");
                Environment.Exit(2);
                return;
            }
            Data.Folder = Path.GetFullPath(args[1]);
            Directory.CreateDirectory(Data.Folder);
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Console.WriteLine("listening " + port);
            Console.Out.Flush();
            while (true)
            {
                var hc = listener.GetContext();
                ThreadPool.QueueUserWorkItem(_ => Serve(hc));
            }
        }

        static void Serve(HttpListenerContext hc)
        {
            Reply r;
            try
            {
                r = Route(new Ctx(hc.Request));
            }
            catch (HttpError e)
            {
                r = Reply.Json(e.Body ?? J.Obj("error", e.Message), e.Status);
            }
            catch (Exception e)
            {
                r = Reply.Json(J.Obj("error", e.GetType().Name + ": " + e.Message), 500);
            }
            try
            {
                Console.Error.WriteLine(hc.Request.HttpMethod + " " + hc.Request.RawUrl + " -> " + r.Status);
                var bytes = new UTF8Encoding(false).GetBytes(r.Text);
                hc.Response.StatusCode = r.Status;
                hc.Response.ContentType = r.ContentType;
                hc.Response.ContentLength64 = bytes.Length;
                hc.Response.OutputStream.Write(bytes, 0, bytes.Length);
                hc.Response.Close();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("could not answer: " + e.Message);
            }
        }

        static Reply Route(Ctx c)
        {
            string path = c.Req.Url.AbsolutePath;
            foreach (var svc in new[] { "server", "alimama", "weibo" })
            {
                if (!path.StartsWith("/" + svc + "/", StringComparison.Ordinal)) continue;
                c.Path = path.Substring(svc.Length + 2);
                lock (Data.Lock)
                {
                    if (svc == "server") return BackEnd.Handle(c);
                    if (svc == "alimama") return Alimama.Handle(c);
                    return Weibo.Handle(c);
                }
            }
            throw new HttpError(404, "no such path: " + path);
        }

        public static HttpError NotFound(Ctx c)
        {
            return new HttpError(404, "no such endpoint: " + c.Method + " " + c.Req.Url.AbsolutePath);
        }
    }

    class HttpError : Exception
    {
        public int Status;
        public JsonData Body;
        public HttpError(int status, string message, JsonData body = null) : base(message) { Status = status; Body = body; }
    }

    class Reply
    {
        public int Status = 200;
        public string ContentType = "application/json; charset=utf-8";
        public string Text = "";
        public static Reply Json(JsonData d, int status = 200) { return new Reply { Status = status, Text = d.ToJson() }; }
        public static Reply Html(string html) { return new Reply { ContentType = "text/html; charset=utf-8", Text = html }; }
        public static implicit operator Reply(JsonData d) { return Json(d); }
    }

    // One request: method, path below the service prefix, decoded query, and the body (read before taking the lock).
    class Ctx
    {
        public HttpListenerRequest Req;
        public string Method, Path = "", Body = "";
        public NameValueCollection Query;
        NameValueCollection form;

        public Ctx(HttpListenerRequest req)
        {
            Req = req;
            Method = req.HttpMethod.ToUpperInvariant();
            string raw = req.RawUrl ?? "";
            int q = raw.IndexOf('?');
            Query = HttpUtility.ParseQueryString(q < 0 ? "" : raw.Substring(q + 1), Encoding.UTF8);
            if (req.HasEntityBody)
                using (var sr = new StreamReader(req.InputStream, Encoding.UTF8)) Body = sr.ReadToEnd();
        }

        public string Authority { get { return Req.Url.Authority; } }
        public string Cookie { get { return (Req.Headers["Cookie"] ?? "").Trim(); } }
        public string Q(string key) { return Query[key] ?? ""; }
        public string F(string key)
        {
            if (form == null) form = HttpUtility.ParseQueryString(Body, Encoding.UTF8);
            return form[key] ?? "";
        }
        public JsonData JsonArrayBody()
        {
            JsonData d;
            try { d = J.Parse(Body); }
            catch (Exception e) { throw new HttpError(400, "body is not JSON: " + e.Message); }
            if (d == null || !d.IsArray) throw new HttpError(400, "body must be a JSON array");
            return d;
        }
    }

    // Small LitJson helpers.
    static class J
    {
        public static JsonData Parse(string text) { return JsonMapper.ToObject(text); }

        public static JsonData Arr(IEnumerable<JsonData> items = null)
        {
            var a = new JsonData();
            a.SetJsonType(JsonType.Array);
            if (items != null) foreach (var i in items) a.Add(i);
            return a;
        }

        // Obj("key1", value1, "key2", value2, ...)
        public static JsonData Obj(params object[] kv)
        {
            var o = new JsonData();
            o.SetJsonType(JsonType.Object);
            for (int i = 0; i + 1 < kv.Length; i += 2) o[(string)kv[i]] = Wrap(kv[i + 1]);
            return o;
        }

        static JsonData Wrap(object v)
        {
            if (v is JsonData) return (JsonData)v;
            if (v is string) return new JsonData((string)v);
            if (v is bool) return new JsonData((bool)v);
            if (v is int) return new JsonData((int)v);
            return new JsonData((double)(decimal)v);   // the income sum
        }

        public static IEnumerable<JsonData> Items(JsonData arr)
        {
            if (arr == null || !arr.IsArray) yield break;
            for (int i = 0; i < arr.Count; i++) yield return arr[i];
        }

        public static JsonData Get(JsonData o, string key)
        {
            return o != null && o.IsObject && o.ContainsKey(key) ? o[key] : null;
        }

        // A field as text, whatever JSON type it has ("" when missing or null).
        public static string Str(JsonData o, string key)
        {
            var v = Get(o, key);
            if (v == null) return "";
            if (v.IsString) return (string)v;
            if (v.IsInt) return ((int)v).ToString(CultureInfo.InvariantCulture);
            if (v.IsLong) return ((long)v).ToString(CultureInfo.InvariantCulture);
            if (v.IsDouble) return ((double)v).ToString("R", CultureInfo.InvariantCulture);
            if (v.IsBoolean) return (bool)v ? "true" : "false";
            return v.ToJson();
        }
    }

    // The data folder. Every file is read on every request; callers hold Data.Lock (taken in Server.Route).
    static class Data
    {
        public static string Folder;
        public static readonly object Lock = new object();
        static readonly Encoding Utf8 = new UTF8Encoding(false);

        public static string PathOf(string name) { return Path.Combine(Folder, name); }

        // A JSON array file; missing or blank means an empty list.
        public static JsonData List(string name)
        {
            string p = PathOf(name);
            if (!File.Exists(p)) return J.Arr();
            string text = File.ReadAllText(p, Encoding.UTF8);
            if (text.Trim() == "") return J.Arr();
            var d = J.Parse(text);
            if (d == null || !d.IsArray) throw new Exception(name + " is not a JSON array");
            return d;
        }

        public static void Save(string name, JsonData d)
        {
            var w = new JsonWriter { PrettyPrint = true };
            d.ToJson(w);
            File.WriteAllText(PathOf(name), w.ToString() + "\n", Utf8);
        }

        // Appends one JSON line {"time":..., kv...} to a .jsonl file.
        public static void Append(string name, params object[] kv)
        {
            var all = new object[] { "time", DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss.fffzzz", CultureInfo.InvariantCulture) }.Concat(kv).ToArray();
            File.AppendAllText(PathOf(name), J.Obj(all).ToJson() + "\n", Utf8);
        }

        public static List<JsonData> Lines(string name)
        {
            string p = PathOf(name);
            if (!File.Exists(p)) return new List<JsonData>();
            return File.ReadAllLines(p, Encoding.UTF8).Where(l => l.Trim() != "").Select(J.Parse).ToList();
        }
    }

    // Login sessions of the alimama and weibo stand-ins, kept in sessions.json.
    static class Sessions
    {
        public static Reply Login(Ctx c, string service, string accountsFile)
        {
            string user = c.F("user_name"), pwd = c.F("pwd");
            bool ok = user != "" && J.Items(Data.List(accountsFile))
                .Any(a => J.Str(a, "user_name") == user && J.Str(a, "pwd") == pwd);
            if (!ok)
            {
                string msg = "wrong user name or password for " + service;
                throw new HttpError(401, msg, J.Obj("ok", false, "error", msg));
            }
            string cookie = "sid=" + Rand.Hex(16);
            var sessions = Data.List("sessions.json");
            sessions.Add(J.Obj("service", service, "user_name", user, "cookie", cookie));
            Data.Save("sessions.json", sessions);
            return J.Obj("ok", true, "cookie", cookie);
        }

        // The user name of the request's session for that service, or null.
        public static string User(Ctx c, string service)
        {
            string cookie = c.Cookie;
            if (cookie == "") return null;
            var s = J.Items(Data.List("sessions.json"))
                .LastOrDefault(x => J.Str(x, "service") == service && J.Str(x, "cookie") == cookie);
            return s == null ? null : J.Str(s, "user_name");
        }

        public static string Require(Ctx c, string service)
        {
            string user = User(c, service);
            if (user == null)
                throw new HttpError(401, c.Cookie == "" ? "no " + service + " cookie sent" : "unknown or expired " + service + " cookie");
            return user;
        }
    }

    static class Rand
    {
        static readonly RandomNumberGenerator Rng = RandomNumberGenerator.Create();
        const string Alnums = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";

        static byte[] Bytes(int n) { var b = new byte[n]; lock (Rng) Rng.GetBytes(b); return b; }
        public static string Hex(int bytes) { return string.Concat(Bytes(bytes).Select(b => b.ToString("x2"))); }
        public static string Alnum(int n) { return new string(Bytes(n).Select(b => Alnums[b % Alnums.Length]).ToArray()); }
    }
}
