/*
 * Search criteria for client dictionary entries, narrowed only by optional EClientDictType.
 */
namespace CymeDor.Entity
{
    /// <summary>
    /// 字典检索实体
    /// </summary>
    public class QF_ClientDict : BaseQfEntity
    {
        public EClientDictType? DictType { get; set; }
    }
}
