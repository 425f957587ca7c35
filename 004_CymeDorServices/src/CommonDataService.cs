/*
 * Serves lookup lists for the UI from two tables, dictionaries and areas, reading through
 * CacheHelper. Each cached getter builds a key from ConstField.centerDictKey plus an enum name or
 * a serialized filter. It returns the cached list when that list is present and non-empty;
 * otherwise it queries the data access class, sorts by OrderByValue and stores the sorted list.
 * Most public dictionary getters are one-line wrappers over GetCenterDictCache with a different
 * ECenterDictType. Area lookups either return a whole cached level (GetAreaList) or walk up the
 * parent chain with uncached queries (GetParentAreaList), which GetParentAreaShow turns into
 * display names.
 */
using CymeDor.Common;
using CymeDor.DataAccess;
using CymeDor.Entity;
using CymeDor.Entity.Model;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;

namespace CymeDor.Services
{
    /// <summary>
    /// 公用静态数据服务
    /// </summary>
    public class CommonDataService
    {
        /// <summary>
        /// 获取井选项
        /// </summary>
        /// <returns></returns>
        public List<CenterDict> GetWellOptionsDict()
        {
          return GetCenterDictCache(ECenterDictType.WellOptions);
        }

        /// <summary>
        /// 获取完井类型
        /// </summary>
        /// <returns></returns>
        public List<CenterDict> GetWellDirectioDict()
        {
            return GetCenterDictCache(ECenterDictType.WellDirectio);
        }

        /// <summary>
        /// 承包商类型
        /// </summary>
        /// <returns></returns>
        public List<CenterDict> GetContractorDict()
        {
            return GetCenterDictCache(ECenterDictType.Contractor);
        }

        /// <summary>
        /// Returns the ContractorType dictionary, a separate cache entry from the Contractor list
        /// that GetContractorDict and GetOperatorList return.
        /// </summary>
        public List<CenterDict> GetContractorType()
        {
            return GetCenterDictCache(ECenterDictType.ContractorType);
        }

        /// <summary>
        /// 显示类型
        /// </summary>
        /// <returns></returns>
        public List<CenterDict> GetDrillShowType()
        {
            return GetCenterDictCache(ECenterDictType.ShowType);
        }

        /// <summary>
        /// 优正仿真类型
        /// </summary>
        /// <returns></returns>
        public List<CenterDict> GetDrillExcellentType()
        {
            return GetCenterDictCache(ECenterDictType.ExcellentType);
        }

        /// <summary>
        /// 钻井液类型
        /// </summary>
        /// <returns></returns>
        public List<CenterDict> GetMudCategoryDict()
        {
            return GetCenterDictCache(ECenterDictType.MudCategory);
        }

        /// <summary>
        /// 获取区域
        /// </summary>
        /// <returns></returns>
        public List<CenterArea> GetAreaList(EAreaLevel areaLevel,string parentId="")
        {
            // Areas share the dictionary key prefix and the level's enum name completes the key,
            // so each level is cached once, with no parent filter applied.
            var key = ConstField.centerDictKey + areaLevel.ToString();
            var list = (List<CenterArea>)CacheHelper.GetValue(key);
            // A missing list and an empty list both trigger a reload, so a level with no rows is
            // queried again on every call.
            if (list == null|| !list.Any())
            {
                QF_CenterArea qF_CenterArea = new QF_CenterArea
                {
                    AreaLevel = areaLevel
                };

                // Only AreaLevel is set on the filter, so the query fetches every area of that
                // level; the parent filter is applied afterwards in memory.
                var models = CenterAreaDA.QueryData(qF_CenterArea);
                list = models.OrderBy(r=>r.OrderByValue).ToList();
                CacheHelper.AddValue(key, list);
            }

            // Filtering runs after caching and builds a new list, so the cached entry keeps the
            // whole level; a blank or whitespace parentId returns the full level. Example:
            // parentId "A1" keeps only areas whose ParentId equals "A1" exactly.
            if(list != null && !string.IsNullOrWhiteSpace(parentId))
            {
                list = list.Where(r => r.ParentId == parentId).ToList();
            }
            return list;
        }

