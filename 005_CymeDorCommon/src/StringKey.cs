namespace CymeDor.Common
{
    /// <summary>
    /// 消息令牌：客户端 Messenger 收发消息所用的键，值即其名称
    /// </summary>
    public static class StringKey
    {
        /// <summary>
        /// 重新加载井名数据
        /// </summary>
        public const string ReloadWellData = "ReloadWellData";
        /// <summary>
        /// 重新加载钻头数据
        /// </summary>
        public const string ReloadDrillingBit = "ReloadDrillingBit";
        /// <summary>
        /// 重新加载钻头记录
        /// </summary>
        public const string ReloadRecords = "ReloadRecords";
        /// <summary>
        /// 按系统编号删除记录明细
        /// </summary>
        public const string DeleteDetailBySysno = "DeleteDetailBySysno";
        /// <summary>
        /// 选择了单位类型
        /// </summary>
        public const string SelectedUnitType = "SelectedUnitType";
        /// <summary>
        /// 切换钻头尺寸类型
        /// </summary>
        public const string CheckSizeType = "CheckSizeType";
        /// <summary>
        /// 翻转系统设置卡片
        /// </summary>
        public const string Flipper = "Flipper";
        /// <summary>
        /// 上传完成
        /// </summary>
        public const string UploadComplated = "UploadComplated";
        /// <summary>
        /// 上传数据
        /// </summary>
        public const string UploadData = "UploadData";
        /// <summary>
        /// 下拉数据变更
        /// </summary>
        public const string DropdownChange = "DropdownChange";
        /// <summary>
        /// 界面语言已切换
        /// </summary>
        public const string ChangedLanguage = "ChangedLanguage";
        /// <summary>
        /// 显示首页
        /// </summary>
        public const string ShowDefaultPage = "ShowDefaultPage";
        /// <summary>
        /// 关闭弹出页
        /// </summary>
        public const string ClosePopPage = "ClosePopPage";
        /// <summary>
        /// 导航到首页
        /// </summary>
        public const string NavigateToPageDefault = "NavigateToPageDefault";
        /// <summary>
        /// 导航到记录页
        /// </summary>
        public const string NavigateToPageRecord = "NavigateToPageRecord";
    }
}
