using CymeDor.Entity;
using System.Collections.Generic;

namespace CymeDor.Entity.PlatForm
{
    /// <summary>
    /// 中心平台字典数据同步请求
    /// </summary>
    public class CenterDictDataSyncReq
    {
    }

    /// <summary>
    /// 中心平台字典数据同步响应
    /// </summary>
    public class CenterDictDataSyncResp
    {
        /// <summary>
        /// 地区数据
        /// </summary>
        public List<CenterAreaDictItem> areaList { get; set; }
        /// <summary>
        /// 区块数据
        /// </summary>
        public List<CenterWellNameItem> wellList { get; set; }
        /// <summary>
        /// 井别数据
        /// </summary>
        public List<CenterDictItem> optionsList { get; set; }
        /// <summary>
        /// 井型数据
        /// </summary>
        public List<CenterDictItem> wellDirectionList { get; set; }
        /// <summary>
        /// 泥浆类型数据
        /// </summary>
        public List<CenterDictItem> mudCategoryList { get; set; }
        /// <summary>
        /// 钻头驱动方式数据
        /// </summary>
        public List<CenterDictItem> driveTypeList { get; set; }
        /// <summary>
        /// 钻头驱动方式>钻井公司数据
        /// </summary>
        public List<CenterDictItem> driveTypeCompanyList { get; set; }
        /// <summary>
        /// 合同类型数据
        /// </summary>
        public List<CenterDictItem> contractingCategoryList { get; set; }
        /// <summary>
        /// 钻井类型数据
        /// </summary>
        public List<CenterDictItem> runTypeList { get; set; }
        /// <summary>
        /// 钻井公司数据
        /// </summary>
        public List<CenterDictItem> contractorList { get; set; }
        /// <summary>
        /// 销售人员数据
        /// </summary>
        public List<CenterSalesPersonItem> salespersonList { get; set; }
        /// <summary>
        /// 钻头优良展现类型数据
        /// </summary>
        public List<CenterDrillTypeItem> showTypeList { get; set; }
        /// <summary>
        /// 钻头优良类型数据
        /// </summary>
        public List<CenterDictItem> excellentTypeList { get; set; }
        /// <summary>
        /// 系统类型数据
        /// </summary>
        public List<CenterDictItem> systemTypeList { get; set; }
        /// <summary>
        /// 内排齿数据
        /// </summary>
        public List<CenterDictItem> bitDull_i_List { get; set; }
        /// <summary>
        /// 外排齿数据
        /// </summary>
        public List<CenterDictItem> bitDull_o_List { get; set; }
        /// <summary>
        /// 磨损特征数据
        /// </summary>
        public List<CenterDictItem> bitDull_d_List { get; set; }
        /// <summary>
        /// 主要磨损类型数据
        /// </summary>
        public List<CenterDictItem> bitDull_l_List { get; set; }
        /// <summary>
        /// 破损位置类型数据
        /// </summary>
        public List<CenterDictItem> bitDull_b_List { get; set; }
        /// <summary>
        /// 钻头厂家数据
        /// </summary>
        public List<CenterDictItem> mfgList { get; set; }
        /// <summary>
        /// 牙齿间隙数据
        /// </summary>
        public List<CenterDictItem> bitDull_g_List { get; set; }
        /// <summary>
        /// 轴承密封完好评级数据
        /// </summary>
        public List<CenterDictItem> bitDull_oc_List { get; set; }
        /// <summary>
        /// 失效原因数据
        /// </summary>
        public List<CenterDictItem> bitDull_rp_List { get; set; }
        /// <summary>
        /// 尺寸规则数据
        /// </summary>
        public List<CenterBitSizeItem> sizeList { get; set; }
        /// <summary>
        /// 现场VBA单位规则
        /// </summary>   
        public List<CenterFiledRuleItem> fieldList { get; set; }
        /// <summary>
        /// 流量单位
        /// </summary>
        public List<CenterDictItem> flowRateUnitList { get; set; }
        /// <summary>
        /// 立管压力单位
        /// </summary>
        public List<CenterDictItem> sppUnit { get; set; }
        /// <summary>
        /// 钻头扭矩单位
        /// </summary>
        public List<CenterDictItem> torqueUnit { get; set; }
        /// <summary>
        /// 钻压单位
        /// </summary>
        public List<CenterDictItem> wobUnit { get; set; }
        /// <summary>
        /// 井下转速单位
        /// </summary>
        public List<CenterDictItem> dhRpmUnit { get; set; }
        /// <summary>
        /// 地面转速单位
        /// </summary>
        public List<CenterDictItem> surfaceRpmUnit { get; set; }
    }
    /// <summary>
    /// 中心平台尺寸规则实体
    /// </summary>
    public class CenterBitSizeItem
    {
        /// <summary>
        /// 编号
        /// </summary>
        public string id { get; set; }
        /// <summary>
        /// 公制
        /// </summary>
        public string metricSize { get; set; }
        /// <summary>
        /// 英制
        /// </summary>
        public string britishSize { get; set; }
    }
    /// <summary>
    /// 中心平台地区数据实体
    /// </summary>
    public class CenterAreaDictItem
    {
        /// <summary>
        /// id
        /// </summary>
        public string Id { get; set; }
        /// <summary>
        /// 中文名称
        /// </summary>
        public string ChineseName { get; set; }

