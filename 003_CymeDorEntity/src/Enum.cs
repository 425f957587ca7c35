/*
 * Enumerations shared across the entity layer. Most members carry a System.ComponentModel
 * Description attribute with a Chinese display label that can be read through reflection. The
 * numbers are explicit, some lists have gaps, some start below zero, and some start above zero, so
 * each value is a fixed code and not a position in the list.
 */
using System.ComponentModel;

namespace CymeDor.Entity
{
    /// <summary>
    /// 下载状态
    /// </summary>
    public enum DownloadFlag
    {
        /// <summary>
        /// Numbering starts at 1, so default(DownloadFlag) is 0 and matches no member; a fresh
        /// DownLoadInfo reports that 0 until its status is set.
        /// </summary>
        [Description("下载中")]
        Doing = 1,
        [Description("下载结束")]
        Complate = 2,
        [Description("下载失败")]
        Error = 3
    }
    /// <summary>
    /// 地区等级
    /// </summary>
    public enum EAreaLevel
    {
        [Description("国家")]
        Country = 0,
        [Description("区域")]
        BigArea = 1,
        [Description("油田")]
        Oil = 2,
        [Description("油田区域")]
        OilArea= 3,
        [Description("工作区域")]
        WorkerArea= 4
    }
    /// <summary>
    /// 审核状态
    /// </summary>
    public enum EAuditStatus
    {
        /// <summary>
        /// Because WaitSubmit is -1, a default-initialised EAuditStatus (0) reads as WaitAudit, not
        /// as waiting to be submitted.
        /// </summary>
        [Description("待提交")]
        WaitSubmit = -1,
        [Description("审核中")]
        WaitAudit = 0,
        [Description("审核拒绝")]
        Fail = 1,
        [Description("审核通过")]
        Success = 2
    }