        /// <summary>
        /// 获取当前区域的父区域  (默认到市级)
        /// areaLevel:ALL:获取当前区域的所有父区域
        /// </summary>
        /// <returns></returns>
        public CenterParentArea GetParentAreaList(string areaCode, EAreaLevel areaLevel = EAreaLevel.BigArea)
        {
            // The current area is read straight from the database by code and level; with the
            // default level, only a code at BigArea level is found.
            var currentArea = CenterAreaDA.QueryData(new QF_CenterArea
            {
                AreaCode = areaCode,
                AreaLevel = areaLevel
            }).FirstOrDefault();

            if(currentArea == null)
            {
                return null;
            }

           // The level is held as an int so it can be compared with the Key of each EAreaLevel
           // entry.
           int currentLevel = (int)currentArea.AreaLevel;
            List<CenterArea> result = new List<CenterArea>();
            // Levels are visited from the highest key down, and only those below the current level
            // do any work, so parents are found nearest first. Example: for an area at level 3,
            // level 2 is looked up by currentArea.ParentId, then level 1 by the ParentId of the
            // level-2 result.
            EnumHelper.EnumToList<EAreaLevel>().OrderByDescending(r=>r.Key).ToList().ForEach(item =>
            {
                if (item.Key < currentLevel)
                {
                    var currenParentAreaCode = currentArea.ParentId;
                    // After the first parent is found, the next code is the ParentId of the result
                    // one level above this one, which depends on the enum keys being consecutive.
                    if (result.Any())
                    {
                        EAreaLevel nextLevel = (EAreaLevel)item.Key + 1;
                        currenParentAreaCode = result.FirstOrDefault(r => r.AreaLevel == nextLevel)?.ParentId;
                    }

                    // This return ends only the current ForEach step. If a level is skipped, the
                    // next level finds no entry at key+1 and is skipped as well, so the chain
                    // stops at the first gap.
                    if (string.IsNullOrWhiteSpace(currenParentAreaCode))
                    {
                        return;
                    }

                    // Each parent lookup is a separate database query filtered by both level and
                    // code.
                    var parentArea = CenterAreaDA.QueryData(new QF_CenterArea
                    {
                        AreaLevel = (EAreaLevel)item.Key,
                        AreaCode = currenParentAreaCode
                    }).FirstOrDefault();

                    if (parentArea == null)
                    {
                        return;
                    }
                    result.Add(parentArea);
                }                
            });
            // The current area is added last, after its parents; an area with no reachable parent
            // still yields a one-item list.
            result.Add(currentArea);
            return new CenterParentArea(result);
        }

        /// <summary>
        /// 获取区域显示
        /// </summary>
        /// <returns></returns>
        public AreaShow GetParentAreaShow(string areaCode, EAreaLevel areaLevel = EAreaLevel.BigArea)
        {
            // GetParentAreaList returns null when the area code is not found at the given level;
            // every name is then left empty.
            CenterParentArea parentArea = GetParentAreaList(areaCode,areaLevel);
            // Each name comes from the area found at that level, or is null when that level is not
            // in the chain.
            return new AreaShow
            {
                CountryName = parentArea?.CountryLevel?.ShowName,
                Area = parentArea?.BigAreaLevel?.ShowName,
                OilArea = parentArea?.OilAreaLevel?.ShowName,
                Oil = parentArea?.OilLevel?.ShowName,
                WorkerArea = parentArea?.WorkerAreaLevel?.ShowName
            };
        }

        /// <summary>
        /// 获取公司字典表
        /// </summary>
        /// <param name="dictType"></param>
        /// <returns></returns>
        private List<CenterDict> GetCenterDictCache(ECenterDictType dictType)
        {
            // The key is the prefix plus the enum name, so each dictionary type has exactly one
            // cache entry.
            var key = ConstField.centerDictKey + dictType.ToString();
            var cache = CacheHelper.GetValue(key);
            // An empty cached list counts as a miss, so a dictionary type with no rows reaches the
            // database on every call.
            if(cache == null || !((List<CenterDict>)cache).Any())
            {
                QF_CenterDict qF_CenterDict = new QF_CenterDict
                {
                    DictType = dictType
                };
                var models = CenterDictDA.QueryData(qF_CenterDict);

                // Sorting happens once, before caching, so every caller receives entries in
                // OrderByValue order without sorting again.
                var centerDictList = models.OrderBy(r => r.OrderByValue).ToList();
                CacheHelper.AddValue(key, centerDictList);
                return centerDictList;
            }
            return (List<CenterDict>)cache;
        }

