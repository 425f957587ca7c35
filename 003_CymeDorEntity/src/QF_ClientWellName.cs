/*
 * Search criteria for client well names: an optional audit status plus lists of well codes, SysNo
 * values, integer audit statuses and data ids.
 */
using System.Collections.Generic;

namespace CymeDor.Entity
{
    //客户端井名Entity
    public class QF_ClientWellName : BaseQfEntity
    {
        public EAuditStatus? AuditStatus { get; set; }
        public List<string> WellCodeList { get; set; }

        public List<int> SysNoList { get; set; }

        public List<int> AuditStatusList { get; set; }

        public List<string> DataIdList { get; set; }
    }
}
