using CymeDor.Entity;
using System.Collections.Generic;

namespace CymeDor.Entity.PlatForm
{
    /// <summary>
    /// 用户数据上传请求
    /// </summary>
    public class UploadUserDataReq
    {
        /// <summary>
        /// 优良钻头数据
        /// </summary>
        public List<UploadDrillItem> bitApplyList { get; set; }
        /// <summary>
        /// 区块数据
        /// </summary>
        public List<UploadWellNameItem> wellApplyList { get; set; }
        /// <summary>
        /// 钻头成绩单表数据
        /// </summary>
        public List<UploadSingleWellItem> singleWellApplyList { get; set; }
    }

    /// <summary>
    /// 优良钻头数据上传实体
    /// </summary>
    public class UploadDrillItem
    {

        /// <summary>
        /// 申请单ID
        /// </summary>
        public string applyId { get; set; }

        /// <summary>
        /// 用户申请记录ID
        /// </summary>
        public string id { get; set; }
        /// <summary>
        /// 井ID
        /// </summary>
        public string wellId { get; set; }
        /// <summary>
        /// 油田Id
        /// </summary>
        public string operatorId { get; set; }
        /// <summary>
        /// 序号
        /// </summary>
        public string serialNo { get; set; }
        /// <summary>
        /// 钻头编号
        /// </summary>
        public string inventoryCode { get; set; }
        /// <summary>
        /// 钻头类型
        /// </summary>
        public string specification { get; set; }
        /// <summary>
        /// 几寸
        /// </summary>
        public string size { get; set; }
        /// <summary>
        /// 下钻时间
        /// </summary>
        public string spudDate { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string descriptions { get; set; }
        /// <summary>
        /// 录入日期
        /// </summary>
        public string inputDate { get; set; }
        /// <summary>
        /// 申请日期
        /// </summary>
        public string submitDate { get; set; }
        /// <summary>
        /// 优良钻头类型
        /// </summary>
        public string excellentTypeId { get; set; }
        /// <summary>
        /// 优良钻头展现类型
        /// </summary>
        public string showTypeId { get; set; }
        /// <summary>
        /// 工作区域Id
        /// </summary>
        public string operationAreaId { get; set; }
        /// <summary>
        /// 尺寸类型
        /// </summary>
        public int sizeType { get; set; }
    }

    /// <summary>
    /// 区块数据上传实体
    /// </summary>
    public class UploadWellNameItem
    {
        /// <summary>
        /// 申请单ID
        /// </summary>
        public string applyId { get; set; }
        /// <summary>
        /// 用户申请ID
        /// </summary>
        public string id { get; set; }
        /// <summary>
        /// 工作区域编号
        /// </summary>
        public string operationAreaId { get; set; }
        /// <summary>
        /// 区块名称
        /// </summary>
        public string name { get; set; }
        /// <summary>
        /// 备注信息
        /// </summary>
        public string descriptions { get; set; }
        /// <summary>
        /// 坐标经度
        /// </summary>
        public string lng { get; set; }
        /// <summary>
        /// 坐标纬度
        /// </summary>
        public string lat { get; set; }
        /// <summary>
        /// 录入日期
        /// </summary>
        public string inputDate { get; set; }
        /// <summary>
        /// 申请日期
        /// </summary>
        public string submitDate { get; set; }
    }
    /// <summary>
    /// 钻头成绩单上传实体
    /// </summary>
    public class UploadSingleWellItem
    {

        /// <summary>
        /// 申请单ID
        /// </summary>
        public string applyId { get; set; }
        /// <summary>
        /// 记录主键
        /// </summary>
        public string id { get; set; }
        /// <summary>
        /// 开钻时间
        /// </summary>
        public string spudDate { get; set; }
        /// <summary>
        /// 到底时间
        /// </summary>
        public string tdDate { get; set; }
        /// <summary>
        /// 钻机编号
        /// </summary>
        public string drillNumber { get; set; }
        /// <summary>
        /// 工作区域编号
        /// </summary>
        public string operationAreaId { get; set; }
        /// <summary>
        /// 井别
        /// </summary>
        public string wellCategoryId { get; set; }
        /// <summary>
        /// 井型
        /// </summary>
        public string wellDirectionId { get; set; }
        /// <summary>
        /// 泥浆类型
        /// </summary>
        public string mubCategoryId { get; set; }
        /// <summary>
        /// 合同类型
        /// </summary>
        public string contratingCategoryId { get; set; }
        /// <summary>
        /// 定向公司
        /// </summary>
        public string directionalWellCompany { get; set; }
        /// <summary>
        /// 油田
        /// </summary>
        public string operatorId { get; set; }
        /// <summary>
        /// 钻井公司
        /// </summary>
        public string contractorId { get; set; }
        /// <summary>
        /// 钻头销售
        /// </summary>
        public string sellerId { get; set; }
        /// <summary>
        /// 井ID
        /// </summary>
        public string wellId { get; set; }
        /// <summary>
        /// 录入日期
        /// </summary>
        public string inputDate { get; set; }
        /// <summary>
        /// 申请日期
        /// </summary>
        public string submitDate { get; set; }
        /// <summary>
        /// 是否是覆盖
        /// </summary>
        public bool isUpdate { get; set; }
        /// <summary>
        /// 钻井信息
        /// </summary>
        public List<CenterSingleWellItem> recordList { get; set; }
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
    /// 用户数据上传响应
    /// </summary>
    public class UploadUserDataResp
    {
        /// <summary>
        /// 上传成功记录
        /// </summary>
        public List<UploadUserDataRespItem> successResponseVos { get; set; }
        /// <summary>
        /// 上传失败，记录
        /// </summary>
        public List<UploadUserDataRespItem> failResponseVos { get; set; }
    }

    /// <summary>
    /// 用户数据上传响应公共实体
    /// </summary>
    public class UploadUserDataRespItem
    {
        /// <summary>
        /// 同步表类型
        /// </summary>
        public ECenterDataSyncType? type { get; set; }
        /// <summary>
        /// 申请单编号
        /// </summary>
        public string applyId { get; set; }
        /// <summary>
        /// 修改ID
        /// </summary>
        public string id { get; set; }
        /// <summary>
        /// 验证字段集合
        /// </summary>
        public List<string> fieldList { get; set; }
        /// <summary>
        /// 返回提示
        /// </summary>
        public string msg { get; set; }
    }
}