        /// <summary>
        /// 获取销售人员列表
        /// </summary>
        /// <returns></returns>
        public List<CenterSalesPerson> GetCenterSalesPersonList(QF_CenterSalesPerson qFCenterSalesPerson)
        {
            // The filter is part of the cache key, so each filter keeps its own cached result.
            var key = ConstField.centerDictKey + "CenterSalesPerson" + JsonConvert.SerializeObject(qFCenterSalesPerson);
            var cache = (List<CenterSalesPerson>)CacheHelper.GetValue(key);
            // As with dictionaries, an empty result is not kept as a hit and is queried again on
            // the next call.
            if (cache == null || !cache.Any())
            {
                var models = CenterSalesPersonDA.QueryData(qFCenterSalesPerson);

                var data = models.OrderBy(r => r.OrderByValue).ToList();
                CacheHelper.AddValue(key, data);
                return data;
            }
            return cache;
        }

        /// <summary>
        /// 获取钻头尺寸
        /// </summary>
        /// <returns></returns>
        public List<CenterSingleWellSizeDict> GetCenterBitSize()
        {
            // Bit sizes reuse the BitSize dictionary. ChineseName becomes the metric size,
            // EnglishName becomes the inch size, and DictCode fills both CenterId and DictCode.
            return GetCenterDictCache(ECenterDictType.BitSize).Select(r => new CenterSingleWellSizeDict
            {
                CenterId = r.DictCode,
                MetricSize = r.ChineseName,
                InchSize = r.EnglishName,
                DictCode = r.DictCode
            }).ToList();
        }

        /// <summary>
        /// 获取生产厂家
        /// </summary>
        /// <returns></returns>
        public List<CenterDict> GetMfgList()
        {
            return GetCenterDictCache(ECenterDictType.MFG);
        }

        /// <summary>
        /// 获取作业者
        /// </summary>
        /// <returns></returns>
        public List<CenterDict> GetOperatorList()
        {
            // Reads the Contractor dictionary, which is the same type and cache entry that
            // GetContractorDict uses.
            return GetCenterDictCache(ECenterDictType.Contractor);
        }

        /// <summary>
        /// 获取动力特点
        /// </summary>
        /// <returns></returns>
        public List<CenterDict> GetDriveTypeCompanys()
        {
            return GetCenterDictCache(ECenterDictType.DriveTypeCompany);
        }

        /// <summary>
        /// 获取动力类型
        /// </summary>
        /// <returns></returns>
        public List<CenterDict> GetDriveTypeList()
        {
            return GetCenterDictCache(ECenterDictType.DriveType);
        }

        /// <summary>
        /// 获取生产方式列表
        /// </summary>
        /// <returns></returns>
        public List<CenterDict> GetRunType()
        {
            return GetCenterDictCache(ECenterDictType.RunType);
        }

        /// <summary>
        /// 获取钻头磨损评级
        /// </summary>
        /// <returns></returns>
        public List<CenterDict> GetBitDull_IList()
        {
            // The eight BitDull getters each read their own dictionary type, one for each BitDull_
            // column of client_single_well_detail.
            return GetCenterDictCache(ECenterDictType.BitDull_I);
        }
        /// <summary>
        /// 获取钻头磨损评级
        /// </summary>
        /// <returns></returns>
        public List<CenterDict> GetBitDull_OList()
        {
            return GetCenterDictCache(ECenterDictType.BitDull_O);
        }
        /// <summary>
        /// 获取钻头磨损评级
        /// </summary>
        /// <returns></returns>
        public List<CenterDict> GetBitDull_DList()
        {
            return GetCenterDictCache(ECenterDictType.BitDull_D);
        }
        /// <summary>
        /// 获取钻头磨损评级
        /// </summary>
        /// <returns></returns>
        public List<CenterDict> GetBitDull_LList()
        {
            return GetCenterDictCache(ECenterDictType.BitDull_L);
        }
        /// <summary>
        /// 获取钻头磨损评级
        /// </summary>
        /// <returns></returns>
        public List<CenterDict> GetBitDull_BList()
        {
            return GetCenterDictCache(ECenterDictType.BitDull_B);
        }
        /// <summary>
        /// 获取钻头磨损评级
        /// </summary>
        /// <returns></returns>
        public List<CenterDict> GetBitDull_GList()
        {
            return GetCenterDictCache(ECenterDictType.BitDull_G);
        }
        /// <summary>
        /// 获取钻头磨损评级
        /// </summary>
        /// <returns></returns>
        public List<CenterDict> GetBitDull_OCList()
        {
            return GetCenterDictCache(ECenterDictType.BitDull_OC);
        }
        /// <summary>
        /// 获取钻头磨损评级
        /// </summary>
        /// <returns></returns>
        public List<CenterDict> GetBitDull_RPList()
        {
            return GetCenterDictCache(ECenterDictType.BitDull_RP);
        }

