/*
 * Search criteria for sales people: an enabled flag, a person code and OrPersonCode.
 */
namespace CymeDor.Entity
{
    public class QF_CenterSalesPerson : BaseQfEntity
    {
        //关键字
        public bool? Enable { get; set; }
        //人员编码
        public string PersonCode { get; set; }
 
        public string OrPersonCode {get;set;}
    }
}
