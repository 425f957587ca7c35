using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CymeDor.Client;
using CymeDor.Common;
using CymeDor.DataAccess;
using CymeDor.Entity;
using CymeDor.Entity.Common;
using CymeDor.Entity.PlatForm;
using CymeDor.Entity.QFEntity;
using CymeDor.Services;
using Xunit;

namespace CymeDor.Tests
{
    /// <summary>
    /// The screens' jobs, through the service calls their view models make, in their order.
    /// </summary>
    public class ScreenServiceTests : TestDatabase
    {
        [Fact]
        public void SavedUserSettingsLoadBackAsTheOnlineUser()
        {
            // SystemSettingViewModel.SaveLoginUserInfo for a first user, then the same screen
            // switched to another user code (the confirm path), then saved again.
            var service = new ClientLoginConfigService();
            // The row is saved, then reloaded and saved under another user code, as the confirm
            // path does.
            Assert.True(service.CreateUpdate(new ClientLoginConfig { UserCode = "engineer1", UserName = "engineer1", UserPsd = "pass1", ClientDictSysNo = 1 }));
            var userInfo = service.QueryData(new QF_ClientLoginConfig { UserCode = "engineer1" }).Single();
            userInfo.UserCode = userInfo.UserName = "engineer2";
            userInfo.UserPsd = "pass2";
            Assert.True(service.CreateUpdate(userInfo));
            userInfo.UserPsd = "pass3";
            Assert.True(service.CreateUpdate(userInfo));

            // The start loads the online user; the settings screen loads by user code.
            var current = service.QueryData(new QF_ClientLoginConfig { UserStatus = EUserStatus.OnLine }).Single();
            Assert.Equal("engineer2", current.UserCode);
            Assert.Equal("pass3", current.UserPsd);
            // The first user's row must still hold the first password after the switch.
            Assert.Equal("pass1", service.QueryData(new QF_ClientLoginConfig { UserCode = "engineer1" }).Single().UserPsd);
        }

        [Fact]
        public void CreatedWellIsLoadedByItsNewSysNoAndEdited()
        {
            // CreateWellViewModel.SaveWellName twice, then InitEditData and SaveWellName again.
            var service = new ClientWellNameService();
            // A first well exists so that loading by the returned SysNo must find the second row,
            // not just any row.
            service.Insert(new ClientWellName { AreaCode = "C4", ChineseName = "井一" });
            var sysNo = service.Insert(new ClientWellName { AreaCode = "C4", ChineseName = "井二", WellDesc = "新井" });

            var well = service.LoadDataBySysNo(sysNo);
            Assert.Equal("新井", well.WellDesc);
            // A new well starts as WaitSubmit without the test setting it.
            Assert.Equal(EAuditStatus.WaitSubmit, well.AuditStatus);
            well.ChineseName = "井二改";
            Assert.True(service.Update(well) > 0);
            Assert.Equal("井二改", service.LoadDataBySysNo(sysNo).ChineseName);
        }

        [Fact]
        public void CreatedDrillBitIsLoadedByItsNewSysNoAndEdited()
        {
            // DrillingBitViewModel.SaveData twice, then LoadData(sysNo) and SaveData again.
            AddBitSize();
            var service = new ClientFineDrillService();
            var first = NewBit("SN1");
            // A size code with no size entry of this user's still lists the bit.
            first.FineDrillSize = "S9";
            service.Insert(first);
            var sysNo = service.Insert(NewBit("SN2"));
            // Both bits are listed, including the one whose size code S9 has no size entry.
            Assert.Equal(2, service.GetUserFineDrills().Count());

            var bit = service.LoadFineDrillInfoBySysNo(sysNo);
            Assert.Equal("SN2", bit.SerialNo);
            Assert.Equal(EAuditStatus.WaitSubmit, bit.AuditStatus);
            bit.Descriptions = "磨损";
            Assert.True(service.Update(bit));
            Assert.Equal("磨损", service.LoadFineDrillInfoBySysNo(sysNo).Descriptions);
        }

