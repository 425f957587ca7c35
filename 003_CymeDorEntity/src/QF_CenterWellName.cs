/*
 * Search criteria for center well names: a well code, OrWellCode, and NotInWellCodeList.
 */
using System.Collections.Generic;

namespace CymeDor.Entity
{
    //客户端井名Entity
    public class QF_CenterWellName : BaseQfEntity
    {
        public List<string> NotInWellCodeList { get; set; }

        public string WellCode { get; set; }

        public string OrWellCode { get; set; }
    }
}
