using CymeDor.Entity;

namespace CymeDor.Entity.PlatForm
{
    /// <summary>
    /// One bit run inside a bit performance record, carried both in uploads and in records read
    /// back from the server. Every measured value is kept as text and paired with a separate unit
    /// field, so nothing here parses or converts numbers; sizeType is the one number and is sent as
    /// a plain int rather than as the size type enum.
    /// </summary>
    public class CenterSingleWellItem
    {
        /// <summary>
        /// 记录主键
        /// </summary>
        public string id { get; set; }
        /// <summary>
        /// 审核状态
        /// </summary>
        public EAuditStatus status { get; set; }
        /// <summary>
        /// 录入日期
        /// </summary>
        public string inputDate { get; set; }
        /// <summary>
        /// 申请日期
        /// </summary>
        public string submitDate { get; set; }
        /// <summary>
        /// 申请单ID
        /// </summary>
        public string applyId { get; set; }
        /// <summary>
        /// 开钻日
        /// </summary>
        public string runDate { get; set; }
        /// <summary>
        /// 钻头编号
        /// </summary>
        public string code { get; set; }
        /// <summary>
        /// 开钻趟次
        /// </summary>
        public string run { get; set; }
        /// <summary>
        /// 开钻类型
        /// </summary>
        public string runType { get; set; }
        /// <summary>
        /// 钻头新旧
        /// </summary>
        public string bitCondition { get; set; }
        /// <summary>
        /// 钻头尺寸
        /// </summary>
        public string size { get; set; }
        /// <summary>
        /// 钻头厂家
        /// </summary>
        public string mfg { get; set; }
        /// <summary>
        /// 钻头类型
        /// </summary>
        public string type { get; set; }
        /// <summary>
        /// IADC编号
        /// </summary>
        public string iadcCode { get; set; }
        /// <summary>
        /// 钻头序列号
        /// </summary>
        public string sn { get; set; }
        /// <summary>
        /// 喷嘴组合
        /// </summary>
        public string nozzles { get; set; }
        /// <summary>
        /// 钻进井段
        /// </summary>
        public string interval { get; set; }
        /// <summary>
        /// 喷嘴总面积
        /// </summary>
        public string tfa { get; set; }
        /// <summary>
        /// 下钻井深
        /// </summary>
        public string mdIn { get; set; }
        /// <summary>
        /// 出钻井深
        /// </summary>
        public string mdOut { get; set; }
        /// <summary>
        /// 下钻垂深
        /// </summary>
        public string tvdIn { get; set; }
        /// <summary>
        /// 出钻垂深
        /// </summary>
        public string tvdOut { get; set; }
        /// <summary>
        /// 钻进时间
        /// </summary>
        public string hours { get; set; }
        /// <summary>
        /// 机械钻速
        /// </summary>
        public string rop { get; set; }
        /// <summary>
        /// 密度
        /// </summary>
        public string mw { get; set; }
        /// <summary>
        /// 泥浆类型
        /// </summary>
        public string mudType { get; set; }
        /// <summary>
        /// 地层
        /// </summary>
        public string fm { get; set; }
        /// <summary>
        /// 内排齿（I）
        /// </summary>
        public string bitDull_i { get; set; }
        /// <summary>
        /// 外排齿（O）
        /// </summary>
        public string bitDull_o { get; set; }
        /// <summary>
        /// 磨损特征（D）
        /// </summary>
        public string bitDull_d { get; set; }
        /// <summary>
        /// 主要磨损类型（L）
        /// </summary>
        public string bitDull_l { get; set; }
        /// <summary>
        /// 破损位置（B）
        /// </summary>
        public string bitDull_b { get; set; }
        /// <summary>
        /// 牙齿间隙
        /// </summary>
        public string bitDull_g { get; set; }
        /// <summary>
        /// 轴承/密封完好评级
        /// </summary>
        public string bitDull_oc { get; set; }
        /// <summary>
        /// 失效原因
        /// </summary>
        public string bitDull_rp { get; set; }
        /// <summary>
        /// 刀齿磨损程度
        /// </summary>
        public string bitDull_percent { get; set; }
        /// <summary>
        /// 流量最小值
        /// </summary>
        public string flowRateMin { get; set; }
        /// <summary>
        /// 流量最大值
        /// </summary>
        public string flowRateMax { get; set; }
        /// <summary>
        /// 立管压力最小值
        /// </summary>
        public string sppMin { get; set; }
        /// <summary>
        /// 立管压力最大值
        /// </summary>
        public string sppMax { get; set; }
        /// <summary>
        /// 钻头扭矩最小值
        /// </summary>
        public string torqueMin { get; set; }
        /// <summary>
        /// 钻头扭矩最大值
        /// </summary>
        public string torqueMax { get; set; }
        /// <summary>
        /// 钻压最小值
        /// </summary>
        public string wobMin { get; set; }
        /// <summary>
        /// 钻压最大值
        /// </summary>
        public string wobMax { get; set; }
        /// <summary>
        /// 井下转速最小值
        /// </summary>
        public string dhRpmMin { get; set; }
        /// <summary>
        /// 井下转速最大值
        /// </summary>
        public string dhRpmMax { get; set; }
        /// <summary>
        /// 地面转速最小值
        /// </summary>
        public string surfaceRpmMin { get; set; }
        /// <summary>
        /// 地面转速最大值
        /// </summary>
        public string surfaceRpmMax { get; set; }
        /// <summary>
        /// 下钻井斜角
        /// </summary>
        public string incIn { get; set; }
        /// <summary>
        /// 出钻井斜角
        /// </summary>
        public string incOut { get; set; }
        /// <summary>
        /// 下钻方位角
        /// </summary>
        public string azmIn { get; set; }
        /// <summary>
        /// 出钻方位角
        /// </summary>
        public string azmOut { get; set; }
        /// <summary>
        /// 驱动方式
        /// </summary>
        public string driveType { get; set; }
        /// <summary>
        /// 驱动马达厂家
        /// </summary>
        public string driveMfg { get; set; }
        /// <summary>
        /// 钻井掉入
        /// </summary>
        public string drilledShoe { get; set; }
        /// <summary>
        /// 卡钻
        /// </summary>
        public string tightHole { get; set; }
        /// <summary>
        /// 试验测试
        /// </summary>
        public string trialTest { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string comments { get; set; }
        /// <summary>
        /// 下钻井深单位
        /// </summary>
        public string mdInUnit { get; set; }
        /// <summary>
        /// 出钻井深单位
        /// </summary>
        public string mdOutUnit { get; set; }
        /// <summary>
        /// 钻进井段单位
        /// </summary>
        public string intervalUnit { get; set; }
        /// <summary>
        /// 机械钻速单位
        /// </summary>
        public string ropUnit { get; set; }
        /// <summary>
        /// 下钻垂深单位
        /// </summary>
        public string tvdInUnit { get; set; }
        /// <summary>
        /// 出钻垂深单位
        /// </summary>
        public string tvdOutUnit { get; set; }
        /// <summary>
        /// 流量最小值单位
        /// </summary>
        public string flowRateMinUnit { get; set; }
        /// <summary>
        /// 流量最大值单位
        /// </summary>
        public string flowRateMaxUnit { get; set; }
        /// <summary>
        /// 立管压力最小值单位
        /// </summary>
        public string sppMinUnit { get; set; }
        /// <summary>
        /// 立管压力最大值单位
        /// </summary>
        public string sppMaxUnit { get; set; }
        /// <summary>
        /// 钻头扭矩最小值单位
        /// </summary>
        public string torqueMinUnit { get; set; }
        /// <summary>
        /// 钻头扭矩最大值单位
        /// </summary>
        public string torqueMaxUnit { get; set; }
        /// <summary>
        /// 钻压最小值单位
        /// </summary>
        public string wobMinUnit { get; set; }
        /// <summary>
        /// 钻压最大值单位
        /// </summary>
        public string wobMaxUnit { get; set; }
        /// <summary>
        /// 井下转速最小值单位
        /// </summary>
        public string dhRpmMinUnit { get; set; }
        /// <summary>
        /// 井下转速最大值单位
        /// </summary>
        public string dhRpmMaxUnit { get; set; }
        /// <summary>
        /// 地面转速最小值单位
        /// </summary>
        public string surfaceMinUnit { get; set; }
        /// <summary>
        /// 地面转速最大值单位
        /// </summary>
        public string surfaceMaxUnit { get; set; }
        /// <summary>
        /// 密度单位
        /// </summary>
        public string mwUnit { get; set; }
        /// <summary>
        /// 尺寸类型
        /// </summary>
        public int sizeType { get; set; }
        /// <summary>
        /// 定向公司
        /// </summary>
        public string directionalCompany { get; set; }
    }
    /// <summary>
    /// 审核状态数据同步请求
    /// </summary>
    public class CenterAuditStatuSyncReq
    {
        /// <summary>
        /// 数据ID
        /// </summary>
        public string applyIds { get; set; }
    }
    /// <summary>
    /// 审核状态数据同步响应
    /// </summary>
    public class CenterAuditStatuSyncResp
    {
        /// <summary>
        /// 同步数据表类型
        /// </summary>
        public ECenterDataSyncType type { get; set; }
        /// <summary>
        /// 数据ID
        /// </summary>
        public string id { get; set; }
        /// <summary>
        /// 申请单ID
        /// </summary>
        public string applyId { get; set; }
        /// <summary>
        /// 审核状态
        /// </summary>
        public EAuditStatus status { get; set; }
        /// <summary>
        /// 审核人
        /// </summary>
        public string auditor { get; set; }
    }
}