        [Fact]
        public void RecordSavesTwoDetailsThenEditsOneAndDeletesOne()
        {
            // RecordInfoViewModel: LoadData(null) and SaveData.
            CenterWellNameDA.Insert(new CenterWellName { WellCode = "W1", ChineseName = "中心井", Status = EStatus.Valid, InUserCode = "engineer1" });
            var wellService = new CenterWellNameService();
            var recordService = new ClientSingleWellService();
            var detailService = new ClientSingleWellDetailService();
            var well = wellService.GetNoUserWellList("").Single();
            Assert.True(wellService.UpdateWelllatAndLng(new CenterWellName { SysNo = well.SysNo, Welllat = "45.1", Welllng = "125.2" }));
            var record = new ClientSingleWell { WellCode = "W1", StartDrillTime = DateTime.Today, DetailCount = 2 };
            Assert.True(recordService.SaveSingleWell(record));
            var details = new List<ClientSingleWellDetail> { new ClientSingleWellDetail { Run = "1", Hours = "10" }, new ClientSingleWellDetail { Run = "2", Hours = "20" } };
            // SaveSingleWell has set SysNo on the record object, which links the details to it.
            details.ForEach(d => d.SingleWellSysNo = record.SysNo);
            Assert.True(detailService.SaveUpdateDetails(details));

            // LoadData(sysNo), an edit of one run, SaveData; then a run deleted from the grid.
            record = recordService.LoadSingWellBySysNo(record.SysNo);
            // Ordered by Run, so saved[0] is run "1" and saved[1] is run "2".
            var saved = detailService.QueryData(new QF_ClientSingleWellDetail { SingleWellSysNo = record.SysNo, Status = EStatus.Valid }).OrderBy(d => d.Run).ToList();
            saved[0].Hours = "12";
            // The record is saved before its details, in the screen's order.
            Assert.True(recordService.SaveSingleWell(record));
            Assert.True(detailService.SaveUpdateDetails(saved));
            Assert.True(detailService.Delete(saved[1]));

            var left = detailService.QueryData(new QF_ClientSingleWellDetail { SingleWellSysNo = record.SysNo, Status = EStatus.Valid }).Single();
            Assert.Equal("12", left.Hours);
            Assert.Equal(EAuditStatus.WaitSubmit, left.AuditStatus);
            // The record was saved with a count of 2; deleting one detail must bring it to 1.
            Assert.Equal(1, recordService.LoadSingWellBySysNo(record.SysNo).DetailCount);
            // The coordinates set through UpdateWelllatAndLng must still be there.
            Assert.Equal("45.1", wellService.QueryData(new QF_CenterWellName()).Single().Welllat);
        }

        [Fact]
        public void DetailRowIsCheckedAgainstTheDownloadedFieldRules()
        {
            // Rules as the base-data download stores them: FieldName is the platform's databaseName.
            CenterFiledRuleDA.BatchInsert(new[]
            {
                new CenterFiledRule { FieldName = "run", Required = true, InUserCode = "engineer1" },
                new CenterFiledRule { FieldName = "code", DataLength = "5", InUserCode = "engineer1" },
                new CenterFiledRule { FieldName = "mdIn", DataType = 1, InUserCode = "engineer1" },
                new CenterFiledRule { FieldName = "bitDullI", DataLength = "1", InUserCode = "engineer1" },
            });
            var service = new CenterFiledRuleService();
            // This row must pass even though BitDullI has two characters against a length rule of
            // 1.
            var detail = new ClientSingleWellDetail { Run = "1", Code = "12345", MDIn = "1200.5", BitDullI = "NO" };
            Assert.True(service.FiledValidate(detail).IsSuccess);

            // A value of only spaces counts as missing.
            detail.Run = " ";
            AssertFails(service.FiledValidate(detail), ShowMessageKey.SingleWell_DetailFiledRequired, "run");
            detail.Run = "1";
            detail.Code = "123456";
            // The arguments are the field name, then the length as an int; ExtendMessages is
            // compared element by element, so 5 must not be a string.
            AssertFails(service.FiledValidate(detail), ShowMessageKey.SingleWell_DetailFiledLength, "code", 5);
            detail.Code = "1";
            // The letter O makes this value non-numeric.
            detail.MDIn = "12O0";
            AssertFails(service.FiledValidate(detail), ShowMessageKey.SingleWell_DetailFiledNumber, "mdIn");
        }