        /// <summary>
        ///英文名称
        /// </summary>
        public string EnglishName { get; set; }
        /// <summary>
        /// 简称
        /// </summary>
        public string simpleName { get; set; }
        /// <summary>
        /// 类型
        /// </summary>
        public EAreaLevel level { get; set; }
        /// <summary>
        /// 上级ID
        /// </summary>
        public string parentId { get; set; }
    }

    /// <summary>
    /// Display type for good bit entries; isAddSerialNo tells whether entries of this type carry a
    /// serial number.
    /// </summary>
    public class CenterDrillTypeItem
    {
        /// <summary>
        /// id
        /// </summary>
        public string Id { get; set; }
        /// <summary>
        /// 是否添加序号
        /// </summary>
        public bool isAddSerialNo { get; set; }
        /// <summary>
        /// 中文名称
        /// </summary>
        public string ChineseName { get; set; }

        /// <summary>
        ///英文名称
        /// </summary>
        public string EnglishName { get; set; }
    }
    /// <summary>
    /// 中心平台字段字典实体
    /// </summary>
    public class CenterDictItem
    {
        /// <summary>
        /// 中文显示
        /// </summary>
        public string ChineseName { get; set; }
        /// <summary>
        /// 名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 英文显示
        /// </summary>
        public string EnglishName { get; set; }

        /// <summary>
        /// Id
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// 是否为默认选项，Y代表是，defalut
        /// </summary>
        public string _default { get; set; }
        /// <summary>
        /// 简称
        /// </summary>
        public string simpleName { get; set; }
    }
    /// <summary>
    /// 销售人员中心平台实体
    /// </summary>
    public class CenterSalesPersonItem
    {
        /// <summary>
        /// 编号
        /// </summary>
       public string id { get; set; }
        /// <summary>
        /// 名称
        /// </summary>
       public string name { get; set; }
        /// <summary>
        /// 性别
        /// </summary>
       public EGender? sex { get; set; }
        /// <summary>
        /// 是否有效
        /// </summary>
       public bool? enable { get; set; }
    }
    /// <summary>
    /// 区块中心平台实体
    /// </summary>
    public class CenterWellNameItem
    {
        /// <summary>
        /// 地区Id
        /// </summary>
        public string areasId { get; set; }
        /// <summary>
        /// 中文名称
        /// </summary>
        public string chineseName { get; set; }
        /// <summary>
        /// 英文名称
        /// </summary>
        public string englishName { get; set; }
        /// <summary>
        /// 编号
        /// </summary>
        public string id { get; set; }
        /// <summary>
        /// 简称
        /// </summary>
        public string simpleName { get; set; }
        /// <summary>
        /// 纬度
        /// </summary>
        public string lat { get; set; }
        /// <summary>
        /// 经度
        /// </summary>
        public string lng { get; set; }
    }
    /// <summary>
    /// 现场VBA验证规则中心平台实体
    /// </summary>
    public class CenterFiledRuleItem
    {
        /// <summary>
        /// Field name this rule applies to, used to match the rule to a record field.
        /// </summary>
        public string databaseName { get; set; }
        /// <summary>
        /// Whether the field must be filled in.
        /// </summary>
        public bool required { get; set; }
        /// <summary>
        /// Allowed length, kept as text as the server sends it.
        /// </summary>
        public string dataLength { get; set; }
        /// <summary>
        /// Data type code as a plain int; no enum in these files gives its values.
        /// </summary>
        public int dataType { get; set; }
        /// <summary>
        /// Units allowed for this field; null when the server sends none.
        /// </summary>
        public List<CenterDictItem> unitList { get; set; }
    }
}
