using CymeDor.DataAccess;
using CymeDor.Entity;
using System.Collections.Generic;

namespace CymeDor.Services
{
    /// <summary>
    /// 中心井名服务
    /// </summary>
    public class CenterWellNameService
    {
        /// <summary>
        /// 根据条件查询中心井名
        /// </summary>
        /// <param name="param">查询条件</param>
        /// <returns>中心井名</returns>
        public IEnumerable<CenterWellName> QueryData(QF_CenterWellName param)
        {
            return CenterWellNameDA.QueryData(param);
        }

        /// <summary>
        /// 写入井的经纬度，仅当该井尚无经纬度时
        /// </summary>
        /// <param name="info">中心井名，需要传入自增ID</param>
        /// <returns>是否写入：true,false</returns>
        public bool UpdateWelllatAndLng(CenterWellName info)
        {
            return CenterWellNameDA.UpdateWelllatAndLng(info);
        }

        /// <summary>
        /// 获取中心平台下发的有效井名（非用户自建的井），另加记录所用的井
        /// </summary>
        /// <param name="wellCode">记录所用的井号，新建记录时为空</param>
        /// <returns>中心井名</returns>
        public IEnumerable<CenterWellName> GetNoUserWellList(string wellCode)
        {
            // The record's own well is listed even when it is no longer valid.
            return CenterWellNameDA.QueryData(new QF_CenterWellName { Status = EStatus.Valid, OrWellCode = wellCode });
        }
    }
}