        [Fact]
        public void HomePageListsFiltersDeletesAndComments()
        {
            CenterWellNameDA.Insert(new CenterWellName { WellCode = "W1", ChineseName = "中心井一", Status = EStatus.Valid, InUserCode = "engineer1" });
            CenterWellNameDA.Insert(new CenterWellName { WellCode = "W2", ChineseName = "中心井二", Status = EStatus.Valid, InUserCode = "engineer1" });
            var wellService = new ClientWellNameService();
            var bitService = new ClientFineDrillService();
            var recordService = new ClientSingleWellService();
            var detailService = new ClientSingleWellDetailService();
            // A well of another user, so the list below must leave it out.
            GlobalUser.CurrentUser = new UserLoginInfo { UserCode = "engineer2" };
            wellService.Insert(new ClientWellName { ChineseName = "别人的井" });
            GlobalUser.CurrentUser = new UserLoginInfo { UserCode = "engineer1" };
            var wellNo = wellService.Insert(new ClientWellName { ChineseName = "井一" });
            AddBitSize();
            var bitNo = bitService.Insert(NewBit("SN1"));
            // r1 is a new record as RecordInfoViewModel.SaveData makes it, with no audit status.
            var r1 = new ClientSingleWell { WellCode = "W1" };
            var r2 = new ClientSingleWell { WellCode = "W2", AuditStatus = EAuditStatus.Success };
            recordService.SaveSingleWell(r1);
            recordService.SaveSingleWell(r2);
            // A detail for r1, so deleting r1 later has a detail to remove.
            detailService.SaveUpdateDetails(new[] { new ClientSingleWellDetail { SingleWellSysNo = r1.SysNo } });

            // DefaultPageViewModel.LoadData and SearchCmd.
            Assert.Equal(wellNo, wellService.GetUserWellList().Single().SysNo);
            Assert.Equal(bitNo, bitService.GetUserFineDrills().Single().SysNo);
            // Both center wells are listed.
            Assert.Equal(2, new CenterWellNameService().QueryData(new QF_CenterWellName()).Count());
            // The audit-status choice as the page turns it into the query: the default first entry lists every status.
            var statuses = EnumHelper.EnumDescToList<EAuditStatus>();
            Func<ClientDict, IEnumerable<ClientSingleWell>> search = status =>
            {
                var qF = new QF_ClientSingleWell { Status = EStatus.Valid };
                if (!string.IsNullOrEmpty(status.DictCode)) qF.AuditStatus = (EAuditStatus?)ConvertHelper.ToInt(status.DictCode);
                return recordService.QueryDataForDefaultShow(qF);
            };
            Assert.Equal(2, search(statuses[0]).Count());
            Assert.Equal(r1.SysNo, search(statuses.Single(x => x.ChineseName == "待提交")).Single().SysNo);
            Assert.Equal(r2.SysNo, search(statuses.Single(x => x.ChineseName == "审核通过")).Single().SysNo);
            Assert.Equal(r1.SysNo, recordService.QueryDataForDefaultShow(new QF_ClientSingleWell { Status = EStatus.Valid, WellCode = "W1" }).Single().SysNo);

            // BtnCommentCmd on r2.
            var row = recordService.QueryData(new QF_ClientSingleWell { PageSize = 1, SysNo = r2.SysNo }).First();
            row.Remarks = "补充说明";
            recordService.Update(row);

            // DelRowItemCmd "3", "2" and "1" (r1 with its detail).
            Assert.True(wellService.Delete(new List<int> { wellNo }));
            Assert.True(bitService.Delete(new List<int> { bitNo }));
            var rows = new List<ClientSingleWell> { r1 };
            // The details are read before the record is deleted, in the page's order.
            var r1Details = detailService.QueryData(new QF_ClientSingleWellDetail { SingleWellSysNos = rows.Select(x => x.SysNo).ToList() });
            recordService.DeleteSingleWell(rows);
            detailService.BatchDelete(r1Details);

            Assert.Empty(wellService.GetUserWellList());
            Assert.Empty(bitService.GetUserFineDrills());
            // r2, with its remark, is the only valid record left.
            Assert.Equal("补充说明", recordService.QueryDataForDefaultShow(new QF_ClientSingleWell { Status = EStatus.Valid }).Single().Remarks);
            Assert.Empty(detailService.QueryData(new QF_ClientSingleWellDetail { SingleWellSysNo = r1.SysNo, Status = EStatus.Valid }));
        }

        [Fact]
        public void ServerListIsReadAndSaved()
        {
            // The client reads BaseDirectory + "\Config\ServiceUrl.ini"; on Linux that is one file name.
            File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "\\Config\\ServiceUrl.ini", "默认=local\n\nlocal=http://127.0.0.1:8080\nremote=http://10.0.0.2\n");

            // Start and SystemSettingViewModel.LoadData.
            var config = ServiceConfigService.GetServiceConfig();
            Assert.Equal("http://127.0.0.1:8080", config.DefaultConfig.SiteUrl);
            // Neither the default line nor the blank line appears in the server names.
            Assert.Equal(new[] { "local", "remote" }, config.ServiceNameList);

            // SaveConfig with the edited lines, then SaveLoginUserInfo with another default server.
            ServiceConfigService.SaveServiceConfig("local=http://127.0.0.1:8080" + Environment.NewLine + "backup=http://10.0.0.3");
            Assert.Equal(new[] { "local", "backup" }, ServiceConfigService.GetServiceConfig().ServiceNameList);
            // This relies on the GetServiceConfig calls above having filled
            // GlobalUser.ServiceConfig.
            GlobalUser.ServiceConfig.DefaultConfig.Name = "backup";
            ServiceConfigService.SaveServiceConfig(GlobalUser.ServiceConfig);
            // Changing only the default name makes the default resolve to the backup URL.
            Assert.Equal("http://10.0.0.3", ServiceConfigService.GetServiceConfig().DefaultConfig.SiteUrl);
        }

        private static void AddBitSize()
        {
            // Size code S1 is the one NewBit uses.
            new CenterDictService().Insert(new CenterDict { DictType = ECenterDictType.BitSize, DictCode = "S1", ChineseName = "215.9", EnglishName = "8 1/2", InUserCode = "engineer1" });
        }

        private static ClientFineDrill NewBit(string serialNo)
        {
            // WellCode W1 and size S1 match the data the tests add.
            return new ClientFineDrill { WellCode = "W1", OperatorId = "O1", SerialNo = serialNo, UnitType = "HJT537", FineDrillSize = "S1", SizeType = EBitSizeType.Metric, StartDrillTime = DateTime.Today, Descriptions = "新钻头" };
        }

        private static void AssertFails(FiledValidateResp resp, string messageKey, params object[] args)
        {
            Assert.False(resp.IsSuccess);
            Assert.Equal(messageKey, resp.MessageKey);
            Assert.Equal(args, resp.ExtendMessages);
        }
    }
}