    /// <summary>
    /// 钻头尺寸类型
    /// </summary>
    public enum EBitSizeType
    {
        /// <summary>
        /// These 0 and 1 values also travel as plain int sizeType fields in the upload models, so
        /// they must not be renumbered.
        /// </summary>
        Metric= 0,//公制
        Inch= 1//英制
    }
    /// <summary>
    /// 中心平台字典类型
    /// </summary>
    public enum ECenterDictType
    {
        /// <summary>
        /// The first six values step by ten (1, 10, 20 … 50), and from SystemType onward the
        /// members have no Description label.
        /// </summary>
        [Description("井别")]
        WellOptions = 1,
        [Description("井型")]
        WellDirectio = 10,
        [Description("泥浆类型")]
        MudCategory = 20,
        [Description("钻井承包商")]
        Contractor = 30,
        [Description("优良钻头展现类型")]
        ShowType = 40,
        [Description("优良钻头优良类型")]
        ExcellentType = 50,
        /// <summary>
        /// Number 63 is not assigned, and the values are not in declaration order.
        /// </summary>
        SystemType = 51,
        DriveTypeCompany= 52,
        BitDull_I= 53,
        BitDull_O= 54,
        BitDull_G= 56,
        BitDull_OC= 57,
        BitDull_RP= 58,
        /// <summary>
        /// BitSize is declared after 58 but takes 55, the number skipped between BitDull_O (54) and
        /// BitDull_G (56).
        /// </summary>
        BitSize= 55,
        BitDull_D= 59,
        BitDull_L= 60,
        BitDull_B= 61,
        ContractorType= 62,
        RunType = 64,
        DriveType = 65,
        MFG = 66,
        FlowRateUnit = 67,
        SppUnit = 68,
        TorqueUnit = 69,
        WobUnit = 70,
        DhRpmUnit = 71,
        SurfaceRpmUnit = 72,
        MdInUnit = 73,
        RopUnit = 74,
        MdOutUnit = 75,
        IntervalUnit = 76,
        TvdInUnit = 77,
        TvdOutUnit = 78,
        SurfaceMaxUnit = 79,
        DhRpmMaxUnit = 80,
        WobMaxUnit = 81,
        TorqueMaxUnit = 82,
        SppMaxUnit = 83,
        FlowRateMaxUnit = 84,
        MWUnit = 85,
    }
    /// <summary>
    /// 客户端字段字典类型
    /// </summary> 
    public enum EClientDictType
    {
        [Description("服务配置")]
        ServiceConfig = 1,
        /// <summary>
        /// Values 2 to 4 are not assigned.
        /// </summary>
        [Description("中心API地址")]
        CenterApiUrl=5,
    }
    /// <summary>
    /// 性别
    /// </summary>
    public enum EGender
    {
        [Description("男")]
        Man = 0,
        [Description("女")]
        Woman = 1
    }
    /// <summary>
    /// 界面显示语言
    /// </summary>
    public enum ELanguage
    {
        /// <summary>
        /// Chinese is 0 and therefore the default; CenterDictShow also defaults to it.
        /// </summary>
        Chinese = 0,
        English = 1
    }
    /// <summary>
    /// 网络状态
    /// </summary>
    public enum ENetworkStatus
    {
        //正常
        Enable = 0,
        //不正常
        Disable = 1
    }
    /// <summary>
    /// 网络类别
    /// </summary>
    public enum ENetworkType
    {
        [Description("外网电信")]
        DianXin = 1,
        [Description("外网网通")]
        WangTong = 2,
        [Description("内网")]
        NeiWang = 3
    }
    /// <summary>
    /// 协议类型
    /// </summary>
    public enum EProtocolType
    {
        /// <summary>
        /// POST is 0, so an unset EProtocolType means POST.
        /// </summary>
        POST = 0,
        GET = 1
    }
    /// <summary>
    /// 返回码
    /// </summary>
    public enum EReturnCode
    {
        /// <summary>
        /// 成功
        /// </summary>
        [Description("成功")]
        Success = 0,
        /// <summary>
        /// 失败
        /// </summary>
        [Description("通用失败")]
        Fail = -1,
        /// <summary>
        /// 系统正忙
        /// </summary>
        [Description("系统繁忙")]
        SystemBusy= 1000,
        /// <summary>
        /// Codes 1000 and 1002 share the same label, so the text alone cannot tell them apart.
        /// </summary>
        [Description("系统繁忙")]
        SystemBusy2=1002,
        /// <summary>
        /// 登录，用户名或密码错误
        /// </summary>
        [Description("用户名或密码错误")]
        LoginError= 1003,
        /// <summary>
        /// 数据不存在
        /// </summary>
        [Description("数据不存在")]
        DataError = 1004,
        /// <summary>
        /// 没有登录
        /// </summary>
        [Description("用户未登录")]
        NoLogin= 2001,
        /// <summary>
        /// 令牌过期
        /// </summary>
        [Description("令牌过期")]
        LoginExpire= 2002
    }
    /// <summary>
    /// 有效状态
    /// </summary>
    public enum EStatus
    {
        /// <summary>
        /// 无效
        /// </summary>
        [Description("无效")]
        Invalid = 0,
        /// <summary>
        /// 有效
        /// </summary>
        [Description("有效")]
        Valid = 1,
        /// <summary>
        /// 已删除
        /// </summary>
        [Description("已删除")]
        Deleted = -999

    }
    /// <summary>
    /// 上传状态
    /// </summary>
    public enum EUploadStatus
    {
        /// <summary>
        /// 待上传
        /// </summary>
        [Description("待上传")]
        WaitUpload= 0,
        /// <summary>
        /// Uploading (2) is numerically above UploadSuccess (1), so a test such as status &gt;
        /// WaitUpload also matches uploads still in progress.
        /// </summary>
        [Description("已上传")]
        UploadSuccess= 1,
        [Description("上传中")]
        Uploading= 2
    }
    /// <summary>
    /// 用户登录状态
    /// </summary>
    public enum EUserStatus
    {
        OffLine = 0,
        OnLine = 1
    }

    /// <summary>
    /// No Description labels here; default(ExecuteStatus) is Defalut (0).
    /// </summary>
    public enum ExecuteStatus { 
        Defalut= 0,
        Doing= 1,
        Complated= 2
    }
}
