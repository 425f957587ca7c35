/*
 * Wraps single-well record data access. A record with SysNo below 1 counts as new: it gets a
 * generated DataId, the current user's code, valid status and, if unset, the WaitSubmit audit
 * status. It is then inserted, and the new SysNo is written back onto the object. Other records
 * are updated by SysNo. Deletion marks records as deleted one at a time, and home-page listing
 * uses its own query, which shows the lowest audit status among each record's details.
 */
using CymeDor.Common;
using CymeDor.DataAccess;
using CymeDor.Entity;
using System.Collections.Generic;
using System.Linq;

namespace CymeDor.Services
{
    /// <summary>
    /// 客户端单井记录服务
    /// </summary>
    public class ClientSingleWellService
    {
        /// <summary>
        /// 首页记录查询，审核状态显示明细中最低的状态
        /// </summary>
        /// <param name="param">查询条件</param>
        /// <returns>单井记录</returns>
        public IEnumerable<ClientSingleWell> QueryDataForDefaultShow(QF_ClientSingleWell param)
        {
            return ClientSingleWellDA.QueryDataForDefaultShow(param);
        }

        /// <summary>
        /// 根据条件查询单井记录
        /// </summary>
        /// <param name="param">查询条件</param>
        /// <returns>单井记录</returns>
        public IEnumerable<ClientSingleWell> QueryData(QF_ClientSingleWell param)
        {
            return ClientSingleWellDA.QueryData(param);
        }

        /// <summary>
        /// 更新单井记录
        /// </summary>
        /// <remarks>需要传入自增ID</remarks>
        /// <param name="info">单井记录</param>
        /// <returns>是否成功：true,false</returns>
        public bool Update(ClientSingleWell info)
        {
            return ClientSingleWellDA.Update(info) > 0;
        }

        /// <summary>
        /// 删除单井记录（状态置为删除）
        /// </summary>
        /// <param name="items">单井记录</param>
        /// <returns>是否成功：true,false</returns>
        public bool DeleteSingleWell(List<ClientSingleWell> items)
        {
            // Each record is deleted separately and the affected-row counts are summed. For
            // example, three records where one delete hits no row sum to 2, which still returns
            // true. An empty list sums to 0 and returns false.
            return items.Sum(r => ClientSingleWellDA.Delete(r.SysNo)) > 0;
        }

        /// <summary>
        /// 根据自增ID加载单井记录
        /// </summary>
        /// <param name="sysNo">自增ID</param>
        /// <returns>单井记录，不存在时返回null</returns>
        public ClientSingleWell LoadSingWellBySysNo(int sysNo)
        {
            // When no row matches, FirstOrDefault returns null.
            return ClientSingleWellDA.QueryData(new QF_ClientSingleWell { SysNo = sysNo }).FirstOrDefault();
        }

        /// <summary>
        /// 保存单井记录：自增ID小于1时新增（记为当前用户的有效数据并生成数据ID，未设审核状态的记为待提交），否则更新
        /// </summary>
        /// <param name="info">单井记录，新增后写回自增ID</param>
        /// <returns>是否成功：true,false</returns>
        public bool SaveSingleWell(ClientSingleWell info)
        {
            // A SysNo of 0, as on a freshly created object, and any negative value both count as
            // new.
            if (info.SysNo < 1)
            {
                info.DataId = Utility.GenerateGuid();
                info.InUserCode = GlobalUser.CurrentUser.UserCode;
                info.Status = (int)EStatus.Valid;
                info.AuditStatus = info.AuditStatus ?? EAuditStatus.WaitSubmit;
                // The details are saved next under this SysNo.
                info.SysNo = ClientSingleWellDA.Insert(info);
                // The ID returned by Insert is taken as the new SysNo. A value of 0 or below
                // reports failure, and the object then still counts as new on a later save.
                return info.SysNo > 0;
            }
            return ClientSingleWellDA.Update(info) > 0;
        }
    }
}
