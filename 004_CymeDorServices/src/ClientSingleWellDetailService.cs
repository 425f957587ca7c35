/*
 * Wraps single-well detail data access and adds the rules for saving and deleting.
 * SaveUpdateDetails splits a batch by SysNo. Rows with a SysNo of 0 or less are stamped as new
 * data, inserted one at a time and given the SysNo that the insert returns; the remaining rows go
 * to a single batch update. Delete marks one detail as deleted and lowers its parent record's
 * detail count.
 */
using CymeDor.Common;
using CymeDor.DataAccess;
using CymeDor.Entity;
using System.Collections.Generic;
using System.Linq;

namespace CymeDor.Services
{
    /// <summary>
    /// 客户端单井明细服务
    /// </summary>
    public class ClientSingleWellDetailService
    {
        /// <summary>
        /// 根据条件查询单井明细
        /// </summary>
        /// <param name="param">查询条件</param>
        /// <returns>单井明细</returns>
        public IEnumerable<ClientSingleWellDetail> QueryData(QF_ClientSingleWellDetail param)
        {
            return ClientSingleWellDetailDA.QueryData(param);
        }

        /// <summary>
        /// 批量删除单井明细（状态置为删除）
        /// </summary>
        /// <param name="items">单井明细</param>
        /// <returns>是否成功：true,false</returns>
        public bool BatchDelete(IEnumerable<ClientSingleWellDetail> items)
        {
            return ClientSingleWellDetailDA.BatchDelete(items);
        }

        /// <summary>
        /// 保存单井明细：自增ID小于等于0的新增（记为当前用户的有效数据并生成数据ID，未设审核状态的记为待提交），其余更新
        /// </summary>
        /// <param name="items">单井明细，新增后写回自增ID</param>
        /// <returns>是否成功：true,false</returns>
        public bool SaveUpdateDetails(IEnumerable<ClientSingleWellDetail> items)
        {
            // Both lists are built before any insert runs. This matters because inserts assign
            // positive SysNo values, and rows inserted here must not be updated again. For
            // example, with SysNo values 5, 0 and -1, the row with 5 is updated and the other two
            // are inserted.
            var updateItems = items.Where(r => r.SysNo > 0).ToList();
            foreach (var item in items.Where(r => r.SysNo <= 0).ToList())
            {
                item.DataId = Utility.GenerateGuid();
                item.InUserCode = GlobalUser.CurrentUser.UserCode;
                item.Status = (int)EStatus.Valid;
                item.AuditStatus = item.AuditStatus ?? EAuditStatus.WaitSubmit;
                item.SysNo = ClientSingleWellDetailDA.Insert(item);
            }
            // The returned flag is BatchUpdate's result alone; inserted rows only show their
            // outcome through the SysNo written back on each item.
            return ClientSingleWellDetailDA.BatchUpdate(updateItems);
        }

        /// <summary>
        /// 删除单井明细（状态置为删除），并刷新所属单井记录的明细数量
        /// </summary>
        /// <param name="item">单井明细</param>
        /// <returns>是否成功：true,false</returns>
        public bool Delete(ClientSingleWellDetail item)
        {
            // Success is judged only by the affected-row count of this delete.
            var deleted = ClientSingleWellDetailDA.Delete(item.SysNo) > 0;
            ClientSingleWellDA.DecreaseDetailCount(item.SingleWellSysNo);
            return deleted;
        }
    }
}
