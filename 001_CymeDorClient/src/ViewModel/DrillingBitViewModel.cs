/*
 * Edits one drill bit record. LoadData fills the quality, show type, operator, bit size and well
 * lists, and for an existing record it loads the record and picks the matching entries. The view
 * binds to CurrentInfo and the Selected properties. SaveData copies those selections back into
 * CurrentInfo, validates them with CheckData, then inserts or updates through the drill service
 * and broadcasts a reload. Choosing a well also looks up its area display at the work area level.
 * ResetData clears the record and selections, and LoadData calls it first.
 */
using CymeDor.Common;
using CymeDor.Entity;
using CymeDor.Entity.Model;
using CymeDor.Services;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace CymeDor.Client.ViewModel
{
    /// <summary>
    /// 钻头信息ViewModel
    /// </summary>
    public class DrillingBitViewModel : ClientViewModel
    {
        #region 数据服务

        /// <summary>
        /// 获取或设置 钻头信息数据服务
        /// </summary>
        private ClientFineDrillService service = Utility.CreateInstance<ClientFineDrillService>();

        /// <summary>
        /// 获取或设置 公共数据服务
        /// </summary>
        private CommonDataService commonDataService = Utility.CreateInstance<CommonDataService>();

        #endregion 数据服务

        #region 属性

        /// <summary>
        /// 操作人数据集合
        /// </summary>
        private ObservableCollection<CenterDict> operators;

        /// <summary>
        /// 获取或设置 操作人数据集合
        /// </summary>
        public ObservableCollection<CenterDict> Operators
        {
            get { return operators; }
            set
            {
                // Every property here raises PropertyChanged only when a different reference or
                // value is set, so assigning the same object again updates nothing in the view.
                if (operators != value)
                {
                    operators = value;
                    RaisePropertyChanged("Operators");
                }
            }
        }

        /// <summary>
        /// 显示类型
        /// </summary>
        private ObservableCollection<CenterDict> showTypes;

        /// <summary>
        /// 获取或设置 显示类型
        /// </summary>
        public ObservableCollection<CenterDict> ShowTypes
        {
            get { return showTypes; }
            set
            {
                if (showTypes != value)
                {
                    showTypes = value;
                    RaisePropertyChanged("ShowTypes");
                }
            }
        }

        /// <summary>
        /// 钻头品质数据集合
        /// </summary>
        private ObservableCollection<CenterDict> drillingTypes;

        /// <summary>
        /// 获取或设置 钻头品质数据集合
        /// </summary>
        public ObservableCollection<CenterDict> DrillingTypes
        {
            get { return drillingTypes; }
            set
            {
                if (drillingTypes != value)
                {
                    drillingTypes = value;
                    RaisePropertyChanged("DrillingTypes");
                }
            }
        }

        /// <summary>
        /// 获取或设置 选择的钻头品质
        /// </summary>
        private CenterDict selectedDrillingType = new CenterDict();

        /// <summary>
        /// 获取或设置 选择的钻头品质
        /// </summary>
        public CenterDict SelectedDrillingType
        {
            get { return selectedDrillingType; }
            set
            {
                if (selectedDrillingType != value)
                {
                    selectedDrillingType = value;
                    RaisePropertyChanged("SelectedDrillingType");
                }
            }
        }

        /// <summary>
        /// 选择的操作人
        /// </summary>
        private CenterDict selectedOperator = new CenterDict();

        /// <summary>
        /// 获取或设置 选择的操作人
        /// </summary>
        public CenterDict SelectedOperator
        {
            get { return selectedOperator; }
            set
            {
                if (selectedOperator != value)
                {
                    selectedOperator = value;
                    RaisePropertyChanged("SelectedOperator");
                }
            }
        }

        /// <summary>
        /// 选择的显示类型
        /// </summary>
        private CenterDict selectedShowType = new CenterDict();

        /// <summary>
        /// 获取或设置 选择的显示类型
        /// </summary>
        public CenterDict SelectedShowType
        {
            get { return selectedShowType; }
            set
            {
                if (selectedShowType != value)
                {
                    selectedShowType = value;
                    RaisePropertyChanged("SelectedShowType");
                }
            }
        }

        /// <summary>
        /// 获取或设置 井所在区域展示
        /// </summary>
        private AreaShow wellAreaShow;

        /// <summary>
        /// 获取或设置 井所在区域展示
        /// </summary>
        public AreaShow WellAreaShow
        {
            get { return wellAreaShow; }
            set
            {
                if (wellAreaShow != value)
                {
                    wellAreaShow = value;
                    RaisePropertyChanged("WellAreaShow");
                }
            }
        }

        /// <summary>
        /// 钻头信息
        /// </summary>
        private ClientFineDrill currentInfo = new ClientFineDrill() { AuditStatus = EAuditStatus.WaitSubmit };

        /// <summary>
        /// 获取或设置 钻头信息
        /// </summary>
        public ClientFineDrill CurrentInfo
        {
            get { return currentInfo; }
            set
            {
                if (currentInfo != value)
                {
                    currentInfo = value;
                    RaisePropertyChanged("CurrentInfo");
                }
            }
        }

        /// <summary>
        /// 井号数据集合
        /// </summary>
        private ObservableCollection<CenterWellName> wells;

        /// <summary>
        /// 获取或设置 井号数据集合
        /// </summary>
        public ObservableCollection<CenterWellName> Wells
        {
            get { return wells; }
            set
            {
                if (wells != value)
                {
                    wells = value;
                    RaisePropertyChanged("Wells");
                }
            }
        }

        /// <summary>
        /// 选择的井号
        /// </summary>
        private CenterWellName selectedWell = new CenterWellName();

        /// <summary>
        /// 获取或设置 选择的井号
        /// </summary>
        public CenterWellName SelectedWell
        {
            get { return selectedWell; }
            set
            {
                if (selectedWell != value)
                {
                    selectedWell = value;
                    // The area is computed before the SelectedWell notification, so a view
                    // reacting to the new well already sees its area. A null well gives an empty
                    // AreaShow rather than null.
                    WellAreaShow = selectedWell != null ? commonDataService.GetParentAreaShow(selectedWell.AreaCode, EAreaLevel.WorkerArea) : new AreaShow();
                    RaisePropertyChanged("SelectedWell");
                }
            }
        }

        /// <summary>
        /// 获取或设置 钻头尺寸数据集合
        /// </summary>
        private ObservableCollection<CenterSingleWellSizeDict> sizeDicts;

        /// <summary>
        /// 获取或设置 钻头尺寸数据集合
        /// </summary>
        public ObservableCollection<CenterSingleWellSizeDict> SizeDicts
        {
            get { return sizeDicts; }
            set
            {
                if (sizeDicts != value)
                {
                    sizeDicts = value;
                    RaisePropertyChanged("SizeDicts");
                }
            }
        }

        /// <summary>
        /// 获取或设置 选择的钻井尺寸
        /// </summary>
        private CenterSingleWellSizeDict selectedSizeDict;

        /// <summary>
        /// 获取或设置 选择的钻井尺寸
        /// </summary>
        public CenterSingleWellSizeDict SelectedSizeDict
        {
            get { return selectedSizeDict; }
            set
            {
                if (selectedSizeDict != value)
                {
                    selectedSizeDict = value;
                    RaisePropertyChanged("SelectedSizeDict");
                }
            }
        }

        /// <summary>
        /// 选择的钻头类型
        /// </summary>
        private EBitSizeType selectedBitSizeType;

        /// <summary>
        /// 获取或设置 选择的钻头类型
        /// </summary>
        public EBitSizeType SelectedBitSizeType
        {
            get { return selectedBitSizeType; }
            set
            {
                if (selectedBitSizeType != value)
                {
                    selectedBitSizeType = value;
                    RaisePropertyChanged("SelectedBitSizeType");
                }
            }
        }

        #endregion 属性

        /// <summary>
        /// 保存数据
        /// </summary>
        /// <returns></returns>
        internal bool SaveData()
        {
            //同步数据
            CurrentInfo.WellCode = SelectedWell?.WellCode;
            // The selections live outside CurrentInfo, so they are written back before validation.
            // A missing well or operator stores null, which CheckData then rejects.
            CurrentInfo.SizeType = SelectedBitSizeType;
            CurrentInfo.FineDrillSize = SelectedSizeDict?.CenterId;
            CurrentInfo.AreaCode = SelectedWell?.AreaCode;
            CurrentInfo.FIneDrillType = SelectedDrillingType?.DictCode;
            CurrentInfo.ShowType = SelectedShowType?.DictCode;
            CurrentInfo.OperatorId = SelectedOperator?.DictCode;
            //验证数据
            var validMsg = CheckData();
            // CheckData returns a message key for the first rule that fails, or an empty string.
            // The key is passed straight to the message box and nothing is saved.
            if (!string.IsNullOrWhiteSpace(validMsg))
            {
                ClientHelper.ShowInfoMessageBox(validMsg);
                return false;
            }
            //审核拒绝的数据再次保存时，清空中心退回信息并改为待提交
            if (CurrentInfo.AuditStatus == EAuditStatus.Fail)
            {
                // A record returned by the center is resubmitted on save: its return message is
                // cleared and it goes back to WaitSubmit. This runs only after validation passes,
                // so a failed check leaves it in Fail.
                CurrentInfo.CenterBackMsg = string.Empty;
                CurrentInfo.AuditStatus = EAuditStatus.WaitSubmit;
            }

            bool result = true;
            // A SysNo below 1 marks a record not yet stored. Insert returns the new number; a
            // positive one is kept so the next save updates instead of inserting again. For
            // example, a return of 57 sets SysNo to 57, while 0 leaves SysNo unchanged and reports
            // failure.
            if (CurrentInfo.SysNo < 1)
            {
                int res = service.Insert(CurrentInfo);
                if (res > 0)
                {
                    CurrentInfo.SysNo = res;
                }
                result = res > 0;
            }
            else
            {
                result = service.Update(CurrentInfo);
            }

            if (result)
            {
                ClientHelper.ShowInfoMessageBox(ShowMessageKey.Message_SaveSuccess);

                // The reload message goes out on a worker task with the ReloadDrillingBit token,
                // so SaveData returns without waiting for the recipients.
                Task.Factory.StartNew(() =>
                {
                    //重新加载
                    GalaSoft.MvvmLight.Messaging.Messenger.Default.Send("reload", StringKey.ReloadDrillingBit);
                });
            }
            // False means either a failed check or a failed insert or update; in both cases a
            // message has already been shown.
            return result;
        }

        /// <summary>
        /// 检测数据
        /// </summary>
        /// <returns></returns>
        private string CheckData()
        {
            //井号
            if (string.IsNullOrWhiteSpace(CurrentInfo.WellCode))
            {
                // Checks run in this order, and the first one that fails decides the message:
                // well, operator, SerialNo, UnitType, bit size, StartDrillTime, Descriptions.
                return ShowMessageKey.Message_WellCodeNoSelected;
            }
            //操作人
            if (string.IsNullOrWhiteSpace(CurrentInfo.OperatorId))
            {
                return ShowMessageKey.Message_OperatorIdNoSelected;
            }
            //编号 Sn
            if (string.IsNullOrEmpty(CurrentInfo.SerialNo))
            {
                // SerialNo and Descriptions use IsNullOrEmpty, so a value of only spaces passes
                // these two checks. The other text checks reject such a value.
                return ShowMessageKey.DrillingBit_SnRequired;
            }
            //制造商
            if (string.IsNullOrWhiteSpace(CurrentInfo.UnitType))
            {
                return ShowMessageKey.Message_UnitTypeEmpty;
            }
            //钻头尺寸
            if (SelectedSizeDict == null)
            {
                // The size is checked on the selection itself, not on the FineDrillSize copied
                // from it.
                return ShowMessageKey.Message_FineDrillSizeCodeEmpty;
            }
            //下钻时间
            if (!(CurrentInfo.StartDrillTime != null))
            {
                return ShowMessageKey.Message_StartDrillTimeEmpty;
            }
            //备注
            if (string.IsNullOrEmpty(CurrentInfo.Descriptions))
            {
                return ShowMessageKey.Message_Descriptions;
            }
            // An empty string means every rule passed.
            return string.Empty;
        }

        /// <summary>
        /// 加载数据
        /// </summary>
        /// <param name="sysNo">系统编号</param>
        public void LoadData(int? sysNo = null)
        {
            // Resetting first matters for the well and size type below. If no well matches, the
            // well stays null, and a record with no SizeType keeps Metric.
            ResetData();

            //钻头品质
            var drillingTypes = commonDataService.GetDrillExcellentType();
            // Each list is replaced by a new collection, so bound drop-downs get the change
            // notification. The lists are filled before the record is read so the lookups below
            // can match against them.
            DrillingTypes = new ObservableCollection<CenterDict>(drillingTypes);

            //操作人
            var operators = commonDataService.GetOperatorList();
            Operators = new ObservableCollection<CenterDict>(operators);

            //显示类型
            var showTypes = commonDataService.GetDrillShowType();
            ShowTypes = new ObservableCollection<CenterDict>(showTypes);

            //钻头尺寸数据
            var sizeDicts = commonDataService.GetCenterBitSize();
            SizeDicts = new ObservableCollection<CenterSingleWellSizeDict>(sizeDicts);

            //井名数据
            var wellService = Utility.CreateInstance<CenterWellNameService>();
            // With a number, the stored record is loaded and each selection is matched by code
            // with FirstOrDefault. A code missing from its list leaves that selection null, so
            // CheckData will ask for it on the next save.
            if (sysNo != null)
            {
                //加载实体数据
                CurrentInfo = service.LoadFineDrillInfoBySysNo(sysNo.Value);
                //加载井名数据
                var wellCollection = wellService.QueryData(new QF_CenterWellName() { Status = EStatus.Valid, OrWellCode = CurrentInfo.WellCode });
                // For an existing record, the well query carries the record's own WellCode as
                // OrWellCode alongside the valid status filter.
                Wells = new ObservableCollection<CenterWellName>(wellCollection);

                //设定井
                var well = Wells.FirstOrDefault(r => r.WellCode == CurrentInfo.WellCode);
                // Going through the SelectedWell setter also fills WellAreaShow. When the stored
                // code is not in the list, the well stays null and the area keeps whatever
                // ResetData left.
                if (well != null)
                {
                    SelectedWell = well;
                }
                //钻头品质
                SelectedDrillingType = DrillingTypes.FirstOrDefault(r => r.DictCode == CurrentInfo.FIneDrillType);
                //平面示意图
                SelectedShowType = ShowTypes.FirstOrDefault(r => r.DictCode == CurrentInfo.ShowType);
                //操作人
                SelectedOperator = Operators.FirstOrDefault(r => r.DictCode == CurrentInfo.OperatorId);
                //钻头尺寸
                SelectedSizeDict = SizeDicts.FirstOrDefault(x => x.CenterId == CurrentInfo.FineDrillSize);
                //钻头尺寸类型（保存时写回 SizeType）
                SelectedBitSizeType = CurrentInfo.SizeType ?? SelectedBitSizeType;
            }
            else
            {
                // A new record lists only valid wells and keeps every selection as ResetData set
                // it.
                var wellCollection = wellService.QueryData(new QF_CenterWellName() { Status = EStatus.Valid });
                Wells = new ObservableCollection<CenterWellName>(wellCollection);
            }
        }

        /// <summary>
        /// 重置数据
        /// </summary>
        public void ResetData()
        {
            // The new record is created without an AuditStatus, unlike the field's initial value;
            // ClientFineDrillService.Insert stores it as WaitSubmit.
            CurrentInfo = new ClientFineDrill();
            // Setting the well to null also empties WellAreaShow, but only when a well was
            // selected before, since the setter skips an unchanged value.
            SelectedWell = null;
            SelectedDrillingType = null;
            SelectedShowType = null;
            SelectedOperator = null;
            SelectedSizeDict = null;
            // Metric is the default size type, and SaveData writes it into SizeType unless the
            // user picks another.
            SelectedBitSizeType = EBitSizeType.Metric;
        }
    }
}
