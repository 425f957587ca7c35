namespace CymeDor.Entity
{
    using System.Collections.Generic;

    /// <summary>
    /// 浏览器端数据服务地址
    /// </summary>
    public class ServiceConfig
    {
        /// <summary>
        /// 默认配置
        /// </summary>
        public ServiceConfigItem DefaultConfig;

        /// <summary>
        /// 数据服务地址列表.
        /// </summary>
        public List<string> ServiceNameList;

        /// <summary>
        /// 数据服务地址
        /// </summary>
        public List<ServiceConfigItem> ServiceConfigList;

        /// <summary>
        /// 文件内容
        /// </summary>
        public string FileContent { get; set; }
    }

    /// <summary>
    /// 服务配置数据
    /// </summary>
    public class ServiceConfigItem
    {
        /// <summary>
        /// 服务名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 服务地址
        /// </summary>
        public string SiteUrl { get; set; }

        /// <summary>
        /// SiteUrl的状态
        /// </summary>
        public ENetworkStatus? SiteStatus { get; set; }
    }

    /// <summary>
    /// 显示的消息的键，用于多语言的对应
    /// </summary>
    public class ShowMessageKey
    {
        /// <summary>
        /// Initializes a new instance of the ShowMessageKey class
        /// </summary>
        public ShowMessageKey()
        {
        }

        /// <summary>
        /// 保存成功
        /// </summary>
        public static string SysSet_Success = "SysSet_Success";

        /// <summary>
        /// 确定保存用户
        /// </summary>
        public static string SystemSet_CfmSaveUser = "SystemSet_CfmSaveUser";

        /// <summary>
        /// 用户编码不能为空
        /// </summary>
        public static string SystemSet_UserCodeEmptiy = "SystemSet_UserCodeEmptiy";

        /// <summary>
        /// 密码不能为空
        /// </summary>
        public static string SystemSet_UserPsdEmptiy = "SystemSet_UserPsdEmptiy";

        /// <summary>
        /// 保存成功
        /// </summary>
        public static string WellNameApply_SaveSucces = "WellNameApply_SaveSucces";

        /// <summary>
        /// 请检查网络是否正常
        /// </summary>
        public static string DownloadData_ConnectsServer = "DownloadData_ConnectsServer";

        /// <summary>
        /// 开始同步
        /// </summary>
        public static string DownloadData_ConnectsStart = "DownloadData_ConnectsStart";

        /// <summary>
        /// 基础字典数据
        /// </summary>
        public static string DownloadData_BaseDict = "DownloadData_BaseDict";

        /// <summary>
        /// 数据同步异常
        /// </summary>
        public static string DownloadData_ConnectsFail = "DownloadData_ConnectsFail";

        /// <summary>
        /// 同步作业现场
        /// </summary>
        public static string DownloadData_FieldList = "DownloadData_FieldList";

        /// <summary>
        /// 业务员
        /// </summary>
        public static string DownloadData_SalesPerson = "DownloadData_SalesPerson";

        /// <summary>
        /// 同步地区
        /// </summary>
        public static string DownloadData_SyncArea = "DownloadData_SyncArea";

        /// <summary>
        /// 同步井名
        /// </summary>
        public static string DownloadData_WellName = "DownloadData_WellName";

        /// <summary>
        /// 完成
        /// </summary>
        public static string DownloadData_Finsh = "DownloadData_Finsh";

        /// <summary>
        /// 完成
        /// </summary>
        public static string UploadData_Finsh = "UploadData_Finsh";

        /// <summary>
        /// 同步过程异常
        /// </summary>
        public static string DownloadData_Error = "DownloadData_Error";

        /// <summary>
        /// 服务器同步异常
        /// </summary>
        public static string DownloadData_ServiceError = "DownloadData_ServiceError";

        /// <summary>
        /// 连接服务器异常
        /// </summary>
        public static string DownloadData_Error1 = "DownloadData_Error1";

        /// <summary>
        /// 网络连接失败
        /// </summary>
        public static string DownloadData_NetworkFail = "DownloadData_NetworkFail";

        /// <summary>
        /// 正在等待上传的Eval钻头数量
        /// </summary>
        public static string UserDataSync_BitList = "UserDataSync_BitList";

        /// <summary>
        /// 正在等待上传的井数量
        /// </summary>
        public static string UserDataSync_ConnectsFail = "UserDataSync_ConnectsFail";

        /// <summary>
        /// 正在上传数据中
        /// </summary>
        public static string UserDataSync_ConnectsServer = "UserDataSync_ConnectsServer";

        /// <summary>
        /// 正在等待上传的单井数量
        /// </summary>
        public static string UserDataSync_SingleWellList = "UserDataSync_SingleWellList";

        /// <summary>
        /// 正在等待上传的钻头数量
        /// </summary>
        public static string UserDataSync_WellList = "UserDataSync_WellList";

        /// <summary>
        /// 中心库上传数据异常
        /// </summary>
        public static string Upload_DataFail = "Upload_DataFail";

        /// <summary>
        /// 数据中心上传数据异常
        /// </summary>
        public static string Upload_DataCenterFail = "Upload_DataCenterFail";

        /// <summary>
        /// 井数据不存在
        /// </summary>
        public static string Upload_WellNoArny = "Upload_WellNoArny";

        /// <summary>
        /// 井数据上传
        /// </summary>
        public static string Upload_WellUpload = "Upload_WellUpload";

        /// <summary>
        /// 钻头数据不存在
        /// </summary>
        public static string Upload_DrillNoArny = "Upload_DrillNoArny";

        /// <summary>
        /// 钻头数据上传
        /// </summary>
        public static string Upload_DrillUpload = "Upload_DrillUpload";

        /// <summary>
        /// 单井数据不存在
        /// </summary>
        public static string Upload_SingleWellNoArny = "Upload_SingleWellNoArny";

        /// <summary>
        /// 单井数据校验
        /// </summary>
        public static string Upload_SingelWellUpload = "Upload_SingelWellUpload";

        /// <summary>
        /// 井数据上传成功
        /// </summary>
        public static string Upload_WellResultSuccess = "Upload_WellResultSuccess";

        /// <summary>
        /// 井数据上传失败
        /// </summary>
        public static string Upload_WellResultFail = "Upload_WellResultFail";

        /// <summary>
        /// 钻头数据上传成功
        /// </summary>
        public static string Upload_DrillResultSuccess = "Upload_DrillResultSuccess";

        /// <summary>
        /// 钻头数据上传失败
        /// </summary>
        public static string Upload_DrillResultFail = "Upload_DrillResultFail";

        /// <summary>
        /// 单井数据上传成功
        /// </summary>
        public static string Upload_SingleWellResultSuccess = "Upload_SingleWellResultSuccess";

        /// <summary>
        /// 单井数据上传失败
        /// </summary>
        public static string Upload_SingleWellResultFail = "Upload_SingleWellResultFail";

        /// <summary>
        /// 单井明细错误
        /// </summary>
        public static string Upload_SingleWellDetailtFail = "Upload_SingleWellDetailtFail";

        /// <summary>
        /// 获取最新版本号异常
        /// </summary>
        public static string SysUpdate_VersionFail = "SysUpdate_VersionFail";

        /// <summary>
        /// 发现新版本
        /// </summary>
        public static string SysUpdate_UpdateTip = "SysUpdate_UpdateTip";

        /// <summary>
        /// 单井数据不存在
        /// </summary>
        public static string SingleWell_Empty = "SingleWell_Empty";

        /// <summary>
        /// 请完善单井明细
        /// </summary>
        public static string SingleWell_DetailEmpty = "SingleWell_DetailEmpty";

        /// <summary>
        /// 钻井报告中{name}必填
        /// </summary>
        public static string SingleWell_DetailFiledRequired = "SingleWell_DetailFiledRequired";

        /// <summary>
        /// 钻井报告中{name}长度不能超过{num}
        /// </summary>
        public static string SingleWell_DetailFiledLength = "SingleWell_DetailFiledLength";

        /// <summary>
        /// 钻井报告中{name}格式错误
        /// </summary>
        public static string SingleWell_DetailFiledNumber = "SingleWell_DetailFiledNumber";

        /// <summary>
        /// 钻井报告中{name}格式错误
        /// </summary>
        public static string SingleWell_DetailFiledDate = "SingleWell_DetailFiledDate";

        /// <summary>
        /// 单井数据计算TVDOut错误
        /// </summary>
        public static string SingleWell_DetailFiledTVDOut = "SingleWell_DetailFiledTVDOut";

        /// <summary>
        /// 单井数据计算MDOut错误
        /// </summary>
        public static string SingleWell_DetailFiledMDOut = "SingleWell_DetailFiledMDOut";

        /// <summary>
        /// 经度错误，请检验？
        /// </summary>
        public static string SingleWell_LONGITUDE = "SingleWell_LONGITUDE";

        /// <summary>
        /// 纬度错误，请检验？
        /// </summary>
        public static string SingleWell_LATITUDE = "SingleWell_LATITUDE";

        /// <summary>
        /// 提示
        /// </summary>
        public static string Tip_Title = "Tip_Title";

        /// <summary>
        /// 还没有登陆
        /// </summary>
        public static string Message_NoLogin = "Message_NoLogin";

        /// <summary>
        /// 不是一个有效的日期格式
        /// </summary>
        public static string Message_InvalidDate = "Message_InvalidDate";

        /// <summary>
        /// 不能为空
        /// </summary>
        public static string Message_NoEmpty = "Message_NoEmpty";

        /// <summary>
        /// 确实要还原备份的数据吗，还原数据之后，系统将会自动重新启动？
        /// </summary>
        public static string Message_RestoreDb = "Message_RestoreDb";

        /// <summary>
        /// 确实要备份数据吗，备份数据之后，系统将会自动重新启动？
        /// </summary>
        public static string Message_BackUpDb = "Message_BackUpDb";

        /// <summary>
        /// 保存成功
        /// </summary>
        public static string Message_SaveSuccess = "Message_SaveSuccess";

        /// <summary>
        /// 请选择数据
        /// </summary>
        public static string Message_DataNoSelected = "Message_DataNoSelected";

        /// <summary>
        /// 请选择地区
        /// </summary>
        public static string Message_AreaNoSelected = "Message_AreaNoSelected";

        /// <summary>
        /// 提交审核的井名不能删除
        /// </summary>
        public static string Message_WaitAuditNoDelete = "Message_WaitAuditNoDelete";

        /// <summary>
        /// 删除成功
        /// </summary>
        public static string Message_DeleteSuccess = "Message_DeleteSuccess";

        /// <summary>
        /// 提交审核或审核通过的数据不能删除！
        /// </summary>
        public static string Message_DetailWaitAuditNoDelete = "Message_DetailWaitAuditNoDelete";

        /// <summary>
        /// 请选择井号
        /// </summary>
        public static string Message_WellCodeNoSelected = "Message_WellCodeNoSelected";

        /// <summary>
        /// 请选择作业者
        /// </summary>
        public static string Message_OperatorIdNoSelected = "Message_OperatorIdNoSelected";

        /// <summary>
        /// 请选择显示方式
        /// </summary>
        public static string Message_ShowTypeNoSelected = "Message_ShowTypeNoSelected";

        /// <summary>
        /// 请选择钻头类型
        /// </summary>
        public static string Message_FIneDrillTypeNoSelected = "Message_FIneDrillTypeNoSelected";

        /// <summary>
        /// 钻头编码不能为空
        /// </summary>
        public static string Message_InventoryCodeEmpty = "Message_InventoryCodeEmpty";

        /// <summary>
        /// 单位类型不能为空
        /// </summary>
        public static string Message_UnitTypeEmpty = "Message_UnitTypeEmpty";

        /// <summary>
        /// 直径不能为空
        /// </summary>
        public static string Message_FineDrillSizeCodeEmpty = "Message_FineDrillSizeCodeEmpty";

        /// <summary>
        /// yyyy-MM-dd HH:mm 格式
        /// </summary>
        public static string Message_StartDrillTimeEmpty = "Message_StartDrillTimeEmpty";

        /// <summary>
        /// 请选择国家
        /// </summary>
        public static string Message_CountryNoSelected = "Message_CountryNoSelected";

        /// <summary>
        /// 请选择大区
        /// </summary>
        public static string Message_BigAreaNoSelected = "Message_BigAreaNoSelected";

        /// <summary>
        /// 请选择油气田
        /// </summary>
        public static string Message_OilNoSelected = "Message_OilNoSelected";

        /// <summary>
        /// 请选择作业区
        /// </summary>
        public static string Message_OilAreaNoSelected = "Message_OilAreaNoSelected";

        /// <summary>
        /// 请输入井号
        /// </summary>
        public static string Message_WellChineseNameEmpty = "Message_WellChineseNameEmpty";

        /// <summary>
        /// 请输入纬度
        /// </summary>
        public static string Message_WelllatEmpty = "Message_WelllatEmpty";

        /// <summary>
        /// 请输入经度
        /// </summary>
        public static string Message_WelllngEmpty = "Message_WelllngEmpty";

        /// <summary>
        /// 数据操作异常
        /// </summary>
        public static string Message_Exception = "Message_Exception";

        /// <summary>
        /// 请输入正确的经度
        /// </summary>
        public static string Message_WelllngInvalid = "Message_WelllngInvalid";

        /// <summary>
        /// 请输入正确的纬度
        /// </summary>
        public static string Message_WelllatInvalid = "Message_WelllatInvalid";

        /// <summary>
        /// 确定删除吗?
        /// </summary>
        public static string Message_DeleteCfm = "Message_DeleteCfm";

        /// <summary>
        /// 钻头sn不能为空
        /// </summary>
        public static string DrillingBit_SnRequired = "DrillingBit_SnRequired";

        /// <summary>
        /// 钻头sn不能重复
        /// </summary>
        public static string SingleWellCode_Repeat = "SingleWellCode_Repeat";

        /// <summary>
        /// 开钻日期错误
        /// </summary>
        public static string SingleWell_SPUDDATE = "SingleWell_SPUDDATE";

        /// <summary>
        /// 钻井简要
        /// </summary>
        public static string Message_Descriptions = "Message_Descriptions";

        /// <summary>
        /// 井类型
        /// </summary>
        public static string SingleWell_WellType = "SingleWell_WellType";

        /// <summary>
        /// 井方向
        /// </summary>
        public static string SingleWell_WellDirectDict = "SingleWell_WellDirectDict";

        /// <summary>
        /// 承包商类型
        /// </summary>
        public static string SingleWell_ContractorType = "SingleWell_ContractorType";

        /// <summary>
        /// 油公司
        /// </summary>
        public static string SingleWell_Operator = "SingleWell_Operator";

        /// <summary>
        /// 承包商
        /// </summary>
        public static string SingleWell_Contractor = "SingleWell_Contractor";

        /// <summary>
        /// 业务员
        /// </summary>
        public static string SingleWell_SalePerson = "SingleWell_SalePerson";
    }
}
