/*
 * Search criteria for single well details: one or several parent SingleWellSysNo values, an
 * optional audit status, and lists of detail ids, integer statuses and data ids.
 */
using System.Collections.Generic;

namespace CymeDor.Entity
{
    //客户端单井明细Entity
    public class QF_ClientSingleWellDetail : BaseQfEntity
    {
        public List<int> SingleWellSysNos { get; set; }

        public int? SingleWellSysNo { get; set; }

        public EAuditStatus? AuditStatus { get; set; }

        public List<string> SingleWellDetailIdList { get; set; }

        public List<int> AuditStatusList { get; set; }

        public List<string> DataIdList { get; set; }
    }
}
