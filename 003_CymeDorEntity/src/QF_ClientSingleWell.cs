/*
 * Search criteria for client single wells: optional audit and upload statuses, a well code, and
 * lists of well ids, SysNo values, integer audit statuses and data ids.
 */
using System.Collections.Generic;

namespace CymeDor.Entity
{
    //客户端井名Entity
    public class QF_ClientSingleWell : BaseQfEntity
    {
        public EAuditStatus? AuditStatus { get; set; }

        public List<string> SingleWellIdList { get; set; }

        public List<int> SysNoList { get; set; }

        public string WellCode { get; set; }

        public EUploadStatus? UploadStatus { get; set; }

        public List<int> AuditStatusList { get; set; }

        public List<string> DataIdList { get; set; }
    }
}
