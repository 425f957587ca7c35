/*
 * Search criteria for center dictionary entries, by optional type, value or code.
 */
namespace CymeDor.Entity
{
    /// <summary>
    /// 字典检索实体
    /// </summary>
    public class QF_CenterDict : BaseQfEntity
    {
       public ECenterDictType? DictType { get; set; }

        public string DictValue { get; set; }

        public string DictCode { get; set; }
    }
}