        /// <summary>
        /// 获取流量单位
        /// </summary>
        /// <returns></returns>
        public List<CenterDict> GetFlowRateUnit()
        {
           // Each unit getter reads the dictionary type named after a unit column of
           // client_single_well_detail, such as FlowRateUnit or SppUnit.
           return GetCenterDictCache(ECenterDictType.FlowRateUnit);
        }

        /// <summary>
        /// 获取压力单位
        /// </summary>
        /// <returns></returns>
        public List<CenterDict> GetSppUnit()
        {
            return GetCenterDictCache(ECenterDictType.SppUnit);
        }
        /// <summary>
        /// 获取扭矩单位
        /// </summary>
        /// <returns></returns>
        public List<CenterDict> GetTorqueUnit()
        {
            return GetCenterDictCache(ECenterDictType.TorqueUnit);
        }

        /// <summary>
        /// 获取钻压单位
        /// </summary>
        /// <returns></returns>
        public List<CenterDict> GetWobUnit()
        {
            return GetCenterDictCache(ECenterDictType.WobUnit);
        }

        /// <summary>
        /// 获取下转速单位
        /// </summary>
        /// <returns></returns>
        public List<CenterDict> GetDhRpmUnit()
        {
            return GetCenterDictCache(ECenterDictType.DhRpmUnit);
        }
        /// <summary>
        /// 获取上转速单位
        /// </summary>
        /// <returns></returns>
        public List<CenterDict> GetSurfaceRpmUnit()
        {
            return GetCenterDictCache(ECenterDictType.SurfaceRpmUnit);
        }

        /// <summary>
        /// 通过显示单位获取对应值的编码
        /// </summary>
        /// <param name="centerDictType"></param>
        /// <param name="displayDictType"></param>
        /// <param name="displayDictCode"></param>
        /// <returns></returns>
        public string GetRelevanceUnit(ECenterDictType centerDictType, ECenterDictType displayDictType,string displayDictCode)
        {
            // The display entry is read straight from the database by type and code, without the
            // cache.
            var displayDict = CenterDictDA.QueryData(new QF_CenterDict
            {
                DictType = displayDictType,
                DictCode = displayDictCode
            }).FirstOrDefault();
            if(displayDict == null)
            {
                // Returns an empty string when the display code is unknown. It returns null when
                // that code is found but the target type has no entry with the same ChineseName.
                return string.Empty;
            }

            // Example: if display code "D1" has ChineseName X, the result is the DictCode of the
            // first cached centerDictType entry, in OrderByValue order, whose ChineseName is
            // exactly X.
            return GetCenterDictCache(centerDictType).FirstOrDefault(r => r.ChineseName == displayDict.ChineseName)?.DictCode;
        }

        /// <summary>
        /// 获取钻进深度单位
        /// </summary>
        /// <returns></returns>
        public List<CenterDict> GetMdUnit()
        {
            // Depth units come from the MdInUnit dictionary type.
            return GetCenterDictCache(ECenterDictType.MdInUnit);
        }

        /// <summary>
        /// 获取钻井液密度单位
        /// </summary>
        /// <returns></returns>
        public List<CenterDict> GetMWUnit()
        {
            return GetCenterDictCache(ECenterDictType.MWUnit);
        }

        /// <summary>
        /// 获取机械钻速单位
        /// </summary>
        /// <returns></returns>
        public List<CenterDict> GetRopUnit()
        {
            return GetCenterDictCache(ECenterDictType.RopUnit);
        }
        

    }
}
