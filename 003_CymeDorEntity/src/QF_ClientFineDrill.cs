/*
 * Search criteria for client fine drill records: an optional audit status, plus lists of record
 * ids, SysNo values, integer audit statuses and data ids.
 */
using System.Collections.Generic;

namespace CymeDor.Entity
{
    /// <summary>
    /// 客户端细分钻头检索实体 
    /// </summary>
    public class QF_ClientFineDrill : BaseQfEntity
    {
        public EAuditStatus? AuditStatus { get; set; }

        public List<string> FineDrillIdList { get; set; }

        public List<int> SysNoList { get; set; }

        public List<int> AuditStatusList { get; set; }

        public List<string> DataIdList { get; set; }
    }
}
