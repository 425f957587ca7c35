namespace CymeDor.Entity
{
    //区域实体
    public class QF_CenterArea : BaseQfEntity
    {
        //关键字
        public string AreaCode { get; set; }
        //关键字
        public EAreaLevel? AreaLevel { get; set; }
        //关键字
        public string ParentId { get; set; }
    }
}
