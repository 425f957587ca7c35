/*
 * xUnit builds a new instance of this class for each test, so each test gets its own PlatformHost
 * on a free loopback port, its own copy of the default data file and a fresh service. The
 * constructor also resets GlobalUser and the cache, and Dispose stops the host and deletes the
 * file. Each job reports progress through a callback; Log records each report as a message key and
 * flag pair, and several tests compare these pairs exactly. The helpers at the end write local
 * wells, bits and records and return them in the list shapes the upload methods take.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using CymeDor.Client;
using CymeDor.Common;
using CymeDor.DataAccess;
using CymeDor.Entity;
using CymeDor.Entity.Model;
using CymeDor.Entity.PlatForm;
using CymeDor.Services;
using PlatformServer;
using Xunit;

namespace CymeDor.Tests
{
    /// <summary>
    /// The data-exchange jobs of CenterDataSyncService, called as the client calls them, against the platform stand-in.
    /// </summary>
    public class PlatformSyncTests : TestDatabase, IDisposable
    {
        /// <summary>
        /// This copy is the only data file the main host and the extra hosts read, so the default
        /// file is never touched, and the version test can edit the text of the copy freely.
        /// </summary>
        private readonly string dataFile = Path.GetTempFileName();
        /// <summary>
        /// Carries no trailing slash; the host prefix adds one, and request paths are appended to
        /// this value directly.
        /// </summary>
        private readonly string url = "http://127.0.0.1:" + FreePort();
        private readonly PlatformHost host;
        private readonly CenterDataSyncService service = new CenterDataSyncService();
        /// <summary>
        /// One entry per progress report. The key is null when a report comes with no DownLoadInfo.
        /// </summary>
        private readonly List<(string Key, DownloadFlag? Flag)> log = new List<(string, DownloadFlag?)>();

        public PlatformSyncTests()
        {
            // The copy overwrites the empty temp file, so every test starts from the same platform
            // data.
            File.Copy(PlatformHost.DefaultDataFile, dataFile, true);
            host = new PlatformHost(url + "/", dataFile);
            host.Start();
            // As the client starts: ServiceUrl.ini read into ServiceConfig, no site checked yet, the stored login without a token.
            GlobalUser.ServiceConfig = Config("local", ("local", url));
            // Left null so that each job must pick a site or log in on its own. The version test
            // calls ChcekNetwork first for this reason.
            GlobalUser.ServiceUrl = null;
            GlobalUser.CurrentUser = new UserLoginInfo { UserCode = "zhangsan", UserPsd = "zs123456" };
            // Cleared because cached lookups could otherwise carry over from an earlier test in
            // the same process.
            CacheHelper.Clear();
        }

        public void Dispose()
        {
            // The host is stopped before its data file is deleted, so it no longer holds the file.
            host.Dispose();
            File.Delete(dataFile);
        }

        private void Log(DownLoadInfo info, DownloadFlag? flag) => log.Add((info?.MsgKey, flag));

        /// <summary>
        /// One site has nothing listening on its port, and two hosts share the same data file. The
        /// test checks that ChcekNetwork marks each site and sets GlobalUser.ServiceUrl.
        /// </summary>
        [Fact]
        public void ChcekNetworkMarksSitesAndPicksTheDefaultElseTheFirstUp()
        {
            string dead = "http://127.0.0.1:" + FreePort(), other = "http://127.0.0.1:" + FreePort();
            using (var second = new PlatformHost(other + "/", dataFile))
            {
                second.Start();
                var config = Config("b", ("a", dead), ("b", url), ("c", other));
                service.ChcekNetwork(config);
                // Statuses follow the list order: site a is unreachable, sites b and c answer.
                Assert.Equal(new ENetworkStatus?[] { ENetworkStatus.Disable, ENetworkStatus.Enable, ENetworkStatus.Enable }, config.ServiceConfigList.Select(r => r.SiteStatus));
                // Site b is the default and is up, so it is chosen.
                Assert.Equal(url, GlobalUser.ServiceUrl);

                // When the default becomes site c, that site's URL is chosen instead, so the
                // choice follows the name and not the list position.
                config.DefaultConfig.Name = "c";
                service.ChcekNetwork(config);
                Assert.Equal(other, GlobalUser.ServiceUrl);

                // Site a is down, so the choice falls to the first site that is up in list order,
                // which is b (url), not c.
                config.DefaultConfig.Name = "a";
                service.ChcekNetwork(config);
                Assert.Equal(url, GlobalUser.ServiceUrl);
            }
        }

        [Fact]
        public void LoginHappensOnTheFirstCallAndAgainWhenTheTokenExpires()
        {
            GlobalUser.CurrentUser.CurrentLanguage = ELanguage.English;
            GlobalUser.CurrentUser.BitSizeType = EBitSizeType.Inch;
            // A MemoryAppender is attached to the log4net repository of the assembly that holds
            // PlatFormService, to capture what the login request logs.
            var repository = log4net.LogManager.GetRepository(typeof(PlatFormService).Assembly);
            var memory = new log4net.Appender.MemoryAppender();
            log4net.Config.BasicConfigurator.Configure(repository, memory);
            try
            {
                service.CenterAuditResultSync();
            }
            finally
            {
                // Resetting in finally keeps the appender from staying attached after this test,
                // even when the sync throws.
                repository.ResetConfiguration();
            }
            // The password is neither in the login URL nor in the logged request.
            Assert.All(memory.GetEvents(), e => Assert.DoesNotContain("zs123456", e.RenderedMessage));
            // The logged request includes its RequestUrl as JSON, which shows that the login call
            // was logged at all.
            Assert.Contains(memory.GetEvents(), e => e.RenderedMessage.Contains("\"RequestUrl\":\"/auth/login\""));
            var first = GlobalUser.CurrentUser;
            Assert.False(string.IsNullOrEmpty(first.access_token));
            // A token must be valid for more than an hour, so the second call would not log in
            // again unless the expiry is moved.
            Assert.True(first.ExpireTime > DateTime.Now.AddHours(1));
            // After login, GlobalUser.CurrentUser keeps the stored credentials and the language
            // and bit-size settings made before the call.
            Assert.Equal(("zhangsan", "zs123456", ELanguage.English, EBitSizeType.Inch), (first.UserCode, first.UserPsd, first.CurrentLanguage, first.BitSizeType));

            // Moving the expiry one second into the past makes the next job log in again. A
            // different token proves that it did.
            first.ExpireTime = DateTime.Now.AddSeconds(-1);
            service.CenterAuditResultSync();
            Assert.NotEqual(first.access_token, GlobalUser.CurrentUser.access_token);
        }

        [Fact]
        public void LogoutEndsTheSession()
        {
            service.CenterAuditResultSync();

            service.UserLoginOut();

            // Logout clears the session user entirely rather than only its token.
            Assert.Null(GlobalUser.CurrentUser);
        }

        [Fact]
        public void BaseDataLandsUnderTheTypesItIsReadBy()
        {
            // A local well that the platform does not list. After the sync it should remain,
            // marked Deleted.
            CenterWellNameDA.BatchInsert(new[] { new CenterWellName { DataId = "OLD", WellCode = "OLD", AreaCode = "A-TS-N1", ChineseName = "旧井", Status = EStatus.Valid, InUserCode = "zhangsan" } });

            service.CenterBaseDataSync(Log);

            Assert.DoesNotContain(log, r => r.Flag == DownloadFlag.Error);
            var common = new CommonDataService();
            // Reflection picks every public parameterless getter that returns List<CenterDict>. A
            // dictionary type that the platform data lacks fails this test under the getter's
            // name.
            foreach (var getter in typeof(CommonDataService).GetMethods().Where(m => m.ReturnType == typeof(List<CenterDict>) && m.GetParameters().Length == 0))
            {
                Assert.True(((List<CenterDict>)getter.Invoke(common, null)).Any(), getter.Name);
            }
            Assert.NotEmpty(common.GetCenterBitSize());
            // The record screen lists the enabled salespeople for a new record, and adds a record's disabled one.
            Assert.DoesNotContain(common.GetCenterSalesPersonList(new QF_CenterSalesPerson { Enable = true }), r => r.PersonCode == "SP-03");
            Assert.Contains(common.GetCenterSalesPersonList(new QF_CenterSalesPerson { Enable = true, OrPersonCode = "SP-03" }), r => r.PersonCode == "SP-03");
            Assert.NotEmpty(common.GetCenterSalesPersonList(new QF_CenterSalesPerson()));
            Assert.NotEmpty(CenterFiledRuleDA.QueryData(new QF_CenterFiledRule()));
            // The parent-code filter returns both worker areas, in code order.
            Assert.Equal(new[] { "A-TS-N1", "A-TS-N2" }, common.GetAreaList(EAreaLevel.WorkerArea, "A-TS-N").Select(r => r.AreaCode));
            // The parent chain of area A-TS-N1 resolves up to the country-level area A-CN.
            Assert.Equal("A-CN", common.GetParentAreaList("A-TS-N1", EAreaLevel.WorkerArea).CountryLevel.AreaCode);
            // The drill-bit screen shows no area names for a well whose area is not stored.
            Assert.Null(common.GetParentAreaShow("A-GONE", EAreaLevel.WorkerArea).CountryName);
            // The platform marks m/h the default speed unit; the record screen takes it through IsDefaultValue.
            Assert.Equal("rop-mph", common.GetRopUnit().Single(r => r.IsDefaultValue).DictCode);
            // The upload derives each max/out unit from the min/in unit stored with a detail.
            Assert.False(string.IsNullOrEmpty(common.GetRelevanceUnit(ECenterDictType.SurfaceMaxUnit, ECenterDictType.SurfaceRpmUnit, common.GetSurfaceRpmUnit()[0].DictCode)));
            Assert.False(string.IsNullOrEmpty(common.GetRelevanceUnit(ECenterDictType.TvdOutUnit, ECenterDictType.MdInUnit, common.GetMdUnit()[0].DictCode)));
            var wells = CenterWellNameDA.QueryData(new QF_CenterWellName()).ToDictionary(r => r.WellCode);
            // The three platform wells are stored next to the old local well, which is kept.
            Assert.Equal(new[] { "CW-1001", "CW-1002", "CW-1003", "OLD" }, wells.Keys.OrderBy(k => k));
            Assert.Equal(("A-TS-N2", EStatus.Valid), (wells["CW-1003"].AreaCode, wells["CW-1003"].Status));
            // The well that is missing from the platform data is marked Deleted, not removed.
            Assert.Equal(EStatus.Deleted, wells["OLD"].Status);
        }

        [Fact]
        public void UploadWellsStoresServerIdsAndRefusals()
        {
            // The second well has no name; the platform should refuse it while the first well is
            // accepted in the same call.
            var wells = NewWells(("新井1", "W-1"), (null, "W-2"));

            service.UploadWellNameData(wells, Log);

            var stored = ClientWellNameDA.QueryData(new QF_ClientWellName()).ToDictionary(r => r.DataId);
            Assert.Equal(EAuditStatus.WaitAudit, stored["W-1"].AuditStatus);
            // The accepted well gets a code from the server that starts with UW, together with a
            // submit date.
            Assert.StartsWith("UW", stored["W-1"].WellCode);
            Assert.NotNull(stored["W-1"].SubmitDate);
            // The refused well stays WaitSubmit, and the server's reason, which mentions the name,
            // is kept in CenterBackMsg.
            Assert.Equal(EAuditStatus.WaitSubmit, stored["W-2"].AuditStatus);
            Assert.Contains("name", stored["W-2"].CenterBackMsg);
            Assert.Contains(log, r => r == (ShowMessageKey.Upload_WellResultFail, DownloadFlag.Error));
        }

        [Fact]
        public void UploadDrillBitsStoresServerIds()
        {
            // Base data is synced first, and its log entries are cleared so that only the upload's
            // reports are compared.
            service.CenterBaseDataSync(Log);
            log.Clear();
            service.UploadFineDrillData(NewBits("B-1"), Log);

            var bit = ClientFineDrillDA.QueryData(new QF_ClientFineDrill()).Single();
            Assert.Equal(EAuditStatus.WaitAudit, bit.AuditStatus);
            Assert.StartsWith("UB", bit.FineDrillId);
            // Exactly one report is expected: the success key with the Complate flag.
            Assert.Equal(new[] { (ShowMessageKey.Upload_DrillResultSuccess, (DownloadFlag?)DownloadFlag.Complate) }, log);
        }

        [Fact]
        public void UploadRecordsStoresServerIdsAndRefusedDetails()
        {
            // Detail D-2 has no code, so the record and D-1 should be accepted while D-2 is
            // refused.
            service.UploadSingleWellData(NewRecords("R-1", ("D-1", "BIT-001"), ("D-2", null)), Log);

            var record = ClientSingleWellDA.QueryData(new QF_ClientSingleWell()).Single();
            Assert.Equal((EAuditStatus?)EAuditStatus.WaitAudit, record.AuditStatus);
            Assert.StartsWith("UR", record.SingleWellId);
            // The accepted record keeps UploadStatus WaitUpload; only the user-data sync below is
            // expected to set UploadSuccess.
            Assert.Equal(EUploadStatus.WaitUpload, record.UploadStatus);
            var details = ClientSingleWellDetailDA.QueryData(new QF_ClientSingleWellDetail { SingleWellSysNo = record.SysNo }).ToDictionary(r => r.DataId);
            Assert.Equal(EAuditStatus.WaitAudit, details["D-1"].AuditStatus);
            Assert.StartsWith("UD", details["D-1"].SingleWellDetailId);
            // The refused detail stays WaitSubmit, with the server's reason mentioning the code.
            Assert.Equal(EAuditStatus.WaitSubmit, details["D-2"].AuditStatus);
            Assert.Contains("code", details["D-2"].CenterBackMsg);
            Assert.Contains(log, r => r == (ShowMessageKey.Upload_SingleWellDetailtFail, DownloadFlag.Error));
        }

        [Fact]
        public void UserDataSyncBringsTheUsersDataBack()
        {
            service.CenterBaseDataSync(Log);
            service.UploadWellNameData(NewWells(("新井1", "W-1")), Log);
            service.UploadFineDrillData(NewBits("B-1"), Log);
            service.UploadSingleWellData(NewRecords("R-1", ("D-1", "BIT-001")), Log);
            var uploaded = ClientSingleWellDA.QueryData(new QF_ClientSingleWell()).Single();
            // Deleting the database file and running Exec leaves an empty schema. Everything read
            // afterwards must have come from the platform.
            File.Delete(DbFile);
            DBUpdater.Exec();

            // As the user-data screen does: base data, a fresh cache, then the user's data.
            service.CenterBaseDataSync(Log);
            CacheHelper.Clear();
            service.UserDataSync(Log, EUserDataSyncType.All);

            Assert.DoesNotContain(log, r => r.Flag == DownloadFlag.Error);
            var well = ClientWellNameDA.QueryData(new QF_ClientWellName()).Single();
            Assert.Equal(("W-1", EAuditStatus.WaitAudit), (well.DataId, well.AuditStatus.Value));
            Assert.Contains(CenterWellNameDA.QueryData(new QF_CenterWellName()), r => r.WellCode == well.WellCode);
            Assert.Equal("B-1", ClientFineDrillDA.QueryData(new QF_ClientFineDrill()).Single().DataId);
            var record = ClientSingleWellDA.QueryData(new QF_ClientSingleWell()).Single();
            // The record comes back with its local DataId and the server id it got at upload, now
            // marked UploadSuccess.
            Assert.Equal(("R-1", uploaded.SingleWellId, EUploadStatus.UploadSuccess), (record.DataId, record.SingleWellId, record.UploadStatus));
            var detail = ClientSingleWellDetailDA.QueryData(new QF_ClientSingleWellDetail { SingleWellSysNo = record.SysNo }).Single();
            Assert.Equal(("D-1", "BIT-001", EAuditStatus.WaitAudit), (detail.DataId, detail.Code, detail.AuditStatus.Value));

            // A second full sync must not duplicate the detail that is already stored.
            service.UserDataSync(Log, EUserDataSyncType.All);
            Assert.Single(ClientSingleWellDetailDA.QueryData(new QF_ClientSingleWellDetail()));

            // A record synced here before its runs were uploaded gets them on the next sync.
            File.Delete(DbFile);
            DBUpdater.Exec();
            // A record with no local details. The next sync must add its uploaded detail D-1 under
            // it.
            ClientSingleWellDA.Insert(new ClientSingleWell { DataId = "R-1", SingleWellId = uploaded.SingleWellId, WellCode = "CW-1001", Status = (int)EStatus.Valid, InUserCode = "zhangsan" });
            service.UserDataSync(Log, EUserDataSyncType.All);
            Assert.Equal("D-1", ClientSingleWellDetailDA.QueryData(new QF_ClientSingleWellDetail()).Single().DataId);
        }

        [Fact]
        public void AuditResultSyncCarriesTheAuditorsDecisions()
        {
            service.CenterBaseDataSync(Log);
            service.UploadWellNameData(NewWells(("新井1", "W-1"), ("新井2", "W-2")), Log);
            service.UploadFineDrillData(NewBits("B-1"), Log);
            service.UploadSingleWellData(NewRecords("R-1", ("D-1", "BIT-001"), ("D-2", "BIT-002")), Log);
            // These calls go to the host's admin endpoint and use the local DataIds as apply ids.
            // The assertions below show the outcomes: 2 ends as Success, 0 as WaitAudit and 1 as
            // Fail.
            Audit("W-1", 2);
            Audit("W-2", 0);
            Audit("B-1", 1);
            Audit("R-1", 2);
            int notices = 0;

            // Each of the three callbacks adds to the same counter, so only the total is checked,
            // not which callback fired.
            service.CenterAuditResultSync(() => notices++, () => notices++, () => notices++);

            Assert.Equal(3, notices);
            var wells = ClientWellNameDA.QueryData(new QF_ClientWellName()).ToDictionary(r => r.DataId);
            Assert.Equal((EAuditStatus.Success, "王审核"), (wells["W-1"].AuditStatus.Value, wells["W-1"].Auditor));
            Assert.Equal((EAuditStatus.WaitAudit, "王审核"), (wells["W-2"].AuditStatus.Value, wells["W-2"].Auditor));
            // The approved well also appears among the stored center wells under its server code.
            Assert.Contains(CenterWellNameDA.QueryData(new QF_CenterWellName()), r => r.WellCode == wells["W-1"].WellCode);
            Assert.Equal(EAuditStatus.Fail, ClientFineDrillDA.QueryData(new QF_ClientFineDrill()).Single().AuditStatus);
            Assert.Equal(EAuditStatus.Success, ClientSingleWellDA.QueryData(new QF_ClientSingleWell()).Single().AuditStatus);
            // The approved record carries its approval down to every detail.
            Assert.All(ClientSingleWellDetailDA.QueryData(new QF_ClientSingleWellDetail()), d => Assert.Equal(EAuditStatus.Success, d.AuditStatus));
        }

        [Fact]
        public void CenterVersionAndClientUpdateCheck()
        {
            // Picks a site first, since the constructor leaves ServiceUrl null.
            service.ChcekNetwork(GlobalUser.ServiceConfig);
            var version = service.GetCenterVersion();
            Assert.Equal("1.0.1", version.Version);
            Assert.False(string.IsNullOrEmpty(version.UpdateUrl));

            // ClientUpdater.xml is written into the parent of the test binaries' folder with a
            // Windows path separator. It is deleted in finally.
            string xml = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory).Parent.FullName + "\\ClientUpdater.xml";
            File.WriteAllText(xml, $"<Updater><DownloadLocation>{url}/update</DownloadLocation><CurrentAppVersion>1.0.0</CurrentAppVersion></Updater>");
            try
            {
                // The version is read from CurrentAppVersion and returned with a V prefix.
                Assert.Equal("V1.0.0", ClientUpdater.GetClientVersion());
                // The platform's manifest version 1.0.1 is newer than 1.0.0.
                Assert.True(ClientUpdater.IsUpdate());

                // Versions compare part by part: a manifest of 1.0.10 is newer than 1.0.9.
                string other = "http://127.0.0.1:" + FreePort(), newerData = Path.GetTempFileName();
                // This relies on the exact text "version": "1.0.1" in the data file. If that text
                // differs, nothing is replaced and the manifest stays at 1.0.1.
                File.WriteAllText(newerData, File.ReadAllText(dataFile).Replace("\"version\": \"1.0.1\"", "\"version\": \"1.0.10\""));
                using (var newer = new PlatformHost(other + "/", newerData))
                {
                    newer.Start();
                    File.WriteAllText(xml, $"<Updater><DownloadLocation>{other}/update</DownloadLocation><CurrentAppVersion>1.0.9</CurrentAppVersion></Updater>");
                    // Called again after the xml is rewritten, in the same order as before the
                    // first IsUpdate; its result is not checked.
                    ClientUpdater.GetClientVersion();
                    // A text comparison would put 1.0.10 before 1.0.9, so true here shows that the
                    // parts are compared as numbers.
                    Assert.True(ClientUpdater.IsUpdate());
                }
                File.Delete(newerData);
            }
            finally
            {
                File.Delete(xml);
            }
        }

        [Fact]
        public void ServerErrorsReachTheCaller()
        {
            // With a wrong password the login fails, and the server's own refusal message becomes
            // the last report, flagged Error.
            GlobalUser.CurrentUser.UserPsd = "wrong";
            service.CenterBaseDataSync(Log);
            Assert.Equal(("用户名或密码错误", (DownloadFlag?)DownloadFlag.Error), log.Last());

            GlobalUser.ServiceUrl = "http://127.0.0.1:" + FreePort();
            // A session that already holds a token, aimed at a port with nothing listening. The
            // failure then comes from the connection, and the report is the generic service-error
            // key.
            GlobalUser.CurrentUser = new UserLoginInfo { UserCode = "zhangsan", UserPsd = "zs123456", access_token = "t" };
            service.CenterBaseDataSync(Log);
            Assert.Equal((ShowMessageKey.DownloadData_ServiceError, (DownloadFlag?)DownloadFlag.Error), log.Last());
        }

        #region 准备数据

        private static int FreePort()
        {
            // Port 0 lets the OS assign a free port, which is read back and released for the host
            // to bind.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Only the default entry's name is set, and the sites are listed in the order given, which
        /// decides the fallback choice in ChcekNetwork.
        /// </summary>
        private static ServiceConfig Config(string defaultName, params (string Name, string Url)[] sites)
        {
            return new ServiceConfig
            {
                DefaultConfig = new ServiceConfigItem { Name = defaultName },
                ServiceConfigList = sites.Select(s => new ServiceConfigItem { Name = s.Name, SiteUrl = s.Url }).ToList()
            };
        }

        private void Audit(string applyId, int status)
        {
            using (var client = new HttpClient())
            {
                // The JSON is built by interpolation, so the apply ids passed in must not contain
                // quotes.
                var body = $"{{\"applyId\":\"{applyId}\",\"status\":{status},\"auditor\":\"王审核\"}}";
                var response = client.PostAsync(url + "/admin/audit", new StringContent(body, Encoding.UTF8, "application/json")).Result;
                // The admin call must report Code 0 in its body, or the test stops here.
                Assert.Contains("\"Code\":0", response.Content.ReadAsStringAsync().Result);
            }
        }

        /// <summary>
        /// Wells waiting to be submitted, read back as the upload screen reads them.
        /// </summary>
        private static List<ClientWellName> NewWells(params (string Name, string DataId)[] wells)
        {
            foreach (var w in wells)
            {
                ClientWellNameDA.Insert(new ClientWellName { DataId = w.DataId, AreaCode = "A-TS-N1", ChineseName = w.Name, Welllat = "44.1", Welllng = "85.1", AuditStatus = EAuditStatus.WaitSubmit, Status = (int)EStatus.Valid, InUserCode = "zhangsan" });
            }
            // Returns every valid WaitSubmit well in the database, not only the ones just
            // inserted.
            return ClientWellNameDA.QueryData(new QF_ClientWellName { Status = EStatus.Valid, AuditStatus = EAuditStatus.WaitSubmit }).ToList();
        }

        private static List<ClientFineDrill> NewBits(string dataId)
        {
            ClientFineDrillDA.Insert(new ClientFineDrill { DataId = dataId, WellCode = "CW-1001", AreaCode = "A-TS-N1", OperatorId = "CT-01", SerialNo = "SN-1", InventoryCode = "INV-1", UnitType = "PDC", FineDrillSize = "SZ-216", SizeType = EBitSizeType.Metric, StartDrillTime = DateTime.Now, AuditStatus = EAuditStatus.WaitSubmit, Status = (int)EStatus.Valid, InUserCode = "zhangsan" });
            // Returns every valid WaitSubmit bit, as a list for UploadFineDrillData.
            return ClientFineDrillDA.QueryData(new QF_ClientFineDrill { Status = EStatus.Valid, AuditStatus = EAuditStatus.WaitSubmit }).ToList();
        }

        /// <summary>
        /// One record with its details, loaded as the upload screen loads them (details still to be submitted).
        /// </summary>
        private static List<ClientSingleWell> NewRecords(string dataId, params (string DataId, string Code)[] details)
        {
            // Insert returns the new SysNo, which links each detail to this record.
            int sysNo = ClientSingleWellDA.Insert(new ClientSingleWell { DataId = dataId, WellCode = "CW-1001", AreaCode = "A-TS-N1", SingleWellNo = "1", StartDrillTime = DateTime.Now, AuditStatus = EAuditStatus.WaitSubmit, UploadStatus = EUploadStatus.WaitUpload, Status = (int)EStatus.Valid, InUserCode = "zhangsan" });
            foreach (var d in details)
            {
                ClientSingleWellDetailDA.Insert(new ClientSingleWellDetail { DataId = d.DataId, SingleWellSysNo = sysNo, Code = d.Code, Sn = "SN-" + d.DataId, Hours = "12.5", RunDate = DateTime.Now, AuditStatus = EAuditStatus.WaitSubmit, Status = (int)EStatus.Valid, InUserCode = "zhangsan" });
            }
            // Each valid WaitUpload record gets its valid WaitSubmit details attached to Detail,
            // which is the shape UploadSingleWellData takes.
            var records = ClientSingleWellDA.QueryData(new QF_ClientSingleWell { Status = EStatus.Valid, UploadStatus = EUploadStatus.WaitUpload }).ToList();
            records.ForEach(r => r.Detail = ClientSingleWellDetailDA.QueryData(new QF_ClientSingleWellDetail { SingleWellSysNo = r.SysNo, Status = EStatus.Valid, AuditStatus = EAuditStatus.WaitSubmit }).ToList());
            return records;
        }

        #endregion
    }
}
