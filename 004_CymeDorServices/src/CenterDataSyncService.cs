/*
 * Keeps a local database in step with a remote center through PlatFormService. It picks a
 * reachable server URL, pulls dictionary and user business data down, pushes wells, bits and
 * single-well records up, and pulls audit results back. Every network entry point except UserLogin
 * runs through one of three BaseRequestAction overloads. These fill GlobalUser.ServiceUrl via
 * ChcekNetwork when needed, require a logged-in user, and log in again when the token is missing
 * or past ExpireTime. Down-syncs match server lists to local rows by a key, then update, insert
 * and sometimes delete. Progress and errors go back through a DownLoadInfo callback, and
 * GlobalUser holds the state shared between calls.
 */
using CymeDor.Common;
using CymeDor.DataAccess;
using CymeDor.Entity;
using CymeDor.Entity.Model;
using CymeDor.Entity.PlatForm;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace CymeDor.Services
{
    /// <summary>
    /// 省中心与油公司数据同步服务
    /// </summary>
    public class CenterDataSyncService
    {
        /// <summary>
        /// 检测网络
        /// </summary>
        /// <param name="serviceConfig"></param>
        public void ChcekNetwork(ServiceConfig serviceConfig)
        {
            // A null config returns at once and leaves GlobalUser.ServiceUrl as it was. The
            // BaseRequestAction overloads check ServiceUrl again after calling this, so a null
            // config ends up as "no server" only if no URL was already set.
            if (serviceConfig == null)
                return;

            // Sites are probed in parallel, and each iteration writes only its own item's
            // SiteStatus. The URL choice below runs after Parallel.ForEach returns, so by then
            // every item with a URL has a fresh status.
            Parallel.ForEach<ServiceConfigItem>(serviceConfig.ServiceConfigList, item =>
            {
                // An item with a blank URL is not probed and keeps whatever SiteStatus it already
                // had. If that old status is Enable, it can still be chosen below, and its blank
                // URL would then be taken.
                if (string.IsNullOrWhiteSpace(item.SiteUrl))
                    return;

                // Only a status response with Code 0 counts as reachable. Any other code sets
                // Disable. For example, a site answering Code 1 is left out of the URL choice
                // below.
                item.SiteStatus = GetServerStatus(item.SiteUrl).Code == 0 ? ENetworkStatus.Enable : ENetworkStatus.Disable;
            });

            //改进，事先确认哪些连接上，取非异常站点的第一个连接
            if (serviceConfig.ServiceConfigList.Any(r => r.Name == serviceConfig.DefaultConfig.Name && r.SiteStatus == ENetworkStatus.Enable))
            {
                // The default entry wins when an entry with its name is Enable. Example: default
                // is "A", with A Disable and B Enable, so the else branch picks B's URL. If no
                // entry is Enable, neither branch runs and ServiceUrl keeps its previous value.
                GlobalUser.ServiceUrl = serviceConfig.ServiceConfigList.FirstOrDefault(r => r.Name == serviceConfig.DefaultConfig.Name).SiteUrl;
            }
            else if (serviceConfig.ServiceConfigList.Any(r => r.SiteStatus == ENetworkStatus.Enable))
            {
                // Fallback: the first enabled entry in list order is used.
                GlobalUser.ServiceUrl = serviceConfig.ServiceConfigList.FirstOrDefault(r => r.SiteStatus == ENetworkStatus.Enable).SiteUrl;
            }
        }

        /// <summary>
        /// Probes one URL. ChcekNetwork calls this once per configured site, and a Code of 0 in the
        /// result is read as reachable.
        /// </summary>
        public BaseResponse<object> GetServerStatus(string serviceUrl)
        {
            return PlatFormService.GetServerStatus(serviceUrl);
        }

        /// <summary>
        /// 省中心基础数据字典同步
        /// </summary>
        public void CenterBaseDataSync(Action<DownLoadInfo, DownloadFlag?> action)
        {
            // The callback overload of BaseRequestAction runs the network, login and token checks
            // first, then this body. Any exception from either is caught there and reported as an
            // Error callback, so this method reports failures rather than throwing them.
            BaseRequestAction(action, () =>
            {
                // Progress steps are sent with a null flag. Inside this body only the server
                // failure below sends DownloadFlag.Error.
                action(new DownLoadInfo() { MsgKey = ShowMessageKey.DownloadData_ConnectsServer }, null);

                //请求服务器
                var result = PlatFormService.GetCommonData(new BaseRequest<CenterDictDataSyncReq>());

                // A failed request ends the whole sync before any local table is touched, so a
                // partial server answer never half-updates the dictionaries.
                if (result.Code != EReturnCode.Success)
                {
                    // The server message goes in ExtendMessage so the message key can show it as a
                    // parameter.
                    action(new DownLoadInfo() { MsgKey = ShowMessageKey.DownloadData_ConnectsFail, ExtendMessage = new object[] { result.Msg } }, DownloadFlag.Error);
                    return;
                }

                // Sections below run in a fixed order: areas, wells, field rules with units,
                // dictionaries, then salespeople. Each section is skipped when its server list is
                // null.
                action(new DownLoadInfo() { MsgKey = ShowMessageKey.DownloadData_SyncArea }, null);

                // Body is preferred and Data is the fallback. Every response in this class is read
                // the same way.
                var serverData = result.Body ?? result.Data;

                #region 区域同步

                // Areas are only updated or inserted. A local area that the server no longer sends
                // is kept.
                if (serverData.areaList != null)
                {
                    // The Select is deferred, so each enumeration below builds fresh CenterArea
                    // objects, each stamped with the current user's code.
                    var resultList = serverData.areaList.Select(r => new CenterArea()
                    {
                        AreaCode = r.Id,
                        ChineseName = r.ChineseName,
                        EnglishName = r.EnglishName,
                        AreaLevel = r.level,
                        SimpleName = r.simpleName,
                        ParentId = r.parentId,
                        InUserCode = GlobalUser.CurrentUser.UserCode
                    });

                    // All local areas are loaded once. Matching uses nested scans on AreaCode, so
                    // the cost grows with local count times server count.
                    var currentList = CenterAreaDA.QueryData(new QF_CenterArea());

                    #region 区域同步

                    //编码相同
                    var sameWellNameItems = resultList.Where(r => currentList.Any(k => k.AreaCode == r.AreaCode));
                    //省中心最新增加的
                    var newWellNameItems = resultList.Where(r => currentList.All(k => k.AreaCode != r.AreaCode));

                    // The Where queries are deferred, so they are evaluated again by Any and again
                    // by the batch call.
                    if (sameWellNameItems != null && sameWellNameItems.Any())
                    {
                        // Example: server codes {1,2} and local codes {2,3}. Code 2 is updated by
                        // AreaCode, code 1 is inserted, and code 3 stays untouched.
                        CenterAreaDA.BatchUpdateByAreaCode(sameWellNameItems);
                    }
                    if (newWellNameItems != null && newWellNameItems.Any())
                    {
                        CenterAreaDA.BatchInsert(newWellNameItems);
                    }

                    #endregion
                }

                #endregion

                #region 井号同步

                // Wells are keyed by WellCode, which is taken from the server id. DataId gets that
                // same id.
                action(new DownLoadInfo() { MsgKey = ShowMessageKey.DownloadData_WellName }, null);

                //井号数据同步
                if (serverData.wellList != null)
                {
                    //服务器端井号
                    var centerWellList = serverData.wellList.Select(item => new CenterWellName()
                    {
                        DataId = item.id,
                        AreaCode = item.areasId,
                        WellCode = item.id,
                        ChineseName = item.chineseName,
                        EnglishName = item.englishName,
                        SimpleName = item.simpleName,
                        Welllng = item.lng,
                        Welllat = item.lat,
                        Status = EStatus.Valid,
                        InUserCode = GlobalUser.CurrentUser.UserCode,
                        InDate = DateTime.Now,
                    });

                    //本地同步数据井号
                    var currentwellList = CenterWellNameDA.QueryData(new QF_CenterWellName());

                    #region 井号同步

                    //编码相同
                    var sameWellNameItems = centerWellList.Where(r => currentwellList.Any(k => k.WellCode == r.WellCode));
                    //省中心最新增加的
                    var newWellNameItems = centerWellList.Where(r => currentwellList.All(k => k.WellCode != r.WellCode));
                    //省中心最新删除的
                    var deleteWellNameItems = currentwellList.Where(r => centerWellList.All(k => k.WellCode != r.WellCode));

                    // Wells get a three-way split. Example: server {W1,W2} and local {W2,W3}. W2
                    // is updated, W1 is inserted, and W3 is marked Deleted.
                    if (sameWellNameItems != null && sameWellNameItems.Any())
                    {
                        CenterWellNameDA.BatchUpdateByWellCode(sameWellNameItems);
                    }
                    if (newWellNameItems != null && newWellNameItems.Any())
                    {
                        CenterWellNameDA.BatchInsert(newWellNameItems);
                    }
                    // Local wells missing on the server are soft-deleted. They keep their row with
                    // Status Deleted, unlike field rules, dictionaries and salespeople below,
                    // which are removed with BatchDelete.
                    if (deleteWellNameItems != null && deleteWellNameItems.Any())
                    {
                        foreach (var item in deleteWellNameItems)
                        {
                            item.Status = EStatus.Deleted;
                        }
                        // The same batch-update-by-code call is used for the soft delete, so only
                        // the Status change sets these rows apart.
                        CenterWellNameDA.BatchUpdateByWellCode(deleteWellNameItems);
                    }

                    #endregion
                }

                #endregion

                // The field-rule section also feeds unit entries into centerDictList, which is
                // reconciled together with every other dictionary list further down.
                action(new DownLoadInfo() { MsgKey = ShowMessageKey.DownloadData_FieldList }, null);

                // Shared collector for all dictionary entries of this sync. What it holds when the
                // reconciliation runs decides which local dictionary rows survive.
                var centerDictList = new List<CenterDict>();

                #region 基础字典项同步（剔除规则、单位、其他）

                // If fieldList is null, no unit entries are collected. The dictionary
                // reconciliation later then removes every local unit entry, because none appear in
                // centerDictList.
                if (serverData.fieldList != null)
                {
                    // TableName is the same constant for each rule and RegRule is an empty string,
                    // so an update overwrites any local value of those columns.
                    var fieldList = serverData.fieldList.Select(item => new CenterFiledRule()
                    {
                        TableName = "center_filed_rule",
                        FieldName = item.databaseName,
                        Required = item.required,
                        DataLength = item.dataLength,
                        DataType = item.dataType,
                        RegRule = "",
                        InUserCode = GlobalUser.CurrentUser.UserCode
                    });

                    // Field rules are keyed by FieldName. A local rule whose name the server no
                    // longer sends is hard-deleted.
                    var currentFieldList = CenterFiledRuleDA.QueryData(new QF_CenterFiledRule());

                    #region 中心数据字段规则

                    //编码相同
                    var sameFieldItems = fieldList.Where(r => currentFieldList.Any(k => k.FieldName == r.FieldName));
                    //省中心最新增加的
                    var newFieldItems = fieldList.Where(r => currentFieldList.All(k => k.FieldName != r.FieldName));
                    //省中心最新删除的
                    var deleteFieldItems = currentFieldList.Where(r => fieldList.All(k => k.FieldName != r.FieldName));

                    if (sameFieldItems != null && sameFieldItems.Any())
                    {
                        CenterFiledRuleDA.BatchUpdateByFieldName(sameFieldItems);
                    }
                    if (newFieldItems != null && newFieldItems.Any())
                    {
                        CenterFiledRuleDA.BatchInsert(newFieldItems);
                    }
                    if (deleteFieldItems != null && deleteFieldItems.Any())
                    {
                        // Unlike the well section, missing field rules are removed rather than
                        // marked.
                        CenterFiledRuleDA.BatchDelete(deleteFieldItems);
                    }

                    // Each field's unitList becomes dictionary entries whose type comes from the
                    // field's database name. Units of fields that GetCenterUnitDictType does not
                    // know are dropped.
                    serverData.fieldList.ForEach((item) =>
                    {
                        if (item.unitList != null && item.unitList.Any())
                        {
                            centerDictList.AddRange(item.unitList.Select(r =>
                            {
                                // The type depends only on the field, so every unit of one field
                                // gets the same type. A null result makes the lambda return null,
                                // and the Where below filters it out.
                                var centerDictType = GetCenterUnitDictType(item.databaseName);

                                if (centerDictType != null)
                                {
                                    // DictValue holds the unit's _default value. Each name falls
                                    // back to Name when its language-specific value is null.
                                    // Example: ChineseName null and Name "m" gives ChineseName
                                    // "m".
                                    return new CenterDict()
                                    {
                                        DictType = centerDictType.Value,
                                        DictCode = r.Id,
                                        DictValue = r._default,
                                        ChineseName = r.ChineseName ?? r.Name,
                                        EnglishName = r.EnglishName ?? r.Name,
                                        InUserCode = GlobalUser.CurrentUser.UserCode
                                    };
                                }
                                else
                                    return null;
                            }).Where(k => k != null));
                        }
                    }
                    );

                    #endregion
                }

                #endregion

                // The dictionary lists below all go into the same collector. Each is tagged with
                // its own ECenterDictType, so one code can exist once per type.
                action(new DownLoadInfo() { MsgKey = ShowMessageKey.DownloadData_BaseDict }, null);

                #region 基础字典项同步

                #region 油公司、作业者、底层单位、班次、日钻时、钻具尺寸、量值单位、钻头厂家

                if (serverData.optionsList != null)
                {
                    // ObjectToCenterDict copies id, both names and simpleName. DictValue stays
                    // unset for these types.
                    var optionsList = serverData.optionsList.Select(item => ObjectToCenterDict(item, ECenterDictType.WellOptions));
                    centerDictList.AddRange(optionsList);
                }

                if (serverData.wellDirectionList != null)
                {
                    var wellDirectionList = serverData.wellDirectionList.Select(item => ObjectToCenterDict(item, ECenterDictType.WellDirectio));
                    centerDictList.AddRange(wellDirectionList);
                }

                if (serverData.mudCategoryList != null)
                {
                    var mudCategoryList = serverData.mudCategoryList.Select(item => ObjectToCenterDict(item, ECenterDictType.MudCategory));
                    centerDictList.AddRange(mudCategoryList);
                }

                if (serverData.contractorList != null)
                {
                    var contractorList = serverData.contractorList.Select(item => ObjectToCenterDict(item, ECenterDictType.Contractor));
                    centerDictList.AddRange(contractorList);
                }

                // Show types keep isAddSerialNo, in its text form, in DictValue. Apart from units,
                // this is the only list here that fills DictValue.
                if (serverData.showTypeList != null)
                {
                    var showTypeList = serverData.showTypeList.Select(item => new CenterDict()
                    {
                        DictType = ECenterDictType.ShowType,
                        DictCode = item.Id,
                        DictValue = item.isAddSerialNo.ToString(),
                        ChineseName = item.ChineseName,
                        EnglishName = item.EnglishName,
                        InUserCode = GlobalUser.CurrentUser.UserCode
                    });

                    centerDictList.AddRange(showTypeList);
                }

                if (serverData.mfgList != null)
                {
                    var mfgList = serverData.mfgList.Select(item => ObjectToCenterDict(item, ECenterDictType.MFG));
                    centerDictList.AddRange(mfgList);
                }

                if (serverData.excellentTypeList != null)
                {
                    var excellentTypeList = serverData.excellentTypeList.Select(item => ObjectToCenterDict(item, ECenterDictType.ExcellentType));
                    centerDictList.AddRange(excellentTypeList);
                }

                if (serverData.systemTypeList != null)
                {
                    var systemTypeList = serverData.systemTypeList.Select(item => ObjectToCenterDict(item, ECenterDictType.SystemType));
                    centerDictList.AddRange(systemTypeList);
                }

                if (serverData.contractingCategoryList != null)
                {
                    var contractingCategoryList = serverData.contractingCategoryList.Select(item => ObjectToCenterDict(item, ECenterDictType.ContractorType));
                    centerDictList.AddRange(contractingCategoryList);
                }

                if (serverData.runTypeList != null)
                {
                    var runTypeList = serverData.runTypeList.Select(item => ObjectToCenterDict(item, ECenterDictType.RunType));
                    centerDictList.AddRange(runTypeList);
                }

                if (serverData.driveTypeList != null)
                {
                    var driveTypeList = serverData.driveTypeList.Select(item => ObjectToCenterDict(item, ECenterDictType.DriveType));
                    centerDictList.AddRange(driveTypeList);
                }

                if (serverData.driveTypeCompanyList != null)
                {
                    var driveTypeCompanyList = serverData.driveTypeCompanyList.Select(item => ObjectToCenterDict(item, ECenterDictType.DriveTypeCompany));
                    centerDictList.AddRange(driveTypeCompanyList);
                }

                if (serverData.bitDull_i_List != null)
                {
                    var bitDull_i_List = serverData.bitDull_i_List.Select(item => ObjectToCenterDict(item, ECenterDictType.BitDull_I));
                    centerDictList.AddRange(bitDull_i_List);
                }

                if (serverData.bitDull_o_List != null)
                {
                    var bitDull_o_List = serverData.bitDull_o_List.Select(item => ObjectToCenterDict(item, ECenterDictType.BitDull_O));
                    centerDictList.AddRange(bitDull_o_List);
                }

                if (serverData.bitDull_d_List != null)
                {
                    var bitDull_d_List = serverData.bitDull_d_List.Select(item => ObjectToCenterDict(item, ECenterDictType.BitDull_D));
                    centerDictList.AddRange(bitDull_d_List);
                }

                if (serverData.bitDull_l_List != null)
                {
                    var bitDull_l_List = serverData.bitDull_l_List.Select(item => ObjectToCenterDict(item, ECenterDictType.BitDull_L));
                    centerDictList.AddRange(bitDull_l_List);
                }

                if (serverData.bitDull_b_List != null)
                {
                    var bitDull_b_List = serverData.bitDull_b_List.Select(item => ObjectToCenterDict(item, ECenterDictType.BitDull_B));
                    centerDictList.AddRange(bitDull_b_List);
                }

                if (serverData.bitDull_g_List != null)
                {
                    var bitDull_g_List = serverData.bitDull_g_List.Select(item => ObjectToCenterDict(item, ECenterDictType.BitDull_G));
                    centerDictList.AddRange(bitDull_g_List);
                }

                if (serverData.bitDull_oc_List != null)
                {
                    var bitDull_oc_List = serverData.bitDull_oc_List.Select(item => ObjectToCenterDict(item, ECenterDictType.BitDull_OC));
                    centerDictList.AddRange(bitDull_oc_List);
                }

                if (serverData.bitDull_rp_List != null)
                {
                    var bitDull_rp_List = serverData.bitDull_rp_List.Select(item => ObjectToCenterDict(item, ECenterDictType.BitDull_RP));
                    centerDictList.AddRange(bitDull_rp_List);
                }

                #endregion

                #region 钻头尺寸

                // Bit sizes put the metric size in ChineseName and the British size in
                // EnglishName, so which name is read decides the size system shown.
                if (serverData.sizeList != null)
                {
                    var sizeList = serverData.sizeList.Select(item => new CenterDict()
                    {
                        DictCode = item.id,
                        DictType = ECenterDictType.BitSize,
                        ChineseName = item.metricSize,
                        EnglishName = item.britishSize,
                        InUserCode = GlobalUser.CurrentUser.UserCode
                    });

                    centerDictList.AddRange(sizeList);
                }

                #endregion

                // All local dictionary rows are loaded once, across every type, so the delete set
                // below can include rows of any type.
                var currentDictList = CenterDictDA.QueryData(new QF_CenterDict());

                #region 中心数据字典项

                //编码、类型相同
                var sameDictItems = centerDictList.Where(r => currentDictList.Any(k => k.DictCode == r.DictCode && r.DictType == k.DictType));
                //省中心最新增加的
                var newDictItems = centerDictList.Where(r => !currentDictList.Any(k => k.DictCode == r.DictCode && r.DictType == k.DictType));
                //省中心最新删除的
                var deleteDictItems = currentDictList.Where(r => !centerDictList.Any(k => k.DictCode == r.DictCode && r.DictType == k.DictType));

                // The key is the pair (DictCode, DictType). Example: local has (A, MFG) and (A,
                // RunType), and the server sends only (A, MFG). Then (A, MFG) is updated and (A,
                // RunType) is deleted. A whole type is cleared when its server list was null.
                if (sameDictItems != null && sameDictItems.Any())
                {
                    // The updated rows are CenterDict objects built from server data, so every
                    // field the builders do not set goes in with its default value.
                    CenterDictDA.BatchUpdateByDictCode(sameDictItems);
                }
                if (newDictItems != null && newDictItems.Any())
                {
                    CenterDictDA.BatchInsert(newDictItems);
                }
                if (deleteDictItems != null && deleteDictItems.Any())
                {
                    CenterDictDA.BatchDelete(deleteDictItems);
                }

                #endregion

                #endregion

                #region 中心销售人员

                // Salespeople are keyed by PersonCode, which comes from the server id.
                action(new DownLoadInfo() { MsgKey = ShowMessageKey.DownloadData_SalesPerson }, null);

                if (serverData.salespersonList != null)
                {
                    // A null enable value turns into the default of its type through
                    // GetValueOrDefault.
                    var salespersonList = serverData.salespersonList.Select(item => new CenterSalesPerson()
                    {
                        PersonCode = item.id,
                        ChineseName = item.name,
                        Sex = item.sex,
                        Enable = item.enable.GetValueOrDefault(),
                        InDate = DateTime.Now,
                        InUserCode = GlobalUser.CurrentUser.UserCode
                    });

                    // Local salespeople are loaded once for matching, the same way as the other
                    // sections.
                    var currentPersonList = CenterSalesPersonDA.QueryData(new QF_CenterSalesPerson());

                    //编码相同
                    var sameItems = salespersonList.Where(r => currentPersonList.Any(k => k.PersonCode == r.PersonCode));
                    //省中心最新增加的
                    var newItems = salespersonList.Where(r => currentPersonList.All(k => k.PersonCode != r.PersonCode));
                    //省中心最新删除的
                    var deleteItems = currentPersonList.Where(r => salespersonList.All(k => k.PersonCode != r.PersonCode));

                    if (sameItems != null && sameItems.Any())
                    {
                        CenterSalesPersonDA.BatchUpdateByPersonCode(sameItems);
                    }
                    if (newItems != null && newItems.Any())
                    {
                        CenterSalesPersonDA.BatchInsert(newItems);
                    }
                    // Salespeople the server no longer sends are hard-deleted.
                    if (deleteItems != null && deleteItems.Any())
                    {
                        CenterSalesPersonDA.BatchDelete(deleteItems);
                    }
                }

                #endregion

                // The last callback carries an empty DownLoadInfo and no flag, sent after every
                // section has run.
                action(new DownLoadInfo() { }, null);
            });
        }

        /// <summary>
        /// 单位类型
        /// </summary>
        /// <param name="filedName"></param>
        /// <returns></returns>
        private ECenterDictType? GetCenterUnitDictType(string filedName)
        {
            // Matching ignores case because the name is lowercased first. Example: "FlowRateMin"
            // becomes "flowratemin" and maps to FlowRateUnit. Min fields map to the base unit
            // types, and max fields map to the separate Max types.
            switch (filedName.ToLower())
            {
                // Depth fields each have their own unit type here. On upload,
                // ConvertToCenter_SingleWell derives the out, interval and TVD units from the mdIn
                // unit.
                case "mdin":
                    return ECenterDictType.MdInUnit;

                case "mdout":
                    return ECenterDictType.MdOutUnit;

                case "rop":
                    return ECenterDictType.RopUnit;

                case "tvdin":
                    return ECenterDictType.TvdInUnit;

                case "tvdout":
                    return ECenterDictType.TvdOutUnit;

                case "interval":
                    return ECenterDictType.IntervalUnit;

                // Min fields use the plain unit type, which is the same type the single-well
                // detail stores in FlowRateUnit, SppUnit and the like.
                case "flowratemin":
                    return ECenterDictType.FlowRateUnit;

                case "sppmin":
                    return ECenterDictType.SppUnit;

                case "torquemin":
                    return ECenterDictType.TorqueUnit;

                case "wobmin":
                    return ECenterDictType.WobUnit;

                case "dhrpmmin":
                    return ECenterDictType.DhRpmUnit;

                case "surfacerpmmin":
                    return ECenterDictType.SurfaceRpmUnit;

                // Max fields get their own types. ConvertToCenter_SingleWell looks these up from
                // the matching min unit through GetRelevanceUnit.
                case "flowratemax":
                    return ECenterDictType.FlowRateMaxUnit;

                case "sppmax":
                    return ECenterDictType.SppMaxUnit;

                case "torquemax":
                    return ECenterDictType.TorqueMaxUnit;

                case "wobmax":
                    return ECenterDictType.WobMaxUnit;

                case "dhrpmmax":
                    return ECenterDictType.DhRpmMaxUnit;

                // The surface RPM max field maps to SurfaceMaxUnit, the name
                // ConvertToCenter_SingleWell also uses.
                case "surfacerpmmax":
                    return ECenterDictType.SurfaceMaxUnit;

                case "mw":
                    return ECenterDictType.MWUnit;

                // Unknown field names return null, and the caller then drops that field's units.
                default:
                    return null;
            }
        }

        #region 用户业务数据

        /// <summary>
        /// 用户业务数据同步
        /// </summary>
        public void UserDataSync(Action<DownLoadInfo, DownloadFlag?> actionFun, EUserDataSyncType userDataSyncType = EUserDataSyncType.All)
        {
            // Same wrapper as the base sync: setup failures and exceptions are reported through
            // actionFun and not thrown.
            BaseRequestAction(actionFun, () =>
            {
                //关联服务器端获取数据
                actionFun(new DownLoadInfo() { MsgKey = ShowMessageKey.UserDataSync_ConnectsServer }, null);

                //请求服务器
                var result = PlatFormService.GetUserBusinessData(new BaseRequest<UserDataSyncReq>()
                {
                    Data = new UserDataSyncReq()
                    {
                        type = ((int)userDataSyncType).ToString()
                    }
                });

                // A failed request stops before any local change, the same way as in the base
                // sync.
                if (result.Code != EReturnCode.Success)
                {
                    actionFun(new DownLoadInfo() { MsgKey = ShowMessageKey.UserDataSync_ConnectsFail, ExtendMessage = new object[] { result.Msg } }, DownloadFlag.Error);
                    return;
                }

                var serverData = result.Body ?? result.Data;

                #region 井号数据

                actionFun(new DownLoadInfo() { MsgKey = ShowMessageKey.UserDataSync_WellList }, null);

                // Client wells are matched by DataId, which comes from the server's applyId. Wells
                // are only updated or inserted, never removed.
                if (serverData.wellList != null)
                {
                    //服务器井号
                    var userWells = serverData.wellList.Select(r => new ClientWellName()
                    {
                        DataId = r.applyId,
                        WellCode = r.id,
                        AreaCode = r.operationAreaId,
                        ChineseName = r.name,
                        WellDesc = r.descriptions,
                        Welllat = r.lat,
                        Welllng = r.lng,
                        InputDate = ConvertHelper.StringToTime(r.inputDate),
                        SubmitDate = ConvertHelper.StringToTime(r.submitDate),
                        AuditStatus = r.status,
                        Status = 1,
                        InUserCode = GlobalUser.CurrentUser.UserCode
                    });

                    //本地井号
                    var currentList = ClientWellNameDA.QueryData(new QF_ClientWellName());

                    //编码相同
                    var sameClientWellNameItems = userWells.Where(r => currentList.Any(k => k.DataId == r.DataId));
                    //省中心最新增加的
                    var newClientWellNameItems = userWells.Where(r => currentList.All(k => k.DataId != r.DataId));

                    // Example: server applyIds {a,b} and local {b,c}. b is updated, a is inserted,
                    // and c stays as it is.
                    if (sameClientWellNameItems != null && sameClientWellNameItems.Any())
                    {
                        //更新井号
                        ClientWellNameDA.BatchUpdateByDataId(sameClientWellNameItems);
                    }
                    if (newClientWellNameItems != null && newClientWellNameItems.Any())
                    {
                        //插入井号
                        ClientWellNameDA.BatchInsert(newClientWellNameItems);
                    }

                    #region 更新井号同步表(省中心和油公司的井号同步，防止提交的井号因为网络关系没有提交，但是记录下来了，这里需要添加上去)

                    // Both tables are read again after the writes above, so client wells inserted
                    // a moment ago count too.
                    var tmpCurrentList = ClientWellNameDA.QueryData(new QF_ClientWellName());//本地井号
                    var tmpCurrentCenterList = CenterWellNameDA.QueryData(new QF_CenterWellName());//省中心井号
                    //省中心最新没有的：需要添加上去的
                    var needInsertCenterWellNameItems = tmpCurrentList.Where(r => tmpCurrentCenterList.All(k => k.WellCode != r.WellCode));
                    if (needInsertCenterWellNameItems != null && needInsertCenterWellNameItems.Any())
                    {
                        // Each added center row gets a new GUID as DataId, because the client
                        // row's DataId is its apply id and not a center id.
                        CenterWellNameDA.BatchInsert(needInsertCenterWellNameItems.ToList().Select(r => new CenterWellName
                        {
                            DataId = Utility.GenerateGuid(),
                            WellCode = r.WellCode,
                            AreaCode = r.AreaCode,
                            ChineseName = r.ChineseName,
                            EnglishName = r.EnglishName,
                            ShowName = r.ShowName,
                            Welllat = r.Welllat,
                            Welllng = r.Welllng,
                            InUserCode = GlobalUser.CurrentUser.UserCode,
                            Status = EStatus.Valid,
                            InDate = DateTime.Now
                        }).ToList());
                    }

                    #endregion
                }

                #endregion 井号数据

                #region 钻头数据

                // Bits follow the well pattern: match on DataId from applyId, update or insert, no
                // deletes.
                actionFun(new DownLoadInfo() { MsgKey = ShowMessageKey.UserDataSync_BitList }, null);

                if (serverData.bitList != null)
                {
                    // The server id goes into FineDrillId, and the bit is tied to its well and
                    // area by WellCode and AreaCode.
                    var userDrills = serverData.bitList.Select(r => new ClientFineDrill()
                    {
                        DataId = r.applyId,
                        FineDrillId = r.id,

                        WellCode = r.wellId,
                        AreaCode = r.operationAreaId,

                        OperatorId = r.operatorId,
                        FIneDrillType = r.excellentTypeId,
                        SerialNo = r.serialNo,
                        InventoryCode = r.inventoryCode,
                        FineDrillSize = r.size,
                        SizeType = r.sizeType,
                        UnitType = r.specification,
                        StartDrillTime = ConvertHelper.StringToTime(r.spudDate),
                        Descriptions = r.descriptions,

                        InputDate = ConvertHelper.StringToTime(r.inputDate),
                        SubmitDate = ConvertHelper.StringToTime(r.submitDate),
                        AuditStatus = r.status,
                        ShowType = r.showTypeId,

                        Status = 1,
                        InUserCode = GlobalUser.CurrentUser.UserCode
                    });

                    // Local bits are loaded once. The split below compares DataId only.
                    var currentList = ClientFineDrillDA.QueryData(new QF_ClientFineDrill());

                    //省中心和用户提交钻头信息匹配

                    //编码相同
                    var sameClientFineDrillItems = userDrills.Where(r => currentList.Any(k => k.DataId == r.DataId));
                    //省中心最新增加的
                    var newClientFineDrillItems = userDrills.Where(r => currentList.All(k => k.DataId != r.DataId));

                    if (sameClientFineDrillItems != null && sameClientFineDrillItems.Any())
                    {
                        ClientFineDrillDA.BatchUpdateByDataId(sameClientFineDrillItems);
                    }
                    if (newClientFineDrillItems != null && newClientFineDrillItems.Any())
                    {
                        ClientFineDrillDA.BatchInsert(newClientFineDrillItems);
                    }
                }

                #endregion

                #region 单井记录

                // Single-well records carry details. Parent and detail rows are written
                // separately, and detail rows are linked to the parent's SysNo.
                actionFun(new DownLoadInfo() { MsgKey = ShowMessageKey.UserDataSync_SingleWellList }, null);

                // A record whose recordList is null gets a null Detail, and the update and insert
                // paths below then leave its details alone.
                if (serverData.singleWellList != null)
                {
                    // The Select is deferred. ToList calls below materialize it, so the objects
                    // changed inside each ForEach are the ones that get saved.
                    var singleWellList = serverData.singleWellList.Select(r => new ClientSingleWell()
                    {
                        DataId = r.applyId,
                        SingleWellId = r.id,

                        WellCode = r.wellId,
                        AreaCode = r.operationAreaId,

                        StartDrillTime = ConvertHelper.StringToTime(r.spudDate),
                        FinishTime = ConvertHelper.StringToTime(r.tdDate),
                        SingleWellNo = r.drillNumber,

                        WellCategoryId = r.wellCategoryId,
                        WellDirectionId = r.wellDirectionId,
                        MubCategoryId = r.mubCategoryId,
                        ContractorType = r.contratingCategoryId,
                        SingleWellCompany = r.directionalWellCompany,
                        OperatorId = r.operatorId,
                        ContractorId = r.contractorId,
                        SalesPersonId = r.sellerId,

                        InputDate = ConvertHelper.StringToTime(r.inputDate),
                        SubmitDate = ConvertHelper.StringToTime(r.submitDate),
                        AuditStatus = r.status,

                        Status = 1,
                        InUserCode = GlobalUser.CurrentUser.UserCode,

                        Detail = r.recordList?.Select(ConvertToClient_SingleWellDetail).ToList()
                    });

                    // All local single-well records are loaded once for the DataId split.
                    var currentList = ClientSingleWellDA.QueryData(new QF_ClientSingleWell());

                    //编码相同
                    var sameSingleWellItems = singleWellList.Where(r => currentList.Any(k => k.DataId == r.DataId));
                    //省中心最新增加的
                    var newSingleWellItems = singleWellList.Where(r => currentList.All(k => k.DataId != r.DataId));

                    if (sameSingleWellItems != null && sameSingleWellItems.Any())
                    {
                        //批量更新
                        sameSingleWellItems.ToList().ForEach(updateItem =>
                        {
                            // The local row is looked up by SingleWellId, not by the DataId used
                            // for the split. A record whose SingleWellId matches no local row is
                            // skipped entirely.
                            var localCurrentItem = currentList.FirstOrDefault(k => k.SingleWellId == updateItem.SingleWellId);

                            if (localCurrentItem == null) return;

                            //更新主表
                            var singleWellSysNo = localCurrentItem.SysNo;
                            // Copying the local SysNo makes Update write to the existing row, and
                            // that SysNo becomes the details' parent key.
                            updateItem.SysNo = singleWellSysNo;

                            //更新子表信息
                            var currentSingleWellDetailList = ClientSingleWellDetailDA.QueryData(new QF_ClientSingleWellDetail()
                            {
                                SingleWellSysNo = singleWellSysNo
                            });

                            //子表：服务器带明细时同步，本地还没有明细的也插入服务器的明细
                            if (updateItem.Detail != null)
                            {
                                //采用省中心审核状态
                                var sameSingleWellDetailItems = updateItem.Detail.Where(r => currentSingleWellDetailList.Any(k => k.DataId == r.DataId));
                                // Details are split by DataId within this parent only. Local
                                // details the server no longer sends are neither deleted nor
                                // counted.
                                var newSingleWellDetailItems = updateItem.Detail.Where(r => currentSingleWellDetailList.All(k => k.DataId != r.DataId));

                                if (sameSingleWellDetailItems != null && sameSingleWellDetailItems.Any())
                                {
                                    // The parent key is set on each detail before saving, because
                                    // the converted server details do not carry it.
                                    sameSingleWellDetailItems.ToList().ForEach(item => item.SingleWellSysNo = singleWellSysNo);
                                    ClientSingleWellDetailDA.BatchUpdateByDataId(sameSingleWellDetailItems);
                                }
                                if (newSingleWellDetailItems != null && newSingleWellDetailItems.Any())
                                {
                                    newSingleWellDetailItems.ToList().ForEach(item => item.SingleWellSysNo = singleWellSysNo);
                                    ClientSingleWellDetailDA.BatchInsert(newSingleWellDetailItems);
                                }

                                // Only server details are counted. Example: the server sends 3
                                // details, 2 known locally and 1 new, so DetailCount is 3 whatever
                                // other local details exist.
                                updateItem.DetailCount = sameSingleWellDetailItems.Count() + newSingleWellDetailItems.Count();
                            }

                            // The local UploadStatus is kept, so a down-sync does not reset a
                            // record still waiting to upload.
                            updateItem.UploadStatus = localCurrentItem.UploadStatus;

                            // The parent is saved after its details, and it holds the DetailCount
                            // worked out above.
                            ClientSingleWellDA.Update(updateItem);
                        });
                    }
                    // New records are inserted one by one, because each insert returns the SysNo
                    // its details need.
                    if (newSingleWellItems != null && newSingleWellItems.Any())
                    {
                        //批量插入
                        newSingleWellItems.ToList().ForEach(insertItem =>
                        {
                            //更新主表
                            insertItem.DetailCount = insertItem.Detail == null ? 0 : insertItem.Detail.Count();
                            // A record that came from the server counts as already uploaded.
                            insertItem.UploadStatus = EUploadStatus.UploadSuccess;//更新主表
                            // Insert returns the new SysNo. It must run before the detail insert
                            // so the details can point at their parent.
                            var signleWellSysNo = ClientSingleWellDA.Insert(insertItem);

                            //更新子表信息（服务器没有带明细时只插入主表）
                            if (insertItem.Detail == null) return;
                            // Every detail gets the fresh parent key, then all are inserted in one
                            // batch.
                            insertItem.Detail.ForEach(detailItem => detailItem.SingleWellSysNo = signleWellSysNo);

                            //批量插入
                            ClientSingleWellDetailDA.BatchInsert(insertItem.Detail);
                        });
                    }
                }

                #endregion

                // An empty DownLoadInfo with a null flag is the final callback.
                actionFun(new DownLoadInfo(), null);
            });
        }

        #endregion 用户业务数据的同步

        #region 井号上传

        /// <summary>
        /// Sends the given client wells in one upload request, then writes the server's per-item
        /// result back to those same objects and to the database.
        /// </summary>
        public void UploadWellNameData(List<ClientWellName> userWellList, Action<DownLoadInfo, DownloadFlag?> action)
        {
            BaseRequestAction(action, () =>
            {
                // This inner catch handles any failure while sending or while saving results, and
                // reports Upload_DataCenterFail. The wrapper's own catch then only sees failures
                // of the network, login and token checks.
                try
                {
                    // applyId carries DataId, and the response is matched back on it. Dates are
                    // sent as text through ConvertHelper.DateTimeToStr.
                    var result = PlatFormService.UploadUserData(new BaseRequest<UploadUserDataReq>()
                    {
                        Data = new UploadUserDataReq()
                        {
                            wellApplyList = userWellList.Select(item => new UploadWellNameItem()
                            {
                                applyId = item.DataId,
                                id = item.WellCode,
                                operationAreaId = item.AreaCode,
                                name = item.ChineseName,
                                descriptions = item.WellDesc,
                                lng = item.Welllng,
                                lat = item.Welllat,
                                inputDate = ConvertHelper.DateTimeToStr(item.InputDate),
                                submitDate = ConvertHelper.DateTimeToStr(item.SubmitDate)
                            }).ToList()
                        }
                    });

                    // A failed request returns before any local change and reports the server
                    // message.
                    if (result.Code != EReturnCode.Success)
                    {
                        action(new DownLoadInfo() { MsgKey = ShowMessageKey.Upload_DataFail, ExtendMessage = new object[] { result.Msg } }, DownloadFlag.Error);
                        return;
                    }

                    var resultData = result.Body ?? result.Data;

                    #region 上传成功

                    // Success entries are matched to the input list by applyId. Entries whose
                    // applyId is not in the list are ignored.
                    if (resultData.successResponseVos != null && resultData.successResponseVos.Any())
                    {
                        var successList = new List<ClientWellName>();
                        resultData.successResponseVos.ForEach(successItem =>
                        {
                            var updateItem = userWellList.FirstOrDefault(k => k.DataId == successItem.applyId);
                            if (updateItem == null) return;
                            // An accepted well moves to WaitAudit, takes the server's id as
                            // WellCode, and gets the local time as SubmitDate.
                            updateItem.AuditStatus = EAuditStatus.WaitAudit;
                            updateItem.WellCode = successItem.id;
                            updateItem.SubmitDate = DateTime.Now;
                            successList.Add(updateItem);
                        });

                        // Rows are saved before any success message goes out, so each Complate
                        // callback refers to a stored change.
                        ClientWellNameDA.BatchUpdate(successList);

                        successList.ForEach(item =>
                        {
                            action(new DownLoadInfo(ShowMessageKey.Upload_WellResultSuccess, item.ShowName), DownloadFlag.Complate);
                        });
                    }

                    #endregion

                    #region 上传失败

                    // A rejected well keeps its AuditStatus and only stores the server's message
                    // in CenterBackMsg. Wells in neither response list stay unchanged and get no
                    // message.
                    if (resultData.failResponseVos != null && resultData.failResponseVos.Any())
                    {
                        var failList = new List<ClientWellName>();
                        resultData.failResponseVos.ForEach(failItem =>
                        {
                            var updateItem = userWellList.FirstOrDefault(k => k.DataId == failItem.applyId);
                            if (updateItem == null) return;
                            updateItem.CenterBackMsg = failItem.msg;
                            failList.Add(updateItem);
                        });

                        ClientWellNameDA.BatchUpdate(failList);

                        failList.ForEach(item =>
                        {
                            // The failure message shows the well's ShowName and the stored server
                            // reason.
                            action(new DownLoadInfo(ShowMessageKey.Upload_WellResultFail, item.ShowName, item.CenterBackMsg), DownloadFlag.Error);
                        });
                    }

                    #endregion
                }
                catch
                {
                    action(new DownLoadInfo(ShowMessageKey.Upload_DataCenterFail), DownloadFlag.Error);
                }
            });
        }

        #endregion

        #region 钻头上传

        /// <summary>
        /// Bit upload, following the same request, match and save pattern as the well upload.
        /// </summary>
        public void UploadFineDrillData(List<ClientFineDrill> userDrillList
            , Action<DownLoadInfo, DownloadFlag?> action)
        {
            BaseRequestAction(action, () =>
            {
                try
                {
                    // SizeType must hold a value, because it is unwrapped with .Value for the
                    // request. A null one throws, and the inner catch then reports failure for the
                    // whole batch.
                    var result = PlatFormService.UploadUserData(new BaseRequest<UploadUserDataReq>()
                    {
                        Data = new UploadUserDataReq()
                        {
                            bitApplyList = userDrillList.Select(r => new UploadDrillItem()
                            {
                                applyId = r.DataId,
                                id = r.FineDrillId,
                                wellId = r.WellCode,
                                operationAreaId = r.AreaCode,

                                operatorId = r.OperatorId,
                                serialNo = r.SerialNo,
                                inventoryCode = r.InventoryCode,
                                specification = r.UnitType,
                                sizeType = (int)r.SizeType.Value,
                                size = r.FineDrillSize,
                                spudDate = ConvertHelper.DateTimeToStr(r.StartDrillTime),
                                descriptions = r.Descriptions,
                                inputDate = ConvertHelper.DateTimeToStr(r.InputDate),
                                excellentTypeId = r.FIneDrillType,

                                showTypeId = r.ShowType
                            }).ToList()
                        }
                    });

                    if (result.Code != EReturnCode.Success)
                    {
                        action(new DownLoadInfo() { MsgKey = ShowMessageKey.Upload_DataFail, ExtendMessage = new object[] { result.Msg } }, DownloadFlag.Error);
                        return;
                    }

                    var resultData = result.Body ?? result.Data;

                    #region 上传成功

                    // Accepted bits move to WaitAudit and take the server's id as FineDrillId.
                    if (resultData.successResponseVos != null && resultData.successResponseVos.Any())
                    {
                        var successList = new List<ClientFineDrill>();
                        resultData.successResponseVos.ForEach(successItem =>
                        {
                            var updateItem = userDrillList.FirstOrDefault(k => k.DataId == successItem.applyId);

                            if (updateItem == null) return;
                            updateItem.AuditStatus = EAuditStatus.WaitAudit;
                            updateItem.FineDrillId = successItem.id;
                            updateItem.SubmitDate = DateTime.Now;
                            successList.Add(updateItem);
                        });

                        ClientFineDrillDA.BatchUpdate(successList);

                        successList.ForEach(item =>
                        {
                            // Bit messages show SerialNo instead of a well name.
                            action(new DownLoadInfo(ShowMessageKey.Upload_DrillResultSuccess, item.SerialNo), DownloadFlag.Complate);
                        });
                    }

                    #endregion

                    #region 上传失败

                    // Rejected bits keep their status and store the server's message.
                    if (resultData.failResponseVos != null && resultData.failResponseVos.Any())
                    {
                        var failList = new List<ClientFineDrill>();
                        resultData.failResponseVos.ForEach(failItem =>
                        {
                            var updateItem = userDrillList.FirstOrDefault(k => k.DataId == failItem.applyId);

                            if (updateItem == null) return;
                            updateItem.CenterBackMsg = failItem.msg;
                            failList.Add(updateItem);
                        });

                        ClientFineDrillDA.BatchUpdate(failList);

                        failList.ForEach(item =>
                        {
                            action(new DownLoadInfo(ShowMessageKey.Upload_DrillResultFail, item.SerialNo, item.CenterBackMsg), DownloadFlag.Error);
                        });
                    }

                    #endregion
                }
                catch
                {
                    action(new DownLoadInfo(ShowMessageKey.Upload_DataCenterFail), DownloadFlag.Error);
                }
            });
        }

        #endregion

        #region 单井记录数据提交

        /// <summary>
        /// Uploads single-well records with their details in one request, applies the per-item
        /// answers, then sorts each record by its resulting statuses to decide which messages to
        /// send and what to save.
        /// </summary>
        public void UploadSingleWellData(List<ClientSingleWell> singelWellList
            , Action<DownLoadInfo, DownloadFlag?> action)
        {
            BaseRequestAction(action, () =>
             {
                 try
                 {
                     // isUpdate is true when the record is still WaitSubmit. Each detail is
                     // converted by ConvertToCenter_SingleWell, which also looks up related units,
                     // so Detail must be non-null for every record.
                     var result = PlatFormService.UploadUserData(new BaseRequest<UploadUserDataReq>()
                     {
                         Data = new UploadUserDataReq()
                         {
                             singleWellApplyList = singelWellList.Select(r => new UploadSingleWellItem()
                             {
                                 applyId = r.DataId,
                                 id = r.SingleWellId,
                                 spudDate = ConvertHelper.DateTimeToStr(r.StartDrillTime),
                                 tdDate = ConvertHelper.DateTimeToStr(r.FinishTime),
                                 drillNumber = r.SingleWellNo,
                                 operationAreaId = r.AreaCode,
                                 wellCategoryId = r.WellCategoryId,
                                 wellDirectionId = r.WellDirectionId,
                                 mubCategoryId = r.MubCategoryId,
                                 contratingCategoryId = r.ContractorType,
                                 directionalWellCompany = r.SingleWellCompany,
                                 operatorId = r.OperatorId,
                                 contractorId = r.ContractorId,
                                 sellerId = r.SalesPersonId,

                                 wellId = r.WellCode,
                                 lng = r.Welllng,
                                 lat = r.Welllat,

                                 inputDate = ConvertHelper.DateTimeToStr(r.InputDate),

                                 isUpdate = r.AuditStatus == EAuditStatus.WaitSubmit,

                                 recordList = r.Detail.Select(ConvertToCenter_SingleWell).ToList()
                             }).ToList()
                         }
                     });

                     // A failed request returns before any local change.
                     if (result.Code != EReturnCode.Success)
                     {
                         action(new DownLoadInfo() { MsgKey = ShowMessageKey.Upload_DataFail, ExtendMessage = new object[] { result.Msg } }, DownloadFlag.Error);
                         return;
                     }

                     var resultData = result.Body ?? result.Data;

                     #region 上传成功

                     if (resultData.successResponseVos != null && resultData.successResponseVos.Any())
                     {
                         // Response entries carry a type that tells a parent record from a detail.
                         // Entries of other types are skipped.
                         resultData.successResponseVos.ForEach(successItem =>
                         {
                             if (successItem.type == ECenterDataSyncType.SingleWell)
                             {
                                 // An accepted parent moves to WaitAudit and takes the server id
                                 // as SingleWellId. Its CenterBackMsg is set too, to the success
                                 // entry's message.
                                 var updateItem = singelWellList.FirstOrDefault(k => k.DataId == successItem.applyId);
                                 if (updateItem == null) return;
                                 updateItem.AuditStatus = EAuditStatus.WaitAudit;
                                 updateItem.SingleWellId = successItem.id;
                                 updateItem.SubmitDate = DateTime.Now;
                                 updateItem.CenterBackMsg = successItem.msg;
                             }
                             else if (successItem.type == ECenterDataSyncType.SingleWellDetail)
                             {
                                 // A detail answer is matched against the details of every record
                                 // in the batch, not only one parent. Example: applyId "d7"
                                 // updates whichever detail has DataId "d7".
                                 singelWellList.ForEach(userSingelWell =>
                                 {
                                     userSingelWell.Detail.ForEach(detailItem =>
                                     {
                                         if (successItem.applyId != detailItem.DataId) return;
                                         // Only this step moves a detail out of WaitSubmit. The
                                         // per-record checks below rely on that.
                                         detailItem.AuditStatus = EAuditStatus.WaitAudit;
                                         detailItem.SingleWellDetailId = successItem.id;
                                         detailItem.SubmitDate = DateTime.Now;
                                     });
                                 });
                             }
                         });
                     }

                     #endregion

                     #region 上传失败

                     if (resultData.failResponseVos != null && resultData.failResponseVos.Any())
                     {
                         resultData.failResponseVos.ForEach(failItem =>
                         {
                             // A rejected parent keeps its AuditStatus and stores only the reason.
                             if (failItem.type == ECenterDataSyncType.SingleWell)
                             {
                                 var updateItem = singelWellList.FirstOrDefault(k => k.DataId == failItem.applyId);
                                 if (updateItem == null) return;
                                 updateItem.CenterBackMsg = failItem.msg;
                             }
                             else if (failItem.type == ECenterDataSyncType.SingleWellDetail)
                             {
                                 // A rejected detail also keeps its status, so it stays WaitSubmit
                                 // if it was, and is then listed as not uploaded below.
                                 singelWellList.ForEach(userSingelWell =>
                                 {
                                     userSingelWell.Detail.ForEach(detailItem =>
                                     {
                                         if (failItem.applyId != detailItem.DataId) return;
                                         detailItem.CenterBackMsg = failItem.msg;
                                     });
                                 });
                             }
                         });
                     }

                     #endregion

                     // By now every response has been applied. Each record is judged by its own
                     // AuditStatus and by whether any detail is still WaitSubmit.
                     singelWellList.ForEach(userSingelWell =>
                     {
                         #region 已审核通过的单井记录，条目全部上传成功，重新进入待审核

                         // These four blocks run in sequence on the same record. The first block
                         // can change AuditStatus from Success to WaitAudit, which means the "WaitAudit, all
                         // details uploaded" block below also matches and reports success a second
                         // time. Any reordering changes which messages the user sees.
                         if (userSingelWell.AuditStatus == EAuditStatus.Success)
                         {
                             // A detail still at WaitSubmit means the server did not accept it.
                             // Only a success response moves a detail to WaitAudit.
                             if (!userSingelWell.Detail.Any(k => k.AuditStatus == EAuditStatus.WaitSubmit))
                             {
                                 userSingelWell.UploadStatus = EUploadStatus.UploadSuccess;
                                 userSingelWell.AuditStatus = EAuditStatus.WaitAudit;
                                 action(new DownLoadInfo(ShowMessageKey.Upload_SingleWellResultSuccess,
                                     userSingelWell.WellShowName), DownloadFlag.Complate);
                             }
                         }

                         #endregion

                         #region 已审核通过的单井记录，存在上传失败的条目

                         // This block and the one above split Success records by whether a detail
                         // is still pending. A record moved to WaitAudit above no longer matches
                         // here.
                         if (userSingelWell.AuditStatus == EAuditStatus.Success)
                         {
                             if (userSingelWell.Detail.Any(k => k.AuditStatus == EAuditStatus.WaitSubmit))
                             {
                                 // The parent message uses CenterBackMsg, which may be empty when
                                 // the server sent no reason for this record.
                                 action(new DownLoadInfo(ShowMessageKey.Upload_SingleWellResultFail,
                                     userSingelWell.WellShowName, userSingelWell.CenterBackMsg), DownloadFlag.Error);

                                 // Details that are still at WaitSubmit but have no CenterBackMsg
                                 // got no reply from the server. They are not reported
                                 // individually.
                                 var notUploadDetailItems = userSingelWell.Detail.Where(r => r.AuditStatus == EAuditStatus.WaitSubmit && !string.IsNullOrWhiteSpace(r.CenterBackMsg)).ToList();
                                 notUploadDetailItems.ForEach(itemDetail =>
                                 {
                                     action(new DownLoadInfo(ShowMessageKey.Upload_SingleWellDetailtFail,
                                         itemDetail.Code, itemDetail.CenterBackMsg), DownloadFlag.Error);
                                 });
                             }
                         }

                         #endregion

                         #region 待审核的单井记录，条目全部上传成功

                         // A WaitAudit record with no pending detail is marked uploaded.
                         if (userSingelWell.AuditStatus == EAuditStatus.WaitAudit)
                         {
                             //细节相同，变为上传成功状态
                             if (!userSingelWell.Detail.Any(k => k.AuditStatus == EAuditStatus.WaitSubmit))
                             {
                                 userSingelWell.UploadStatus = EUploadStatus.UploadSuccess;
                                 action(new DownLoadInfo(ShowMessageKey.Upload_SingleWellResultSuccess,
                                     userSingelWell.WellShowName), DownloadFlag.Complate);
                             }
                         }

                         #endregion

                         #region 待审核的单井记录，存在上传失败的条目

                         if (userSingelWell.AuditStatus == EAuditStatus.WaitAudit)
                         {
                             // Example: a parent accepted in this batch with one detail rejected.
                             // Its SingleWellId now equals the success entry's id, so the success
                             // message below is sent, followed by the detail's error.
                             if (userSingelWell.Detail.Any(k => k.AuditStatus == EAuditStatus.WaitSubmit))
                             {
                                 // A record still awaiting review but with at least one detail
                                 // left at WaitSubmit goes back to WaitUpload, so it will be picked
                                 // up and uploaded again. Its audit status stays WaitAudit.
                                 userSingelWell.UploadStatus = EUploadStatus.WaitUpload;

                                 //主表上传成功
                                 if (resultData.successResponseVos != null && resultData.successResponseVos.Any(r => r.id == userSingelWell.SingleWellId && r.type == ECenterDataSyncType.SingleWell))
                                     action(new DownLoadInfo(ShowMessageKey.Upload_SingleWellResultSuccess,
                                         userSingelWell.WellShowName), DownloadFlag.Complate);

                                 var notUploadDetailItems = userSingelWell.Detail.Where(r => r.AuditStatus == EAuditStatus.WaitSubmit && !string.IsNullOrWhiteSpace(r.CenterBackMsg)).ToList();
                                 //上传中心提示错误
                                 notUploadDetailItems.ForEach(itemDetail =>
                                 {
                                     action(new DownLoadInfo(ShowMessageKey.Upload_SingleWellDetailtFail,
                                         itemDetail.Code, itemDetail.CenterBackMsg), DownloadFlag.Error);
                                 });
                             }
                         }

                         #endregion

                         #region 单井记录上传失败

                         // A record still WaitSubmit got no success answer for its parent, so it
                         // is reported as failed with whatever reason was stored.
                         if (userSingelWell.AuditStatus == EAuditStatus.WaitSubmit)
                         {
                             //上传中心没有通过
                             action(new DownLoadInfo(ShowMessageKey.Upload_SingleWellResultFail,
                                 userSingelWell.WellShowName, userSingelWell.CenterBackMsg), DownloadFlag.Error);

                             var notUploadDetailItems = userSingelWell.Detail.Where(r => r.AuditStatus == EAuditStatus.WaitSubmit && !string.IsNullOrWhiteSpace(r.CenterBackMsg)).ToList();
                             notUploadDetailItems.ForEach(itemDetail =>
                             {
                                 action(new DownLoadInfo(ShowMessageKey.Upload_SingleWellDetailtFail,
                                     itemDetail.Code, itemDetail.CenterBackMsg), DownloadFlag.Error);
                             });
                         }

                         #endregion

                         // Each record and all its details are saved whichever block matched,
                         // including records with other statuses such as Fail.
                         ClientSingleWellDA.Update(userSingelWell);
                         ClientSingleWellDetailDA.BatchUpdate(userSingelWell.Detail);
                     });
                 }
                 catch
                 {
                     action(new DownLoadInfo(ShowMessageKey.Upload_DataCenterFail), DownloadFlag.Error);
                 }
             });
        }

        #endregion 单井记录提交

        #region 状态同步

        /// <summary>
        /// Pulls audit results for local items under review and applies them. It uses the
        /// Action-only overload, so a missing server means a silent return, and other errors reach
        /// the caller.
        /// </summary>
        public void CenterAuditResultSync(Action actionWell = null
            , Action actionFineDrill = null
            , Action actionSingleWell = null)
        {
            BaseRequestAction(() =>
            {
                //井号审核与维护的数据(审核状态时）
                var wellReq = new QF_ClientWellName() { AuditStatusList = new List<int>() { (int)EAuditStatus.WaitSubmit, (int)EAuditStatus.WaitAudit, (int)EAuditStatus.Fail } };
                wellReq.Status = EStatus.Valid;
                var currentWellNameList = ClientWellNameDA.QueryData(wellReq);
                var wellCodeList = currentWellNameList.Select(r => r.DataId);

                //钻头审核与维护的数据(审核状态时）
                var drillReq = new QF_ClientFineDrill() { AuditStatusList = new List<int>() { (int)EAuditStatus.WaitSubmit, (int)EAuditStatus.WaitAudit, (int)EAuditStatus.Fail } };
                drillReq.Status = EStatus.Valid;
                var currentFineDrillList = ClientFineDrillDA.QueryData(drillReq);
                var fineDrillNameCodeList = currentFineDrillList.Select(r => r.DataId);

                //单井记录审核与维护的数据(审核状态时）
                var singleWellReq = new QF_ClientSingleWell() { AuditStatusList = new List<int>() { (int)EAuditStatus.WaitSubmit, (int)EAuditStatus.WaitAudit, (int)EAuditStatus.Fail } };
                singleWellReq.Status = EStatus.Valid;
                var currentSingleWellList = ClientSingleWellDA.QueryData(singleWellReq);
                var singleWellCodeList = currentSingleWellList.Select(r => r.DataId);

                var singleWellDetailReq = new QF_ClientSingleWellDetail() { AuditStatusList = new List<int>() { (int)EAuditStatus.WaitSubmit, (int)EAuditStatus.WaitAudit, (int)EAuditStatus.Fail } };
                singleWellDetailReq.Status = EStatus.Valid;
                var currentSingleWellDetailList = ClientSingleWellDetailDA.QueryData(singleWellDetailReq);
                var singleWellDetailCodeList = currentSingleWellDetailList.Select(r => r.DataId);

                //提交审核的主键串
                var centerApplyList = string.Join(",", wellCodeList.Concat(fineDrillNameCodeList).Concat(singleWellCodeList).Concat(singleWellDetailCodeList));

                // Example: well ids ["a","b"], none for bits, ["c"] for single wells, none for
                // details, gives "a,b,c". With no ids at all, no request is made.
                if (string.IsNullOrWhiteSpace(centerApplyList))
                    return;

                //请求服务器
                var result = PlatFormService.GetCenterAuditResult(new BaseRequest<CenterAuditStatuSyncReq>()
                {
                    Data = new CenterAuditStatuSyncReq()
                    {
                        applyIds = centerApplyList
                    }
                });

                if (result.Code != EReturnCode.Success)
                {
                    // A server failure is thrown as BusinessException to the caller of this
                    // method. Nothing local has changed yet.
                    throw new BusinessException(result.Msg);
                }

                //反馈的数据为空的时候
                var resultDatas = result.Body ?? result.Data;

                // An empty result list ends the sync without touching anything.
                if (!resultDatas.Any()) return;

                //井号状态同步
                var wellResult = resultDatas.Where(r => r.type == ECenterDataSyncType.Well).ToList();
                if (wellResult.Any())
                {
                    var wellIds = wellCodeList ?? new List<string>();

                    // Wells are reloaded by their DataIds so the update works on fresh rows.
                    var wellNameReq = new QF_ClientWellName() { DataIdList = wellIds.ToList() };
                    wellNameReq.Status = EStatus.Valid;
                    var currentWellList = ClientWellNameDA.QueryData(wellNameReq);
                    var updateList = new List<ClientWellName>();

                    var centerWells = new List<CenterWellName>();

                    //审核人
                    var updateClientWellNameAuditor = new List<ClientWellName>();

                    wellResult.ForEach(r =>
                    {
                        // Results are matched to local wells by applyId. Results for unknown ids
                        // are ignored.
                        var currentItem = currentWellList.FirstOrDefault(k => k.DataId == r.applyId);

                        if (currentItem == null)
                            return;

                        //审核中的更新审核人
                        if (r.status == EAuditStatus.WaitAudit && currentItem.Auditor != r.auditor)
                        {
                            // Auditor-only changes use small objects that carry just SysNo and
                            // Auditor, and these are saved through BatchUpdateAuditor.
                            var currentUserItem = new ClientWellName()
                            {
                                SysNo = currentItem.SysNo,
                                Auditor = r.auditor
                            };
                            updateClientWellNameAuditor.Add(currentUserItem);
                        }

                        // The auditor is updated before this check on purpose. A record that has
                        // gone back to WaitSubmit locally still gets its reviewer name, but its
                        // status is not overwritten by the server's.
                        if (currentItem.AuditStatus == EAuditStatus.WaitSubmit)
                            return;

                        // Only a real status change copies the server id into WellCode, along with
                        // the new status and auditor.
                        if (currentItem.AuditStatus != r.status)
                        {
                            currentItem.WellCode = r.id;
                            currentItem.AuditStatus = r.status;
                            currentItem.Auditor = r.auditor;

                            //审核通过的时候，我们也需要更新本地告诉省中心的井
                            if (currentItem.AuditStatus == EAuditStatus.Success)
                            {
                                // A well that has just become Success is queued for the center
                                // well table with a new GUID, the same way as the user data sync.
                                centerWells.Add(new CenterWellName()
                                {
                                    DataId = Utility.GenerateGuid(),
                                    WellCode = currentItem.WellCode,
                                    AreaCode = currentItem.AreaCode,
                                    ChineseName = currentItem.ChineseName,
                                    EnglishName = currentItem.EnglishName,
                                    ShowName = currentItem.ShowName,
                                    Welllat = currentItem.Welllat,
                                    Welllng = currentItem.Welllng,
                                    Status = EStatus.Valid,
                                    InUserCode = GlobalUser.CurrentUser.UserCode,
                                    InDate = DateTime.Now,
                                    Auditor = r.auditor
                                });
                            }

                            updateList.Add(currentItem);
                        }
                    });

                    if (updateClientWellNameAuditor.Any())
                    {
                        ClientWellNameDA.BatchUpdateAuditor(updateClientWellNameAuditor);
                    }

                    if (updateList.Any())
                    {
                        ClientWellNameDA.BatchUpdate(updateList);
                    }

                    // actionWell runs only when some well row changed, either its auditor or its
                    // status.
                    if (updateClientWellNameAuditor.Any() || updateList.Any())
                    {
                        //执行通知
                        actionWell?.Invoke();
                    }

                    //用于中心数据字典上传使用（完成中心数据的下载API使用）
                    if (centerWells.Any())
                    {
                        //省中心井号
                        var currentCenterWellList = CenterWellNameDA.QueryData(new QF_CenterWellName());

                        //省中心井号同步表是否存在（我们需要首先判断省中心的井表是否存在）
                        var centerWellNameList = centerWells.Where(r => currentCenterWellList.All(k => k.WellCode != r.WellCode));

                        // Queued wells are inserted only if their WellCode is not already in the
                        // center table.
                        if (centerWellNameList != null && centerWellNameList.Any())
                        {
                            CenterWellNameDA.BatchInsert(centerWellNameList);
                        }
                    }
                }

                //钻头状态同步
                var fineDrillResult = resultDatas.Where(r => r.type == ECenterDataSyncType.Drill).ToList();
                if (fineDrillResult.Any())
                {
                    // Bits follow the well steps: reload, update the auditor while under review,
                    // skip local WaitSubmit, then copy the status on change.
                    var drillIds = fineDrillNameCodeList ?? new List<string>();

                    var drillNameReq = new QF_ClientFineDrill() { DataIdList = drillIds.ToList() };
                    drillNameReq.Status = EStatus.Valid;
                    var currentFindDrill = ClientFineDrillDA.QueryData(drillNameReq);
                    var updateList = new List<ClientFineDrill>();

                    //审核人
                    var updateClientFineDrillAuditor = new List<ClientFineDrill>();

                    fineDrillResult.ForEach(r =>
                    {
                        var currentItem = currentFindDrill.FirstOrDefault(k => k.DataId == r.applyId);
                        if (currentItem == null)
                            return;

                        //审核中的更新审核人
                        if (r.status == EAuditStatus.WaitAudit && currentItem.Auditor != r.auditor)
                        {
                            var currentUserItem = new ClientFineDrill()
                            {
                                SysNo = currentItem.SysNo,
                                Auditor = r.auditor
                            };
                            updateClientFineDrillAuditor.Add(currentUserItem);
                        }

                        if (currentItem.AuditStatus == EAuditStatus.WaitSubmit)
                            return;

                        if (currentItem.AuditStatus != r.status)
                        {
                            // FineDrillId takes the server id whenever the status changes.
                            currentItem.FineDrillId = r.id;
                            currentItem.AuditStatus = r.status;
                            currentItem.Auditor = r.auditor;
                            updateList.Add(currentItem);
                        }
                    });

                    if (updateClientFineDrillAuditor.Any())
                    {
                        ClientFineDrillDA.BatchUpdateAuditor(updateClientFineDrillAuditor);
                    }

                    if (updateList.Any())
                    {
                        ClientFineDrillDA.BatchUpdate(updateList);
                    }

                    // actionFineDrill runs only when some bit row changed.
                    if (updateClientFineDrillAuditor.Any() || updateList.Any())
                    {
                        //执行通知
                        actionFineDrill?.Invoke();
                    }
                }

                // This flag collects changes from both the parent and the detail sections, so
                // actionSingleWell runs at most once.
                var isNoticeSingleWell = false;

                //单井记录状态同步
                var singleWellResult = resultDatas.Where(r => r.type == ECenterDataSyncType.SingleWell).ToList();
                if (singleWellResult.Any())
                {
                    var updateCenterClientSingleWellAuditors = new List<ClientSingleWell>();

                    var singleWellIds = singleWellCodeList ?? new List<string>();

                    var singleWellNameReq = new QF_ClientSingleWell() { DataIdList = singleWellIds.ToList() };
                    singleWellNameReq.Status = EStatus.Valid;
                    var currentSingleWellList2 = ClientSingleWellDA.QueryData(singleWellNameReq);

                    singleWellResult.ForEach(r =>
                    {
                        // Parents are matched by applyId in the reloaded list.
                        var currentItem = currentSingleWellList2.FirstOrDefault(k => k.DataId == r.applyId);

                        if (currentItem == null)
                            return;

                        //当前用户创建的所有待审核的全部更新审核人
                        if (r.status == EAuditStatus.WaitAudit && currentItem.Auditor != r.auditor)
                        {
                            var currentUserItem = new ClientSingleWell()
                            {
                                SysNo = currentItem.SysNo,
                                Auditor = r.auditor
                            };
                            updateCenterClientSingleWellAuditors.Add(currentUserItem);
                        }

                        if (currentItem.AuditStatus == EAuditStatus.WaitSubmit)
                            return;

                        if (currentItem.AuditStatus != r.status)
                        {
                            currentItem.SingleWellId = r.id;
                            currentItem.AuditStatus = r.status;
                            currentItem.Auditor = r.auditor;
                            // Changed parents are saved one by one, not in a batch.
                            ClientSingleWellDA.Update(currentItem);
                            isNoticeSingleWell = true;
                        }
                    });

                    //批量更新审核人
                    if (updateCenterClientSingleWellAuditors.Any())
                    {
                        // Auditor updates also set the flag for the notice.
                        isNoticeSingleWell = true;
                        ClientSingleWellDA.BatchUpdateAuditors(updateCenterClientSingleWellAuditors);
                    }
                }

                //单井记录条目状态同步
                var singleWellDetailResult = resultDatas.Where(r => r.type == ECenterDataSyncType.SingleWellDetail).ToList();
                if (singleWellDetailResult.Any())
                {
                    var singleWellDetailIds = singleWellDetailCodeList ?? new List<string>();

                    var singleWellDetailIdReq = new QF_ClientSingleWellDetail() { DataIdList = singleWellDetailIds.ToList() };
                    singleWellDetailIdReq.Status = EStatus.Valid;
                    var currentDetailList = ClientSingleWellDetailDA.QueryData(singleWellDetailIdReq);

                    // Only the first WaitAudit detail result that names an auditor is used. Its
                    // parent gets that auditor through UpdateAuditors.
                    var waitAuditItem = singleWellDetailResult.FirstOrDefault(x => x.status == EAuditStatus.WaitAudit && !string.IsNullOrEmpty(x.auditor));
                    if (waitAuditItem != null)
                    {
                        var singleWellDetailItem = currentDetailList?.FirstOrDefault(x => x.DataId == waitAuditItem.applyId);
                        if (singleWellDetailItem != null)
                        {
                            int iCount = ClientSingleWellDA.UpdateAuditors(singleWellDetailItem.SingleWellSysNo, waitAuditItem.auditor);
                            // The flag stays true once set. Otherwise it becomes true only if
                            // UpdateAuditors changed rows. Example: flag false and iCount 0 keeps
                            // it false; iCount 1 sets it true.
                            isNoticeSingleWell = isNoticeSingleWell ? isNoticeSingleWell : iCount > 0;
                        }
                    }

                    singleWellDetailResult.ForEach(item =>
                    {
                        var updateItem = currentDetailList.FirstOrDefault(k => k.DataId == item.applyId);

                        if (updateItem == null)
                            return;

                        //取消审核时有可能发生，这里暂不做同步处理
                        if (updateItem.AuditStatus == EAuditStatus.WaitSubmit && item.status == EAuditStatus.Fail)
                            return;

                        // Apart from the skipped WaitSubmit-to-Fail case, any difference is
                        // copied. A local WaitSubmit detail that the server reports as Success is
                        // updated.
                        if (updateItem.AuditStatus != item.status)
                        {
                            updateItem.SingleWellDetailId = item.id;
                            updateItem.AuditStatus = item.status;

                            ClientSingleWellDetailDA.Update(updateItem);
                        }
                    });
                    // Parent records are re-evaluated from the database after the detail updates
                    // above. A parent becomes Success only when every one of its details is
                    // Success. It becomes Fail if any detail is Fail. A parent with a mix of
                    // WaitAudit and Success keeps its current status.
                    var singleWellSysNos = currentDetailList.GroupBy(x => x.SingleWellSysNo).Select(x => x.Key);
                    // The parents of every reloaded detail are re-checked, not just those whose
                    // details changed. Their detail statuses are read back from the database.
                    var auditInfos = ClientSingleWellDetailDA.GetDetailAuditStatus(singleWellSysNos.ToList());
                    var groupsAuditInfo = auditInfos.GroupBy(x => x.SingleWellSysNo);
                    var sysNosSuccess = new List<int>();
                    var sysNosReject = new List<int>();
                    // Each group is one parent's set of detail statuses. Example: {Success, Fail}
                    // goes to the reject list, and {Success, Success} goes to the success list.
                    foreach (var group in groupsAuditInfo)
                    {
                        var itemAudit = group.ToList();
                        if (itemAudit.All(x => x.AuditStatus == EAuditStatus.Success))
                        {
                            sysNosSuccess.Add(group.Key);
                        }
                        // This check is independent of the one above. Every Success group has no
                        // Fail detail, so no parent can land in both lists.
                        if (itemAudit.Any(x => x.AuditStatus == EAuditStatus.Fail))
                        {
                            sysNosReject.Add(group.Key);
                        }
                    }
                    if (sysNosSuccess.Any())
                    {
                        ClientSingleWellDA.BatchUpdateAuditStatus(sysNosSuccess, EAuditStatus.Success);
                    }
                    if (sysNosReject.Any())
                    {
                        ClientSingleWellDA.BatchUpdateAuditStatus(sysNosReject, EAuditStatus.Fail);
                    }
                    // The detail section sets the notice flag whenever it runs, even if no row
                    // changed.
                    isNoticeSingleWell = true;
                }

                if (isNoticeSingleWell)
                {
                    //执行通知
                    actionSingleWell?.Invoke();
                }
            });
        }

        #endregion 状态同步

        #region 获取省中心版本信息

        /// <summary>
        /// 获取省中心版本信息
        /// </summary>
        /// <returns></returns>
        public ClientVersion GetCenterVersion()
        {
            // The generic overload does not run ChcekNetwork. A blank ServiceUrl throws, and every
            // exception reaches the caller.
            return BaseRequestAction(() =>
            {
                //请求服务器
                var result = PlatFormService.GetCenterVersion(new BaseRequest<CenterVersionSyncReq>());
                if (result.Code != EReturnCode.Success)
                {
                    // A failed version request throws BusinessKeyException with the
                    // version-failure key.
                    throw new BusinessKeyException(ShowMessageKey.SysUpdate_VersionFail);
                }

                var serverData = result.Body ?? result.Data;

                //获得服务器端数据
                return new ClientVersion() { Version = serverData.version, UpdateUrl = serverData.url };
            });
        }

        #endregion 获取省中心版本信息

        #region 用户登录

        /// <summary>
        /// Logs in directly, without any wrapper. The BaseRequestAction overloads also call it to
        /// refresh an expired or missing token, using the stored code and password.
        /// </summary>
        public void UserLogin(ClientLoginConfig loginConfig)
        {
            //请求服务器
            var result = PlatFormService.UserLogin(new BaseRequest<UserLoginReq>()
            {
                Data = new UserLoginReq() { username = loginConfig.UserCode, password = loginConfig.UserPsd }
            });

            // A rejected login throws BusinessException with the server's message. An empty body
            // is reported as a network failure.
            if (result.Code != EReturnCode.Success)
                throw new BusinessException(result.Msg);

            var serverData = result.Body ?? result.Data;

            if (serverData == null)
                throw new BusinessKeyException(ShowMessageKey.DownloadData_NetworkFail);

            // The old CurrentUser is read here to carry over language and bit size type, so it
            // must already be set. The whole object is replaced.
            GlobalUser.CurrentUser = new UserLoginInfo()
            {
                UserCode = loginConfig.UserCode,
                UserPsd = loginConfig.UserPsd,
                UserName = loginConfig.UserName,
                access_token = serverData.access_token,
                expire = serverData.expire,
                ExpireTime = DateTime.Now.AddSeconds(serverData.expire - 10),
                CurrentLanguage = GlobalUser.CurrentUser.CurrentLanguage,
                BitSizeType = GlobalUser.CurrentUser.BitSizeType
            };
        }

        public void UserLoginOut()
        {
            // Logout uses the Action-only overload, so it returns silently when no server URL can
            // be found.
            BaseRequestAction(() =>
            {
                var result = PlatFormService.UserLoginOut(new BaseRequest<UserLoginOutReq>());
                // CurrentUser is cleared only when the server confirms the logout. On failure the
                // session stays as it was.
                if (result.Code == EReturnCode.Success)
                {
                    //Token失效
                    GlobalUser.CurrentUser = null;
                }
            });
        }

        #endregion 用户登录

        #region 私有方法

        /// <summary>
        /// 省中心字典转化为本地字典
        /// </summary>
        /// <param name="centerDictItem"></param>
        /// <param name="dictType"></param>
        /// <returns></returns>
        private CenterDict ObjectToCenterDict(CenterDictItem centerDictItem, ECenterDictType dictType)
        {
            // Shared mapper for plain dictionary lists. DictValue is left unset.
            return new CenterDict()
            {
                DictType = dictType,
                DictCode = centerDictItem.Id,
                ChineseName = centerDictItem.ChineseName,
                EnglishName = centerDictItem.EnglishName,
                InUserCode = GlobalUser.CurrentUser.UserCode,
                SimpleName = centerDictItem.simpleName
            };
        }

        /// <summary>
        /// Used by the audit sync and logout. With no URL even after ChcekNetwork it returns
        /// without running requestFun, and other exceptions propagate.
        /// </summary>
        private void BaseRequestAction(Action requestFun)
        {
            //网络检测
            if (string.IsNullOrWhiteSpace(GlobalUser.ServiceUrl))
            {
                ChcekNetwork(GlobalUser.ServiceConfig);
            }

            if (string.IsNullOrWhiteSpace(GlobalUser.ServiceUrl))
            {
                return;
            }

            //检测用户是否登录
            if (string.IsNullOrWhiteSpace(GlobalUser.CurrentUser.UserCode))
            {
                throw new BusinessKeyException(ShowMessageKey.Message_NoLogin);
            }

            //检测token
            if (string.IsNullOrWhiteSpace(GlobalUser.CurrentUser.access_token)
                || (GlobalUser.CurrentUser.ExpireTime != null && GlobalUser.CurrentUser.ExpireTime <= DateTime.Now))
            {
                UserLogin(new ClientLoginConfig()
                {
                    UserCode = GlobalUser.CurrentUser.UserCode,
                    UserPsd = GlobalUser.CurrentUser.UserPsd
                });
            }

            requestFun();
        }

        /// <summary>
        /// Used by all callback-driven syncs and uploads. Unlike the Action-only overload, a
        /// missing URL is reported as an error callback rather than ignored.
        /// </summary>
        private void BaseRequestAction(Action<DownLoadInfo, DownloadFlag?> action, Action requestFun)
        {
            try
            {
                //网络检测
                if (string.IsNullOrWhiteSpace(GlobalUser.ServiceUrl))
                {
                    ChcekNetwork(GlobalUser.ServiceConfig);
                }

                if (string.IsNullOrWhiteSpace(GlobalUser.ServiceUrl))
                {
                    throw new BusinessKeyException(ShowMessageKey.DownloadData_NetworkFail);
                }

                //检测用户是否登录
                if (string.IsNullOrWhiteSpace(GlobalUser.CurrentUser.UserCode))
                {
                    throw new BusinessKeyException(ShowMessageKey.Message_NoLogin);
                }

                //检测token
                if (string.IsNullOrWhiteSpace(GlobalUser.CurrentUser.access_token)
                    || (GlobalUser.CurrentUser.ExpireTime != null && GlobalUser.CurrentUser.ExpireTime <= DateTime.Now))
                {
                    UserLogin(new ClientLoginConfig()
                    {
                        UserCode = GlobalUser.CurrentUser.UserCode,
                        UserPsd = GlobalUser.CurrentUser.UserPsd
                    });
                }

                // requestFun runs inside the same try, so its exceptions are reported here too,
                // unless it catches them itself as the upload methods do.
                requestFun();
            }
            catch (Exception exp)
            {
                // BusinessKeyException and BusinessException both report their Message. Any other
                // exception becomes the generic DownloadData_Error key. A BusinessException with a
                // null action falls to that last branch.
                if (exp is BusinessKeyException)
                {
                    action(new DownLoadInfo(exp.Message), DownloadFlag.Error);
                }
                else if (exp is BusinessException && action != null)
                {
                    action(new DownLoadInfo(exp.Message), DownloadFlag.Error);
                }
                else
                {
                    action(new DownLoadInfo(ShowMessageKey.DownloadData_Error), DownloadFlag.Error);
                }
            }
        }

        /// <summary>
        /// Used by GetCenterVersion. It runs no network probe, throws when ServiceUrl is blank, and
        /// returns requestFun's result.
        /// </summary>
        private T BaseRequestAction<T>(Func<T> requestFun)
        {
            //网络检测
            if (string.IsNullOrWhiteSpace(GlobalUser.ServiceUrl))
            {
                throw new BusinessException(ShowMessageKey.DownloadData_NetworkFail);
            }

            //检测用户是否登录
            if (string.IsNullOrWhiteSpace(GlobalUser.CurrentUser.UserCode))
            {
                throw new BusinessKeyException(ShowMessageKey.Message_NoLogin);
            }

            //检测token
            if (string.IsNullOrWhiteSpace(GlobalUser.CurrentUser.access_token)
                || (GlobalUser.CurrentUser.ExpireTime != null && GlobalUser.CurrentUser.ExpireTime <= DateTime.Now))
            {
                // Token refresh works as in the other overloads: UserLogin replaces CurrentUser
                // before the request.
                UserLogin(new ClientLoginConfig()
                {
                    UserCode = GlobalUser.CurrentUser.UserCode,
                    UserPsd = GlobalUser.CurrentUser.UserPsd
                });
            }

            return requestFun();
        }

        /// <summary>
        /// 单井记录转化为单条数据
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        private ClientSingleWellDetail ConvertToClient_SingleWellDetail(CenterSingleWellItem item)
        {
            // SubmitDate unwraps with .Value, so a submitDate that ObjectToTime cannot turn into a
            // time throws and ends the user data sync. Flags are true only for the text "1". Only
            // min units, the mdIn unit, ROP and MW units are stored locally.
            return new ClientSingleWellDetail()
            {
                SingleWellDetailId = item.id,
                DataId = item.applyId,
                AuditStatus = item.status,
                InputDate = ConvertHelper.ObjectToTime(item.inputDate),
                SubmitDate = ConvertHelper.ObjectToTime(item.submitDate).Value,

                RunDate = ConvertHelper.ObjectToTime(item.runDate),
                Code = item.code,

                Run = item.run,
                RunType = item.runType,
                BitCondition = item.bitCondition,
                BitSize = item.size,
                BitSizeType = (EBitSizeType)item.sizeType,
                MFG = item.mfg,
                BitType = item.type,
                IADCCode = item.iadcCode,
                Sn = item.sn,
                Nozzles = item.nozzles,
                Tfa = item.tfa,
                MDIn = item.mdIn,
                MDOut = item.mdOut,
                Interval = item.interval,
                TVDIn = item.tvdIn,
                TVDOut = item.tvdOut,
                Hours = item.hours,
                Rop = item.rop,
                Mw = item.mw,
                MudType = item.mudType,
                Fm = item.fm,
                BitDullI = item.bitDull_i,
                BitDullO = item.bitDull_o,
                BitDullD = item.bitDull_d,
                BitDullL = item.bitDull_l,
                BitDullB = item.bitDull_b,
                BitDullG = item.bitDull_g,
                BitDullOC = item.bitDull_oc,
                BitDullRP = item.bitDull_rp,
                BitDullPercent = item.bitDull_percent,
                FlowRateMin = item.flowRateMin,
                FlowRateMax = item.flowRateMax,
                SPPMin = item.sppMin,
                SPPMax = item.sppMax,
                TorqueMin = item.torqueMin,
                TorqueMax = item.torqueMax,
                WOBMin = item.wobMin,
                WOBMax = item.wobMax,
                DHRPMMin = item.dhRpmMin,
                DHRPMMax = item.dhRpmMax,
                SurfaceRPMMin = item.surfaceRpmMin,
                SurfaceRPMMax = item.surfaceRpmMax,
                IncIn = item.incIn,
                IncOut = item.incOut,
                AzmIn = item.azmIn,
                AzmOut = item.azmOut,
                DriveType = item.driveType,
                DriveMFG = item.driveMfg,
                DrilledShoe = item.drilledShoe == "1",
                TightHole = item.tightHole == "1",
                TrialTest = item.trialTest == "1",
                Comments = item.comments,

                Status = 1,
                InUserCode = GlobalUser.CurrentUser.UserCode,

                FlowRateUnit = item.flowRateMinUnit,
                SppUnit = item.sppMinUnit,
                TorqueUnit = item.torqueMinUnit,
                WobUnit = item.wobMinUnit,
                DhRpmUnit = item.dhRpmMinUnit,
                SurfaceRpmUnit = item.surfaceMinUnit,
                MDUnit = item.mdInUnit,
                RopUnit = item.ropUnit,
                MWUnit = item.mwUnit,

                DirectionalCompany = item.directionalCompany
            };
        }

        /// <summary>
        /// 单井记录转化为单条记录
        /// </summary>
        /// <param name="detail"></param>
        /// <returns></returns>
        private CenterSingleWellItem ConvertToCenter_SingleWell(ClientSingleWellDetail detail)
        {
            // Reverse of ConvertToClient_SingleWellDetail. Booleans become "1" or "0", and only
            // the stored min units and the mdIn unit are copied directly.
            var item = new CenterSingleWellItem()
            {
                applyId = detail.DataId,
                id = detail.SingleWellDetailId,
                inputDate = ConvertHelper.DateTimeToStr(detail.InputDate),

                runDate = ConvertHelper.DateTimeToStr(detail.RunDate),
                code = detail.Code,

                run = detail.Run,
                runType = detail.RunType,
                bitCondition = detail.BitCondition,
                size = detail.BitSize,
                sizeType = (int)detail.BitSizeType,
                mfg = detail.MFG,
                type = detail.BitType,
                iadcCode = detail.IADCCode,
                sn = detail.Sn,
                nozzles = detail.Nozzles,
                tfa = detail.Tfa,
                mdIn = detail.MDIn,
                mdOut = detail.MDOut,
                interval = detail.Interval,
                tvdIn = detail.TVDIn,
                tvdOut = detail.TVDOut,
                hours = detail.Hours,
                rop = detail.Rop,
                mw = detail.Mw,
                mudType = detail.MudType,
                fm = detail.Fm,
                bitDull_i = detail.BitDullI,
                bitDull_o = detail.BitDullO,
                bitDull_d = detail.BitDullD,
                bitDull_l = detail.BitDullL,
                bitDull_b = detail.BitDullB,
                bitDull_g = detail.BitDullG,
                bitDull_oc = detail.BitDullOC,
                bitDull_rp = detail.BitDullRP,
                bitDull_percent = detail.BitDullPercent,
                flowRateMin = detail.FlowRateMin,
                flowRateMax = detail.FlowRateMax,
                sppMin = detail.SPPMin,
                sppMax = detail.SPPMax,
                torqueMin = detail.TorqueMin,
                torqueMax = detail.TorqueMax,
                wobMin = detail.WOBMin,
                wobMax = detail.WOBMax,
                dhRpmMin = detail.DHRPMMin,
                dhRpmMax = detail.DHRPMMax,
                surfaceRpmMin = detail.SurfaceRPMMin,
                surfaceRpmMax = detail.SurfaceRPMMax,
                incIn = detail.IncIn,
                incOut = detail.IncOut,
                azmIn = detail.AzmIn,
                azmOut = detail.AzmOut,
                driveType = detail.DriveType,
                driveMfg = detail.DriveMFG,
                drilledShoe = detail.DrilledShoe ? "1" : "0",
                trialTest = detail.TrialTest ? "1" : "0",
                tightHole = detail.TightHole ? "1" : "0",
                comments = detail.Comments,

                flowRateMinUnit = detail.FlowRateUnit,
                sppMinUnit = detail.SppUnit,
                torqueMinUnit = detail.TorqueUnit,
                wobMinUnit = detail.WobUnit,
                dhRpmMinUnit = detail.DhRpmUnit,
                surfaceMinUnit = detail.SurfaceRpmUnit,
                mdInUnit = detail.MDUnit,
                ropUnit = detail.RopUnit,
                mwUnit = detail.MWUnit,

                directionalCompany = detail.DirectionalCompany,
            };

            // A new CommonDataService is made for each converted detail, so an upload of many
            // details makes one per detail.
            var commonDataService = new CommonDataService();

            // Related units are filled by GetRelevanceUnit from the target type, the source type
            // and the stored unit. Out, interval and TVD units come from the mdIn unit, and each
            // max unit comes from its min unit.
            item.mdOutUnit = commonDataService.GetRelevanceUnit(ECenterDictType.MdOutUnit, ECenterDictType.MdInUnit, item.mdInUnit);
            item.intervalUnit = commonDataService.GetRelevanceUnit(ECenterDictType.IntervalUnit, ECenterDictType.MdInUnit, item.mdInUnit);
            item.tvdInUnit = commonDataService.GetRelevanceUnit(ECenterDictType.TvdInUnit, ECenterDictType.MdInUnit, item.mdInUnit);
            item.tvdOutUnit = commonDataService.GetRelevanceUnit(ECenterDictType.TvdOutUnit, ECenterDictType.MdInUnit, item.mdInUnit);
            item.flowRateMaxUnit = commonDataService.GetRelevanceUnit(ECenterDictType.FlowRateMaxUnit, ECenterDictType.FlowRateUnit, item.flowRateMinUnit);
            item.sppMaxUnit = commonDataService.GetRelevanceUnit(ECenterDictType.SppMaxUnit, ECenterDictType.SppUnit, item.sppMinUnit);
            item.torqueMaxUnit = commonDataService.GetRelevanceUnit(ECenterDictType.TorqueMaxUnit, ECenterDictType.TorqueUnit, item.torqueMinUnit);
            item.wobMaxUnit = commonDataService.GetRelevanceUnit(ECenterDictType.WobMaxUnit, ECenterDictType.WobUnit, item.wobMinUnit);
            item.dhRpmMaxUnit = commonDataService.GetRelevanceUnit(ECenterDictType.DhRpmMaxUnit, ECenterDictType.DhRpmUnit, item.dhRpmMinUnit);
            item.surfaceMaxUnit = commonDataService.GetRelevanceUnit(ECenterDictType.SurfaceMaxUnit, ECenterDictType.SurfaceRpmUnit, item.surfaceMinUnit);
            return item;
        }

        #endregion
    }
}
