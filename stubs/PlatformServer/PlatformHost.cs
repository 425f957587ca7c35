// Stand-in for the central platform (中心平台替身), for tests and local runs only:
// the HTTP side, serving the calls the client makes (see PlatFormService.cs) from PlatformStore.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PlatformServer
{
    /// <summary>
    /// 中心平台替身：an HttpListener on one prefix, with its data in one JSON file.
    /// Usable in-process: <c>using var host = new PlatformHost("http://127.0.0.1:5123/", path); host.Start();</c>
    /// </summary>
    public sealed class PlatformHost : IDisposable
    {
        private static readonly UTF8Encoding Utf8 = new UTF8Encoding(false);

        private readonly HttpListener listener = new HttpListener();

        private readonly string basePath;

        private PlatformStore store;

        private Task loop;

        /// <param name="prefix">Listener prefix, e.g. http://127.0.0.1:8080/ (a trailing slash is added if missing).</param>
        /// <param name="dataFile">The JSON data file; read at Start and rewritten on every upload or audit.</param>
        public PlatformHost(string prefix, string dataFile)
        {
            Prefix = prefix.EndsWith("/") ? prefix : prefix + "/";
            DataFile = dataFile;
            basePath = new Uri(Prefix.Replace("://+", "://localhost").Replace("://*", "://localhost")).AbsolutePath.TrimEnd('/');
        }

        /// <summary>
        /// platform-data.json beside the running assembly (copied to the output dir by the build).
        /// </summary>
        public static string DefaultDataFile => Path.Combine(AppContext.BaseDirectory, "platform-data.json");

        public string Prefix { get; }

        public string DataFile { get; }

        /// <summary>
        /// Loads the data file and starts answering requests.
        /// </summary>
        public void Start()
        {
            store = new PlatformStore(DataFile);
            listener.Prefixes.Add(Prefix);
            listener.Start();
            loop = Task.Run(AcceptLoop);
        }

        /// <summary>
        /// Stops listening.
        /// </summary>
        public void Dispose()
        {
            if (listener.IsListening)
            {
                listener.Stop();
            }
            listener.Close();
            loop?.Wait(TimeSpan.FromSeconds(5));
        }

        private async Task AcceptLoop()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try
                {
                    ctx = await listener.GetContextAsync().ConfigureAwait(false);
                }
                catch (Exception ex) when (ex is HttpListenerException || ex is ObjectDisposedException || ex is InvalidOperationException)
                {
                    return;
                }
                _ = Task.Run(() => Handle(ctx));
            }
        }

        private void Handle(HttpListenerContext ctx)
        {
            var req = ctx.Request;
            bool zh = string.Equals(req.Headers["Language"], "zh_CN", StringComparison.OrdinalIgnoreCase);
            int httpStatus = 200;
            string contentType = "application/json;charset=utf-8";
            string text;
            try
            {
                string path = req.Url.AbsolutePath;
                path = path.StartsWith(basePath, StringComparison.Ordinal) ? path.Substring(basePath.Length) : path;
                if (req.HttpMethod == "GET" && path.EndsWith("/manifest.xml", StringComparison.OrdinalIgnoreCase))
                {
                    // ClientUpdater.IsUpdate: a plain GET, root element with a <Version> child.
                    var version = store.Version();
                    text = new XElement("Manifest", new XElement("Version", (string)version["version"]), new XElement("Url", (string)version["url"])).ToString();
                    contentType = "application/xml;charset=utf-8";
                }
                else
                {
                    text = Envelope(0, zh ? "成功" : "success", Route(req.HttpMethod + " " + path.TrimEnd('/'), req, zh));
                }
            }
            catch (PlatformException ex)
            {
                httpStatus = ex.HttpStatus;
                text = Envelope(ex.Code, ex.Message, null);
            }
            catch (JsonException ex)
            {
                text = Envelope(1004, (zh ? "请求数据格式错误：" : "Malformed request JSON: ") + ex.Message, null);
            }
            catch (Exception ex)
            {
                httpStatus = 500;
                text = Envelope(-1, ex.Message, null);
            }
            try
            {
                byte[] bytes = Utf8.GetBytes(text);
                ctx.Response.StatusCode = httpStatus;
                ctx.Response.ContentType = contentType;
                ctx.Response.ContentLength64 = bytes.Length;
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                ctx.Response.Close();
            }
            catch (Exception ex) when (ex is HttpListenerException || ex is IOException || ex is ObjectDisposedException)
            {
                // The caller went away; nothing to answer.
            }
        }

        /// <summary>
        /// One call of the client (or the admin call); returns the Data payload.
        /// </summary>
        private JToken Route(string call, HttpListenerRequest req, bool zh)
        {
            switch (call)
            {
                case "GET /client/data/checkServerStatus":
                    return new JObject { ["serverTime"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") };

                case "POST /auth/login":
                    return Login(req, zh);

                case "POST /auth/logout":
                    store.UserOf(Bearer(req), zh);
                    store.Logout(Bearer(req));
                    return new JObject();

                case "GET /client/data/baseData":
                    store.UserOf(Bearer(req), zh);
                    return store.BaseData();

                case "POST /client/data/upload":
                    return store.Upload(store.UserOf(Bearer(req), zh), ReadObject(req, zh), zh);

                case "GET /client/data/syncMeData":
                    string user = store.UserOf(Bearer(req), zh);
                    string type = Query(req, "type");
                    if (type != "0" && type != "1")
                    {
                        throw new PlatformException(1004, zh ? "type 须为 0（全部）或 1（个人数据）" : "type must be 0 (all) or 1 (personal data)");
                    }
                    return store.SyncMe(user);

                case "POST /client/data/getAllStatus":
                    return store.GetAllStatus(store.UserOf(Bearer(req), zh), (string)ReadObject(req, zh)["applyIds"]);

                case "GET /client/version/getVersion":
                    store.UserOf(Bearer(req), zh);
                    return store.Version();

                case "POST /admin/audit":
                    return Audit(ReadObject(req, zh), zh);

                default:
                    throw new PlatformException(1004, (zh ? "未知接口：" : "Unknown call: ") + call, 404);
            }
        }

        /// <summary>
        /// Credentials from the query string, else from the JSON body {"password","username"}.
        /// </summary>
        private JObject Login(HttpListenerRequest req, bool zh)
        {
            string username = Query(req, "username");
            string password = Query(req, "password");
            if (username == null)
            {
                var body = PlatformStore.ParseJson(ReadBody(req)) as JObject;
                username = (string)body?["username"];
                password = (string)body?["password"];
            }
            var result = store.Login(username, password ?? string.Empty);
            if (result == null)
            {
                throw new PlatformException(1003, zh ? "用户名或密码错误" : "Wrong user name or password");
            }
            return result;
        }

        /// <summary>
        /// POST /admin/audit {"applyId","status","auditor"[,"username"]}: an auditor's decision on a stored item.
        /// </summary>
        private JArray Audit(JObject body, bool zh)
        {
            string applyId = (string)body["applyId"];
            int? status = (int?)body["status"];
            if (string.IsNullOrWhiteSpace(applyId) || status == null || status < -1 || status > 2)
            {
                throw new PlatformException(1004, zh ? "须提供 applyId 和 status（-1、0、1、2）" : "applyId and status (-1, 0, 1, 2) are required");
            }
            var changed = store.Audit(applyId, status.Value, (string)body["auditor"], (string)body["username"]);
            if (changed.Count == 0)
            {
                throw new PlatformException(1004, (zh ? "数据不存在：" : "No stored item with applyId ") + applyId);
            }
            return changed;
        }

        private static string Envelope(int code, string msg, JToken data)
        {
            var envelope = new JObject { ["Code"] = code, ["Msg"] = msg, ["Status"] = code == 0, ["Data"] = data ?? JValue.CreateNull() };
            return envelope.ToString(Formatting.None);
        }

        private static string Bearer(HttpListenerRequest req)
        {
            string header = req.Headers["Authorization"] ?? string.Empty;
            return header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase) ? header.Substring(7).Trim() : null;
        }

        private static string Query(HttpListenerRequest req, string name)
        {
            int start = req.RawUrl.IndexOf('?');
            if (start < 0)
            {
                return null;
            }
            return req.RawUrl.Substring(start + 1).Split('&').Select(p => p.Split('=', 2))
                .Where(p => WebUtility.UrlDecode(p[0]) == name).Select(p => WebUtility.UrlDecode(p.Length > 1 ? p[1] : string.Empty)).FirstOrDefault();
        }

        private static string ReadBody(HttpListenerRequest req)
        {
            using (var reader = new StreamReader(req.InputStream, Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }

        private static JObject ReadObject(HttpListenerRequest req, bool zh)
        {
            return PlatformStore.ParseJson(ReadBody(req)) as JObject
                ?? throw new PlatformException(1004, zh ? "请求体须为 JSON 对象" : "The request body must be a JSON object");
        }
    }
}
