/*
 * Search criteria type for field rules, adding nothing beyond BaseQfEntity.
 */
namespace CymeDor.Entity
{
    public class QF_CenterFiledRule : BaseQfEntity
    {
    }
}
