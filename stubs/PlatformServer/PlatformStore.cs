// Stand-in for the central platform (中心平台替身), for tests and local runs only:
// the platform's data (users, base data, version, user submissions) kept in one JSON file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PlatformServer
{
    /// <summary>
    /// A business error: answered as HTTP 200 (unless HttpStatus says otherwise) with a non-zero Code and Msg.
    /// </summary>
    public class PlatformException : Exception
    {
        public PlatformException(int code, string msg, int httpStatus = 200) : base(msg)
        {
            Code = code;
            HttpStatus = httpStatus;
        }

        public int Code { get; }

        public int HttpStatus { get; }
    }

    /// <summary>
    /// 平台数据：加载、查询、上传与审核。All access goes through one lock; every change is written back to the file.
    /// </summary>
    internal sealed class PlatformStore
    {
        /// <summary>ECenterDataSyncType: Drill 0, Well 1, SingleWell 2, SingleWellDetail 3.</summary>
        private const int TypeBit = 0, TypeWell = 1, TypeRecord = 2, TypeDetail = 3;

        private static readonly string[] UploadKeys = { "bitApplyList", "wellApplyList", "singleWellApplyList" };

        private static readonly string[] StoreKeys = { "bits", "wells", "records" };

        private static readonly string[] IdPrefixes = { "UB", "UW", "UR", "UD" };

        private readonly object sync = new object();

        private readonly string path;

        private readonly JObject data;

        private readonly Dictionary<string, (string User, DateTime Expires)> tokens = new Dictionary<string, (string, DateTime)>();

        public PlatformStore(string path)
        {
            this.path = path;
            data = (JObject)ParseJson(File.ReadAllText(path));
        }

        /// <summary>
        /// Parses JSON keeping date-like strings as they are (no DateTime conversion).
        /// </summary>
        public static JToken ParseJson(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return JValue.CreateNull();
            }
            using (var reader = new JsonTextReader(new StringReader(text)) { DateParseHandling = DateParseHandling.None })
            {
                return JToken.ReadFrom(reader);
            }
        }

        #region 用户与令牌

        /// <summary>
        /// Checks user and password; returns a new token, or null when they do not match.
        /// </summary>
        public JObject Login(string username, string password)
        {
            lock (sync)
            {
                var user = data["users"].OfType<JObject>().FirstOrDefault(u => (string)u["username"] == username);
                if (user == null || (string)user["password"] != password)
                {
                    return null;
                }
                int expire = (int?)data["tokenExpireSeconds"] ?? 7200;
                string token = Convert.ToHexString(RandomNumberGenerator.GetBytes(24)).ToLowerInvariant();
                tokens[token] = (username, DateTime.UtcNow.AddSeconds(expire));
                return new JObject { ["access_token"] = token, ["expire"] = expire, ["UserName"] = (string)user["displayName"] };
            }
        }

        /// <summary>
        /// Resolves a Bearer token to its user; throws 2001 (no or unknown token) or 2002 (expired).
        /// </summary>
        public string UserOf(string token, bool zh)
        {
            lock (sync)
            {
                if (string.IsNullOrEmpty(token) || !tokens.TryGetValue(token, out var entry))
                {
                    throw new PlatformException(2001, zh ? "用户未登录或令牌无效" : "Not logged in or unknown token");
                }
                if (entry.Expires <= DateTime.UtcNow)
                {
                    tokens.Remove(token);
                    throw new PlatformException(2002, zh ? "令牌已过期，请重新登录" : "Token expired, please log in again");
                }
                return entry.User;
            }
        }

        public void Logout(string token)
        {
            lock (sync)
            {
                tokens.Remove(token);
            }
        }

        #endregion

        #region 基础数据与版本

        /// <summary>
        /// The base data from the file, plus every submitted well an auditor has approved (status 2) as a center well.
        /// </summary>
        public JObject BaseData()
        {
            lock (sync)
            {
                var result = (JObject)data["baseData"].DeepClone();
                var wells = (JArray)result["wellList"];
                foreach (var well in AllSubmissions().SelectMany(s => s.Value["wells"]).OfType<JObject>())
                {
                    if ((int?)well["status"] == 2 && !wells.Any(w => (string)w["id"] == (string)well["id"]))
                    {
                        wells.Add(new JObject
                        {
                            ["areasId"] = well["operationAreaId"]?.DeepClone(),
                            ["chineseName"] = well["name"]?.DeepClone(),
                            ["englishName"] = well["name"]?.DeepClone(),
                            ["id"] = well["id"].DeepClone(),
                            ["simpleName"] = well["name"]?.DeepClone(),
                            ["lat"] = well["lat"]?.DeepClone(),
                            ["lng"] = well["lng"]?.DeepClone()
                        });
                    }
                }
                return result;
            }
        }

        public JObject Version()
        {
            lock (sync)
            {
                return (JObject)data["version"].DeepClone();
            }
        }

        #endregion

        #region 上传

        /// <summary>
        /// Stores the one list the body carries (bits, wells or records) for the user and answers success/fail items.
        /// </summary>
        public JObject Upload(string user, JObject body, bool zh)
        {
            var present = UploadKeys.Where(k => body?[k] is JArray).ToList();
            if (present.Count != 1)
            {
                throw new PlatformException(1004, zh ? "上传数据须且只能包含 wellApplyList、bitApplyList、singleWellApplyList 之一"
                    : "The upload must carry exactly one of wellApplyList, bitApplyList, singleWellApplyList");
            }
            int type = Array.IndexOf(UploadKeys, present[0]);
            var ok = new JArray();
            var fail = new JArray();
            lock (sync)
            {
                var mine = Submissions(user);
                foreach (var token in (JArray)body[present[0]])
                {
                    var item = token as JObject;
                    if (item == null)
                    {
                        fail.Add(Result(type, null, null, zh ? "数据项不是对象" : "Item is not an object", null));
                    }
                    else if (type == TypeRecord)
                    {
                        UploadRecord((JArray)mine["records"], item, ok, fail, zh);
                    }
                    else
                    {
                        var list = (JArray)mine[StoreKeys[type]];
                        var missing = Missing(item, "applyId", type == TypeBit ? "serialNo" : "name");
                        if (missing.Count > 0)
                        {
                            fail.Add(Result(type, (string)item["applyId"], (string)Find(list, (string)item["applyId"])?["id"], MissingMsg(missing, zh), missing));
                            continue;
                        }
                        var stored = Upsert(list, item, IdPrefixes[type]);
                        ok.Add(Result(type, (string)stored["applyId"], (string)stored["id"], null, null));
                    }
                }
                Save();
            }
            return new JObject { ["successResponseVos"] = ok, ["failResponseVos"] = fail };
        }

        /// <summary>
        /// One record: the record itself (type 2) and its details (type 3), merged into the stored ones by applyId.
        /// </summary>
        private void UploadRecord(JArray records, JObject item, JArray ok, JArray fail, bool zh)
        {
            string applyId = (string)item["applyId"];
            var details = (item["recordList"] as JArray)?.OfType<JObject>().ToList() ?? new List<JObject>();
            var missing = Missing(item, "applyId", "wellId");
            if (missing.Count > 0)
            {
                fail.Add(Result(TypeRecord, applyId, (string)Find(records, applyId)?["id"], MissingMsg(missing, zh), missing));
                foreach (var detail in details)
                {
                    fail.Add(Result(TypeDetail, (string)detail["applyId"], null, zh ? "所属记录未被接收" : "Its record was not accepted", null));
                }
                return;
            }
            var old = Find(records, applyId);
            var head = (JObject)item.DeepClone();
            head.Remove("recordList");
            var stored = Upsert(records, head, IdPrefixes[TypeRecord]);
            stored["recordList"] = old?["recordList"] as JArray ?? new JArray();
            var merged = (JArray)stored["recordList"];
            ok.Add(Result(TypeRecord, applyId, (string)stored["id"], null, null));
            foreach (var detail in details)
            {
                var bad = Missing(detail, "applyId");
                string msg = bad.Count > 0 ? MissingMsg(bad, zh) : CheckRules(detail, bad, zh);
                if (bad.Count > 0)
                {
                    fail.Add(Result(TypeDetail, (string)detail["applyId"], (string)Find(merged, (string)detail["applyId"])?["id"], msg, bad));
                    continue;
                }
                var storedDetail = Upsert(merged, detail, IdPrefixes[TypeDetail]);
                ok.Add(Result(TypeDetail, (string)storedDetail["applyId"], (string)storedDetail["id"], null, null));
            }
        }

        /// <summary>
        /// Applies baseData.fieldList (required, dataLength, dataType 1 = number, 2 = date) to a detail;
        /// adds offending field names to <paramref name="bad"/> and returns the message.
        /// </summary>
        private string CheckRules(JObject detail, List<string> bad, bool zh)
        {
            var msgs = new List<string>();
            foreach (var rule in data["baseData"]["fieldList"].OfType<JObject>())
            {
                string name = (string)rule["databaseName"];
                string value = detail.GetValue(name, StringComparison.OrdinalIgnoreCase)?.ToString();
                bool blank = string.IsNullOrWhiteSpace(value);
                string error = null;
                if (blank && (bool?)rule["required"] == true)
                {
                    error = zh ? $"{name} 为必填项" : $"{name} is required";
                }
                else if (!blank && int.TryParse((string)rule["dataLength"], out int max) && max > 0 && value.Length > max)
                {
                    error = zh ? $"{name} 长度不能超过 {max}" : $"{name} must be at most {max} characters";
                }
                else if (!blank && (int?)rule["dataType"] == 1 && !decimal.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out _))
                {
                    error = zh ? $"{name} 必须是数字" : $"{name} must be a number";
                }
                else if (!blank && (int?)rule["dataType"] == 2 && !DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out _))
                {
                    error = zh ? $"{name} 必须是日期" : $"{name} must be a date";
                }
                if (error != null)
                {
                    bad.Add(name);
                    msgs.Add(error);
                }
            }
            return string.Join("; ", msgs);
        }

        /// <summary>
        /// Stores an item under its applyId: a new server id the first time, the same id afterwards; status 0 and a new submitDate.
        /// </summary>
        private JObject Upsert(JArray list, JObject item, string prefix)
        {
            var old = Find(list, (string)item["applyId"]);
            var stored = (JObject)item.DeepClone();
            stored["id"] = (string)old?["id"] ?? NewId(prefix);
            stored["status"] = 0;
            stored["auditor"] = old?["auditor"]?.DeepClone() ?? JValue.CreateNull();
            stored["submitDate"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            if (old != null)
            {
                old.Replace(stored);
            }
            else
            {
                list.Add(stored);
            }
            return stored;
        }

        private string NewId(string prefix)
        {
            long next = ((long?)data["nextId"] ?? 1000) + 1;
            data["nextId"] = next;
            return prefix + next.ToString(CultureInfo.InvariantCulture);
        }

        private static List<string> Missing(JObject item, params string[] names)
        {
            return names.Where(n => string.IsNullOrWhiteSpace(item[n]?.ToString())).ToList();
        }

        private static string MissingMsg(List<string> names, bool zh)
        {
            return (zh ? "缺少必填项：" : "Missing required value: ") + string.Join(", ", names);
        }

        private static JObject Result(int type, string applyId, string id, string msg, List<string> fields)
        {
            return new JObject
            {
                ["type"] = type,
                ["applyId"] = applyId,
                ["id"] = id,
                ["fieldList"] = new JArray(fields ?? new List<string>()),
                ["msg"] = msg
            };
        }

        #endregion

        #region 同步与审核

        /// <summary>
        /// Everything the user has submitted, as stored.
        /// </summary>
        public JObject SyncMe(string user)
        {
            lock (sync)
            {
                var mine = Submissions(user);
                return new JObject
                {
                    ["wellList"] = mine["wells"].DeepClone(),
                    ["bitList"] = mine["bits"].DeepClone(),
                    ["singleWellList"] = mine["records"].DeepClone()
                };
            }
        }

        /// <summary>
        /// Status entries for the given applyIds that this user has submitted.
        /// </summary>
        public JArray GetAllStatus(string user, string applyIds)
        {
            var wanted = new HashSet<string>((applyIds ?? string.Empty).Split(',').Select(s => s.Trim()).Where(s => s.Length > 0));
            var result = new JArray();
            lock (sync)
            {
                foreach (var (type, item) in Items(Submissions(user)))
                {
                    if (wanted.Contains((string)item["applyId"]))
                    {
                        result.Add(StatusOf(type, item));
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 审核：sets status and auditor of the item(s) with this applyId (of one user, or of any user when username is empty).
        /// A record passes its status to its details; a detail's record is recomputed (any rejected → 1, all passed → 2, else 0).
        /// </summary>
        public JArray Audit(string applyId, int status, string auditor, string username)
        {
            var changed = new JArray();
            lock (sync)
            {
                var users = AllSubmissions().Where(p => string.IsNullOrEmpty(username) || p.Key == username).Select(p => p.Value).ToList();
                foreach (var mine in users)
                {
                    foreach (var (type, item) in Items(mine).Where(x => (string)x.Item["applyId"] == applyId).ToList())
                    {
                        var targets = new List<(int, JObject)> { (type, item) };
                        if (type == TypeRecord)
                        {
                            targets.AddRange(item["recordList"].OfType<JObject>().Select(d => (TypeDetail, d)));
                        }
                        foreach (var (t, target) in targets)
                        {
                            target["status"] = status;
                            target["auditor"] = auditor;
                            changed.Add(StatusOf(t, target));
                        }
                        if (type == TypeDetail)
                        {
                            var record = (JObject)item.Parent.Parent.Parent;
                            var states = record["recordList"].Select(d => (int)d["status"]).ToList();
                            record["status"] = states.Contains(1) ? 1 : states.All(s => s == 2) ? 2 : 0;
                            record["auditor"] = auditor;
                            changed.Add(StatusOf(TypeRecord, record));
                        }
                    }
                }
                if (changed.Count > 0)
                {
                    Save();
                }
            }
            return changed;
        }

        private static JObject StatusOf(int type, JObject item)
        {
            return new JObject
            {
                ["type"] = type,
                ["id"] = item["id"]?.DeepClone(),
                ["applyId"] = item["applyId"]?.DeepClone(),
                ["status"] = item["status"]?.DeepClone(),
                ["auditor"] = item["auditor"]?.DeepClone()
            };
        }

        /// <summary>
        /// Every stored item of one user with its ECenterDataSyncType, details included.
        /// </summary>
        private static IEnumerable<(int Type, JObject Item)> Items(JObject mine)
        {
            foreach (var bit in mine["bits"].OfType<JObject>())
            {
                yield return (TypeBit, bit);
            }
            foreach (var well in mine["wells"].OfType<JObject>())
            {
                yield return (TypeWell, well);
            }
            foreach (var record in mine["records"].OfType<JObject>())
            {
                yield return (TypeRecord, record);
                foreach (var detail in record["recordList"].OfType<JObject>())
                {
                    yield return (TypeDetail, detail);
                }
            }
        }

        #endregion

        #region 存储

        private JObject Submissions(string user)
        {
            var all = data["submissions"] as JObject;
            if (all == null)
            {
                data["submissions"] = all = new JObject();
            }
            if (!(all[user] is JObject mine))
            {
                all[user] = mine = new JObject();
            }
            foreach (var key in StoreKeys)
            {
                if (!(mine[key] is JArray))
                {
                    mine[key] = new JArray();
                }
            }
            return mine;
        }

        /// <summary>
        /// User name → that user's submissions, for every user who has submitted something.
        /// </summary>
        private List<KeyValuePair<string, JObject>> AllSubmissions()
        {
            var names = (data["submissions"] as JObject)?.Properties().Select(p => p.Name).ToList() ?? new List<string>();
            return names.Select(n => new KeyValuePair<string, JObject>(n, Submissions(n))).ToList();
        }

        private static JObject Find(JArray list, string applyId)
        {
            return applyId == null ? null : list.OfType<JObject>().FirstOrDefault(x => (string)x["applyId"] == applyId);
        }

        private void Save()
        {
            string temp = path + ".tmp";
            File.WriteAllText(temp, data.ToString(Formatting.Indented));
            File.Move(temp, path, true);
        }

        #endregion
    }
}
