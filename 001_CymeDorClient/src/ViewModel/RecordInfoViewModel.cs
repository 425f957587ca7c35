/*
 * Backs a form that creates or edits one well record, its drilling runs, its lookup lists and one
 * set of measurement units shared by all runs. LoadData clears the form, fetches the lookups on a
 * background task and, when editing, also the stored record and runs. It then assigns them on the
 * UI context and reselects stored values by code. The Selected setters copy each pick's code into
 * SingleWellInfo. SaveData validates, moves audit and upload statuses, saves the record, then
 * stamps the units onto each run and saves the runs. Messenger registrations handle reload, run
 * deletion, unit picks and size type changes.
 */
namespace CymeDor.Client.ViewModel
{
    using CymeDor.Entity;
    using CymeDor.Services;
    using CymeDor.Common;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows;
    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Messaging;
    using GalaSoft.MvvmLight;

    /// <summary>
    /// SingleWellInfo is the entity being edited, and most Selected properties write straight into
    /// its code fields. Setting a selection changes the entity at once, and clearing one writes
    /// null into the matching code.
    /// </summary>
    public class RecordInfoViewModel : ClientViewModel
    {
        #region PrivateFields

        #region Common

        /// <summary>
        /// Used both by the background load in LoadData and by setters on the UI thread
        /// (SelectedClientWellName, UnitMd, UnitRop), which call it synchronously.
        /// </summary>
        private CommonDataService commonDataService = Utility.CreateInstance<CommonDataService>();

        /// <summary>
        /// 初始化参数 定义公共缓存参数
        /// </summary>
        private ObservableCollection<CenterDict> contractor = new ObservableCollection<CenterDict>();//承包市下拉列表集合

        private ObservableCollection<CenterDict> contractorTypes = new ObservableCollection<CenterDict>();//承包商类型下拉列表集合

        /// <summary>
        /// Deletes single runs in DeleteDetail and saves the whole run list in SaveData. Loading
        /// runs uses a separate instance created in LoadSingleDetailsByWellSysno.
        /// </summary>
        private ClientSingleWellDetailService detailService = Utility.CreateInstance<ClientSingleWellDetailService>();

        private ObservableCollection<CenterDict> drivetypecompanys = new ObservableCollection<CenterDict>();

        private ObservableCollection<CenterDict> mfgItems = new ObservableCollection<CenterDict>();//制造商集合

        private ObservableCollection<CenterDict> mudCategory = new ObservableCollection<CenterDict>();//钻井液类型下拉列表集合

        private ObservableCollection<CenterDict> operators = new ObservableCollection<CenterDict>();//运营商下拉列表集合

        //record multi unit data
        private CenterDict selectedContractor;//   当前选择的承包商实体

        private CenterDict selectedContractorType;//当前选择的承包商类型实体

        private CenterDict selectedMudCategory;//   当前选择的钻井液实体

        private CenterDict selectedOperator;//   当前选择的运营商实体

        private CenterDict selectedWellDirectDict;//   当前选择的井况实体

        private CenterDict selecteWelType;//   当前选择的井类型实体

        private ObservableCollection<CenterDict> runType = new ObservableCollection<CenterDict>();//运行模式下拉列表集合

        /// <summary>
        /// 定义单井计划(井) 新建或编辑
        /// </summary>
        private ObservableCollection<CenterSalesPerson> salePersons = new ObservableCollection<CenterSalesPerson>();//销售人员下拉列表集合

        /// <summary>
        /// Runs of the record being edited. LoadData and ResetData replace the collection rather
        /// than clearing it, so the setter sees a new instance and raises its change notification.
        /// </summary>
        private ObservableCollection<ClientSingleWellDetail> singleWellDetails = new ObservableCollection<ClientSingleWellDetail>();

        /// <summary>
        /// Starts as an empty entity and is never set to null, because the SingleWellInfo setter
        /// ignores null. The Selected setters dereference it without a check and rely on this.
        /// </summary>
        private ClientSingleWell singleWellInfo = new ClientSingleWell();

        /// <summary>
        /// Loads a stored record by SysNo and saves the edited one.
        /// </summary>
        private ClientSingleWellService singleWellService = Utility.CreateInstance<ClientSingleWellService>();

        private CenterSalesPerson selectedSalePerson;//   当前选择的销售人员实体

        private ObservableCollection<CenterDict> wellDirectioDict = new ObservableCollection<CenterDict>();//井况下拉列表集合

        private ObservableCollection<CenterDict> wellType = new ObservableCollection<CenterDict>();//井类型下拉列表集合

        private CenterWellName selectedWellName;//   当前选择的井实体

        private ObservableCollection<CenterWellName> wellNames = new ObservableCollection<CenterWellName>();//  页面绑定的井集合

        private string wellArea;

        /// <summary>
        /// True when LoadData was given a SysNo. SelectedClientWellName reads it to decide whether
        /// a chosen well's coordinates may overwrite those already on the record.
        /// </summary>
        private bool isEdit;

        /// <summary>
        /// Parent area of the selected well at the WorkerArea level, looked up from the well's
        /// AreaCode.
        /// </summary>
        private CenterParentArea areaInfo;
        #endregion Common

        #endregion PrivateFields

        #region Ctor

        /// <summary>
        /// Only registers message handlers and builds the two commands. The form's data comes from
        /// a later LoadData call.
        /// </summary>
        public RecordInfoViewModel(int? sysno = null)
        {
            RegisterMessage();
            //保存
            BtnYesCmd = new RelayCommand(() =>
            {
                // A second click while SaveData is running (status Doing) is dropped, so one click
                // cannot start a second save of the same record.
                if (BtnExecuteStatus == ExecuteStatus.Doing)
                {
                    return;
                }
                // A validation failure has already shown its message inside CheckSingleWell. Any
                // false result here adds no further message and sends no reload.
                if (SaveData())
                {
                    // Tells listeners on ReloadRecords to refresh. The same key serves as both the
                    // message and the token.
                    Messenger.Default.Send(StringKey.ReloadRecords, StringKey.ReloadRecords);
                    ClientHelper.ShowInfoMessageBox(ShowMessageKey.Message_SaveSuccess);
                }
            });
            //取消
            BtnCancelCmd = new RelayCommand(() =>
            {
                // The form is cleared before the default page is shown again, so the next open
                // starts from an empty entity.
                ResetData();
                Messenger.Default.Send(Visibility.Visible, StringKey.ShowDefaultPage);
            });
        }

        #endregion Ctor

        #region Properties

        #region UI 全局属性

        /// <summary>
        /// 绑定当前井 属性
        /// </summary>
        public CenterParentArea AreaInfo
        {
            get { return areaInfo; }
            set
            {
                if (areaInfo != value)
                {
                    areaInfo = value;
                    RaisePropertyChanged(() => AreaInfo);
                }
            }
        }

        public ObservableCollection<CenterDict> Contractor
        {
            get { return contractor; }
            set
            {
                if (contractor != value)
                {
                    contractor = value;
                    RaisePropertyChanged(() => Contractor);
                }
            }
        }

        public ObservableCollection<CenterDict> ContractorTypes
        {
            get { return contractorTypes; }
            set
            {
                if (contractorTypes != value)
                {
                    contractorTypes = value;
                    RaisePropertyChanged(() => ContractorTypes);
                }
            }
        }

        public ObservableCollection<CenterDict> Drivetypecompanys
        {
            get { return drivetypecompanys; }
            set
            {
                if (drivetypecompanys != value)
                {
                    drivetypecompanys = value;
                    RaisePropertyChanged(() => Drivetypecompanys);
                }
            }
        }

        public ObservableCollection<CenterDict> MfgItems
        {
            get { return mfgItems; }
            set
            {
                if (mfgItems != value)
                {
                    mfgItems = value;
                    RaisePropertyChanged(() => MfgItems);
                }
            }
        }

        public ObservableCollection<CenterDict> MudCategory
        {
            get { return mudCategory; }
            set
            {
                if (mudCategory != value)
                {
                    mudCategory = value;
                    RaisePropertyChanged(() => MudCategory);
                }
            }
        }

        /// <summary>
        /// 绑定当前选择的钻井液属性
        /// </summary>
        public CenterDict SelectedMudCategory
        {
            get { return selectedMudCategory; }
            set
            {
                if (selectedMudCategory != value)
                {
                    selectedMudCategory = value;
                    // A null selection stores null in MubCategoryId. The other code-syncing
                    // setters below follow the same pattern with their own field.
                    SingleWellInfo.MubCategoryId = selectedMudCategory?.DictCode;
                    RaisePropertyChanged(() => SelectedMudCategory);
                }
            }
        }

        public ObservableCollection<CenterDict> Operators
        {
            get { return operators; }
            set
            {
                if (operators != value)
                {
                    operators = value;
                    RaisePropertyChanged(() => Operators);
                }
            }
        }

        public ObservableCollection<CenterDict> RunType
        {
            get { return runType; }
            set
            {
                if (runType != value)
                {
                    runType = value;
                    RaisePropertyChanged(() => RunType);
                }
            }
        }

        /// <summary>
        /// 绑定销售业务员的集合属性
        /// </summary>
        public ObservableCollection<CenterSalesPerson> SalePersons
        {
            get { return salePersons; }
            set
            {
                if (salePersons != value)
                {
                    salePersons = value;
                    RaisePropertyChanged(() => SalePersons);
                }
            }
        }

        /// <summary>
        /// 绑定当前选择的井实体
        /// </summary>
        public CenterWellName SelectedClientWellName
        {
            get { return selectedWellName; }
            set
            {
                if (selectedWellName != value)
                {
                    selectedWellName = value;
                    // Clearing the well selection leaves WellCode, AreaCode and the coordinates on
                    // the entity untouched.
                    if (selectedWellName != null)
                    {
                        // Reads as !isEdit || (lat empty && lng empty), since && binds tighter. A
                        // new record always takes the well's coordinates. When editing with a
                        // stored latitude of 30.5, the stored values are kept even if longitude is
                        // empty; they are copied only when both are empty.
                        if (!isEdit || string.IsNullOrEmpty(SingleWellInfo.Welllat) && string.IsNullOrEmpty(SingleWellInfo.Welllng))
                        {
                            SingleWellInfo.Welllat = selectedWellName.Welllat;
                            SingleWellInfo.Welllng = selectedWellName.Welllng;
                        }
                        SingleWellInfo.WellCode = selectedWellName.WellCode;
                        SingleWellInfo.AreaCode = selectedWellName.AreaCode;
                        // A synchronous service call on the setting thread. Its result goes
                        // through the AreaInfo setter, which raises its own change.
                        AreaInfo = commonDataService.GetParentAreaList(selectedWellName.AreaCode, EAreaLevel.WorkerArea);
                    }
                    RaisePropertyChanged(() => SelectedClientWellName);
                }
            }
        }

        /// <summary>
        /// 绑定当前选择的承包商属性
        /// 设置属性的时候 同步设置数据实体的承包商数据值 方便实体的操作
        /// </summary>
        public CenterDict SelectedContractor
        {
            get { return selectedContractor; }
            set
            {
                if (selectedContractor != value)
                {
                    selectedContractor = value;
                    SingleWellInfo.ContractorId = selectedContractor?.DictCode;
                    RaisePropertyChanged(() => SelectedContractor);
                }
            }
        }

        /// <summary>
        /// 绑定当前选择的承包商类型属性
        /// 设置属性的时候 同步设置数据实体的承包商类型数据值 方便实体的操作
        /// </summary>
        public CenterDict SelectedContractorType
        {
            get { return selectedContractorType; }
            set
            {
                if (selectedContractorType != value)
                {
                    selectedContractorType = value;
                    SingleWellInfo.ContractorType = selectedContractorType?.DictCode;
                    RaisePropertyChanged(() => SelectedContractorType);
                }
            }
        }

        /// <summary>
        /// 绑定当前选择的运营商属性
        /// 设置属性的时候 同步设置数据实体的运营商数据值 方便实体的操作
        /// </summary>
        public CenterDict SelectedOperator
        {
            get { return selectedOperator; }
            set
            {
                if (selectedOperator != value)
                {
                    selectedOperator = value;
                    SingleWellInfo.OperatorId = selectedOperator?.DictCode;
                    RaisePropertyChanged(() => SelectedOperator);
                }
            }
        }

        /// <summary>
        /// 绑定当前选择的销售人员属性
        /// 设置属性的时候 同步设置数据实体的销售人员数据值 方便实体的操作
        /// </summary>
        public CenterSalesPerson SelectedSalePerson
        {
            get { return selectedSalePerson; }
            set
            {
                if (selectedSalePerson != value)
                {
                    selectedSalePerson = value;
                    // Once an enabled person is chosen, disabled people are dropped from the list.
                    // Choosing a disabled person, or clearing the selection, leaves the list as it
                    // is.
                    if (selectedSalePerson != null && selectedSalePerson.Enable)
                    {
                        if (SalePersons.Any(r => !r.Enable))
                        {
                            var items = SalePersons.Where(x => x.Enable);
                            // The filtered list still holds the selected instance, since that
                            // person is enabled, so the bound selection has a matching item after
                            // the swap.
                            SalePersons = new ObservableCollection<CenterSalesPerson>(items);
                        }
                    }
                    // Written for every selection, including a disabled person or null.
                    SingleWellInfo.SalesPersonId = selectedSalePerson?.PersonCode;
                    RaisePropertyChanged(() => SelectedSalePerson);
                }
            }
        }

        /// <summary>
        /// 绑定单井数据集合
        /// </summary>
        public ObservableCollection<ClientSingleWellDetail> SingleWellDetails
        {
            get { return singleWellDetails; }
            set
            {
                if (singleWellDetails != value)
                {
                    singleWellDetails = value;
                    RaisePropertyChanged(() => SingleWellDetails);
                }
            }
        }

        /// <summary>
        /// 绑定当前编辑或者新建的单井计划实体
        /// </summary>
        public ClientSingleWell SingleWellInfo
        {
            get { return singleWellInfo; }
            set
            {
                if (singleWellInfo != value)
                {
                    // A null value is ignored rather than stored, which keeps the field non-null.
                    // LoadData relies on this when a new-record load passes a null SingleWellInfo.
                    if (value != null)
                    {
                        singleWellInfo = value;
                        RaisePropertyChanged(() => SingleWellInfo);
                    }
                }
            }
        }

        /// <summary>
        /// 绑定井况集合属性
        /// </summary>
        public ObservableCollection<CenterDict> WellDirectioDict
        {
            get { return wellDirectioDict; }
            set
            {
                if (wellDirectioDict != value)
                {
                    wellDirectioDict = value;
                    RaisePropertyChanged(() => WellDirectioDict);
                }
            }
        }

        /// <summary>
        /// 绑定当前选择的井况属性
        /// 设置属性的时候 同步设置数据实体的井况数据值 方便实体的操作
        /// </summary>
        public CenterDict SelectedWellDirectDict
        {
            get { return selectedWellDirectDict; }
            set
            {
                if (selectedWellDirectDict != value)
                {
                    selectedWellDirectDict = value;
                    SingleWellInfo.WellDirectionId = selectedWellDirectDict?.DictCode;
                    RaisePropertyChanged(() => SelectedWellDirectDict);
                }
            }
        }

        /// <summary>
        /// 绑定井 集合类
        /// </summary>
        public ObservableCollection<CenterWellName> WellNames
        {
            get { return wellNames; }
            set
            {
                if (wellNames != value)
                {
                    wellNames = value;
                    RaisePropertyChanged(() => WellNames);
                }
            }
        }

        /// <summary>
        /// 绑定井类型集合属性
        /// </summary>
        public ObservableCollection<CenterDict> WellTypes
        {
            get { return wellType; }
            set
            {
                if (wellType != value)
                {
                    wellType = value;
                    RaisePropertyChanged(() => WellTypes);
                }
            }
        }

        /// <summary>
        /// 绑定当前选择的井类型属性
        /// 设置属性的时候 同步设置数据实体的井类型数据值 方便实体的操作
        /// </summary>
        public CenterDict SelectedWellType
        {
            get { return selecteWelType; }
            set
            {
                if (selecteWelType != value)
                {
                    selecteWelType = value;
                    SingleWellInfo.WellCategoryId = selecteWelType?.DictCode;
                    RaisePropertyChanged(() => SelectedWellType);
                }
            }
        }

        #endregion UI 全局属性

        #region 基础数据

        /// <summary>
        /// Shared bit size entries. Runs never hold these instances directly: LoadData and
        /// CheckSingleWellDetail give each run a Clone as its SelectedSizeType.
        /// </summary>
        private List<CenterSingleWellSizeDict> sizeDicts;
        private List<CenterDict> runTypes;
        private ObservableCollection<CenterDict> driverTypes;

        public List<CenterSingleWellSizeDict> SizeDicts
        {
            get { return sizeDicts; }
            set
            {
                if (sizeDicts != value)
                {
                    sizeDicts = value;
                    RaisePropertyChanged(() => SizeDicts);
                }
            }
        }

        public List<CenterDict> RunTypes
        {
            get { return runTypes; }
            set
            {
                if (runTypes != value)
                {
                    runTypes = value;
                    RaisePropertyChanged(() => RunTypes);
                }
            }
        }


        public ObservableCollection<CenterDict> DriverTypes
        {
            get { return driverTypes; }
            set
            {
                if (driverTypes != value)
                {
                    driverTypes = value;
                    RaisePropertyChanged(() => DriverTypes);
                }
            }
        }

        #region 全局监测数据

        /// <summary>
        /// Option lists for the eight bit dull fields, filled once per LoadData from the matching
        /// GetBitDull_ calls and wrapped in new collections.
        /// </summary>
        private ObservableCollection<CenterDict> bitDullListI;
        private ObservableCollection<CenterDict> bitDullListO;
        private ObservableCollection<CenterDict> bitDullListD;
        private ObservableCollection<CenterDict> bitDullListL;
        private ObservableCollection<CenterDict> bitDullListB;
        private ObservableCollection<CenterDict> bitDullListG;
        private ObservableCollection<CenterDict> bitDullListOC;
        private ObservableCollection<CenterDict> bitDullListRP;

        public ObservableCollection<CenterDict> BitDullListI
        {
            get { return bitDullListI; }
            set
            {
                if (bitDullListI != value)
                {
                    bitDullListI = value;
                    RaisePropertyChanged(() => BitDullListI);
                }
            }
        }

        public ObservableCollection<CenterDict> BitDullListO
        {
            get { return bitDullListO; }
            set
            {
                if (bitDullListO != value)
                {
                    bitDullListO = value;
                    RaisePropertyChanged(() => BitDullListO);
                }
            }
        }

        public ObservableCollection<CenterDict> BitDullListD
        {
            get { return bitDullListD; }
            set
            {
                if (bitDullListD != value)
                {
                    bitDullListD = value;
                    RaisePropertyChanged(() => BitDullListD);
                }
            }
        }

        public ObservableCollection<CenterDict> BitDullListL
        {
            get { return bitDullListL; }
            set
            {
                if (bitDullListL != value)
                {
                    bitDullListL = value;
                    RaisePropertyChanged(() => BitDullListL);
                }
            }
        }

        public ObservableCollection<CenterDict> BitDullListB
        {
            get { return bitDullListB; }
            set
            {
                if (bitDullListB != value)
                {
                    bitDullListB = value;
                    RaisePropertyChanged(() => BitDullListB);
                }
            }
        }

        public ObservableCollection<CenterDict> BitDullListG
        {
            get { return bitDullListG; }
            set
            {
                if (bitDullListG != value)
                {
                    bitDullListG = value;
                    RaisePropertyChanged(() => BitDullListG);
                }
            }
        }

        public ObservableCollection<CenterDict> BitDullListOC
        {
            get { return bitDullListOC; }
            set
            {
                if (bitDullListOC != value)
                {
                    bitDullListOC = value;
                    RaisePropertyChanged(() => BitDullListOC);
                }
            }
        }

        public ObservableCollection<CenterDict> BitDullListRP
        {
            get { return bitDullListRP; }
            set
            {
                if (bitDullListRP != value)
                {
                    bitDullListRP = value;
                    RaisePropertyChanged(() => BitDullListRP);
                }
            }
        }

        /// <summary>
        /// Unit option lists, assigned once per load in the LoadData continuation. As
        /// auto-properties they raise no change notification, and SetDefaultUnit reads them only
        /// after they are set.
        /// </summary>
        public List<CenterDict> FlowRatesUnitList { get; private set; }
        public List<CenterDict> SppsUnitList { get; private set; }
        public List<CenterDict> DhRpmsUnitList { get; private set; }
        public List<CenterDict> SurfacesUnitList { get; private set; }
        public List<CenterDict> TorquesUnitList { get; private set; }
        public List<CenterDict> WobsUnitList { get; private set; }
        public List<CenterDict> MdsUnitList { get; private set; }
        public List<CenterDict> RopsUnitList { get; private set; }
        public List<CenterDict> MwsUnitList { get; private set; }
        /// <summary>
        /// Units currently chosen for the record. SaveData copies their DictCode onto every run, so
        /// all runs of a record share one set of units.
        /// </summary>
        private CenterDict unitSpp;
        private CenterDict unitFlowRate;
        private CenterDict unitDhRpm;
        private CenterDict unitSurfaceRpm;
        private CenterDict unitTorque;
        private CenterDict unitWob;
        private CenterDict unitMd;
        private CenterDict unitRop;
        private CenterDict unitMW;

        public CenterDict UnitSpp
        {
            get { return this.unitSpp; }
            set
            {
                if (this.unitSpp != value)
                {
                    this.unitSpp = value;
                    this.RaisePropertyChanged(() => this.UnitSpp);
                }
            }
        }

        public CenterDict UnitFlowRate
        {
            get { return this.unitFlowRate; }
            set
            {
                if (this.unitFlowRate != value)
                {
                    this.unitFlowRate = value;
                    this.RaisePropertyChanged(() => this.UnitFlowRate);
                }
            }
        }

        public CenterDict UnitDhRpm
        {
            get { return this.unitDhRpm; }
            set
            {
                if (this.unitDhRpm != value)
                {
                    this.unitDhRpm = value;
                    this.RaisePropertyChanged(() => this.UnitDhRpm);
                }
            }
        }

        public CenterDict UnitSurfaceRpm
        {
            get { return this.unitSurfaceRpm; }
            set
            {
                if (this.unitSurfaceRpm != value)
                {
                    this.unitSurfaceRpm = value;
                    this.RaisePropertyChanged(() => this.UnitSurfaceRpm);
                }
            }
        }

        public CenterDict UnitTorque
        {
            get { return this.unitTorque; }
            set
            {
                if (this.unitTorque != value)
                {
                    this.unitTorque = value;
                    this.RaisePropertyChanged(() => this.UnitTorque);
                }
            }
        }

        public CenterDict UnitWob
        {
            get { return this.unitWob; }
            set
            {
                if (this.unitWob != value)
                {
                    this.unitWob = value;
                    this.RaisePropertyChanged(() => this.UnitWob);
                }
            }
        }

        public CenterDict UnitMd
        {
            get { return this.unitMd; }
            set
            {
                if (this.unitMd != value)
                {
                    this.unitMd = value;

                    // Picking an MD unit pulls the ROP unit along: the first ROP unit whose
                    // ChineseName starts with the MD unit's ChineseName. For example, MD "m"
                    // selects a ROP unit named "m/h". No match leaves UnitRop unchanged.
                    if (this.unitMd != null)
                    {
                        // The field is already assigned here. If UnitRop's setter then assigns
                        // back an MD unit that compares equal, the inequality check in this setter
                        // ends the exchange.
                        var item = this.commonDataService.GetRopUnit().FirstOrDefault(x => x.ChineseName.StartsWith(unitMd.ChineseName));
                        if (item != null)
                        {
                            this.UnitRop = item;
                        }
                    }

                    this.RaisePropertyChanged(() => this.UnitMd);
                }
            }
        }

        public CenterDict UnitRop
        {
            get { return this.unitRop; }
            set
            {
                if (this.unitRop != value)
                {
                    this.unitRop = value;

                    if (this.unitRop != null)
                    {
                        // The part of ShowName before the first '/' names the MD unit. For
                        // example, "ft/h" gives "ft", which is then matched exactly against each
                        // MD unit's ChineseName.
                        var res = this.unitRop.ShowName.Split('/');

                        if (res.Any())
                        {
                            var md = res[0];

                            if (!string.IsNullOrEmpty(md))
                            {
                                var item = this.commonDataService.GetMdUnit().FirstOrDefault(x => x.ChineseName == md);
                                if (item != null)
                                {
                                    // Mirrors UnitMd: a ROP choice also moves the MD unit when a
                                    // match is found, so both keep the same length unit.
                                    this.UnitMd = item;
                                }
                            }
                        }
                    }

                    this.RaisePropertyChanged(() => this.UnitRop);
                }
            }
        }

        public CenterDict UnitMw
        {
            get { return this.unitMW; }
            set
            {
                if (this.unitMW != value)
                {
                    this.unitMW = value;
                    this.RaisePropertyChanged(() => this.UnitMw);
                }
            }
        }

        #endregion

        #endregion 基础数据

        #endregion Properties

        #region Common Methods

        #region 核心 核心实现

        #region  ViewModel Public Methods

        /// <summary>
        /// 加载个数据方法
        /// </summary>
        /// <param name="sysNo"></param>
        public void LoadData(int? sysNo = null)
        {
            // Selections and the entity are cleared first, so everything shown afterwards comes
            // from this load.
            ResetData();
            // Set before the background task starts, so the SelectedClientWellName call made later
            // in the continuation already sees the right mode.
            isEdit = sysNo == null ? false : true;

            //异步加载 Config List
            Task.Factory.StartNew(() =>
            {
                // All service calls run in this task, off the UI thread. It only fills a
                // SingleWellTaskResult, and nothing bound is touched until the continuation.
                var wellService = Utility.CreateInstance<CenterWellNameService>();
                SingleWellTaskResult singleWellTaskResult = new SingleWellTaskResult();
                singleWellTaskResult.OperatorsItems = commonDataService.GetOperatorList();//运营商下拉列表
                singleWellTaskResult.WellDirectio = commonDataService.GetWellDirectioDict();//井况下拉列表
                singleWellTaskResult.WellOptions = commonDataService.GetWellOptionsDict();//井类型下拉列表
                singleWellTaskResult.Mudtypes = commonDataService.GetMudCategoryDict();//钻井液下拉列表
                singleWellTaskResult.Contractors = commonDataService.GetContractorDict();//承包商下拉列表
                singleWellTaskResult.ContractorTypeItems = commonDataService.GetContractorType();//承包商类型下拉列表
                singleWellTaskResult.Runtype = commonDataService.GetRunType();//运行模式下拉列表
                singleWellTaskResult.Drivetypecompanyitems = commonDataService.GetDriveTypeCompanys();
                singleWellTaskResult.SizeDicts = commonDataService.GetCenterBitSize();

                singleWellTaskResult.MfgList = commonDataService.GetMfgList(); //制造商
                singleWellTaskResult.DriverTypeItems = commonDataService.GetDriveTypeList();

                singleWellTaskResult.BitDullListB = commonDataService.GetBitDull_BList();
                singleWellTaskResult.BitDullListD = commonDataService.GetBitDull_DList();
                singleWellTaskResult.BitDullListG = commonDataService.GetBitDull_GList();
                singleWellTaskResult.BitDullListI = commonDataService.GetBitDull_IList();
                singleWellTaskResult.BitDullListL = commonDataService.GetBitDull_LList();
                singleWellTaskResult.BitDullListO = commonDataService.GetBitDull_OList();
                singleWellTaskResult.BitDullListOC = commonDataService.GetBitDull_OCList();
                singleWellTaskResult.BitDullListRP = commonDataService.GetBitDull_RPList();
                // The run type list is fetched a second time to fill RunTypes as a plain List.
                // Runtype feeds the RunType collection.
                singleWellTaskResult.RunTypeList = commonDataService.GetRunType();

                singleWellTaskResult.FlowRatesUnitList = commonDataService.GetFlowRateUnit();
                singleWellTaskResult.SppsUnitList = commonDataService.GetSppUnit();
                singleWellTaskResult.DhRpmsUnitList = commonDataService.GetDhRpmUnit();
                singleWellTaskResult.SurfacesUnitList = commonDataService.GetSurfaceRpmUnit();
                singleWellTaskResult.TorquesUnitList = commonDataService.GetTorqueUnit();
                singleWellTaskResult.WobsUnitList = commonDataService.GetWobUnit();
                singleWellTaskResult.MdsUnitList = commonDataService.GetMdUnit();
                singleWellTaskResult.RopsUnitList = commonDataService.GetRopUnit();
                singleWellTaskResult.MwsUnitList = commonDataService.GetMWUnit();

                // In edit mode the stored record, its runs, its area, the well list and the sales
                // people are added to the result.
                if (sysNo != null)
                {
                    #region 编辑状态 加载一对多的数据
                    // Loaded first because the next three calls read its AreaCode, WellCode and
                    // SalesPersonId.
                    singleWellTaskResult.SingleWellInfo = singleWellService.LoadSingWellBySysNo(sysNo.Value);//获取绑定实体

                    // Only runs with Valid status come back, and they have already passed through
                    // ToShowEntity.
                    singleWellTaskResult.SingleWellDetails = LoadSingleDetailsByWellSysno(sysNo.Value);//获取单井数据
                    singleWellTaskResult.AreaInfo = commonDataService.GetParentAreaList(singleWellTaskResult.SingleWellInfo.AreaCode, EAreaLevel.WorkerArea);
                    singleWellTaskResult.WelItems = wellService.GetNoUserWellList(singleWellTaskResult.SingleWellInfo.WellCode);
                    // Queries with Enable = true plus OrPersonCode set to the stored sales person
                    // id. A new record queries with Enable = true only.
                    singleWellTaskResult.SalePersonItems = commonDataService.GetCenterSalesPersonList(new QF_CenterSalesPerson()
                    {
                        OrPersonCode = singleWellTaskResult.SingleWellInfo.SalesPersonId,
                        Enable = true
                    });
                    #endregion
                }
                else
                {
                    singleWellTaskResult.WelItems = wellService.GetNoUserWellList("");
                    singleWellTaskResult.SalePersonItems = commonDataService.GetCenterSalesPersonList(new QF_CenterSalesPerson()
                    {
                        Enable = true
                    });
                }
                return singleWellTaskResult;  //数据都加载完
            }).ContinueWith((ret) =>
            {
                #region 赋值
                // The continuation runs on the context captured by
                // FromCurrentSynchronizationContext. LoadData therefore has to be called from the
                // UI thread for these assignments to run there.
                var result = ret.Result;
                if (result != null)
                {
                    // Each list is wrapped in a new collection, so the setter sees a different
                    // instance and raises its change notification.
                    WellNames = new ObservableCollection<CenterWellName>(result.WelItems);

                    Operators = new ObservableCollection<CenterDict>(result.OperatorsItems);
                    WellDirectioDict = new ObservableCollection<CenterDict>(result.WellDirectio);
                    WellTypes = new ObservableCollection<CenterDict>(result.WellOptions);
                    MudCategory = new ObservableCollection<CenterDict>(result.Mudtypes);
                    Contractor = new ObservableCollection<CenterDict>(result.Contractors);
                    ContractorTypes = new ObservableCollection<CenterDict>(result.ContractorTypeItems);
                    SalePersons = new ObservableCollection<CenterSalesPerson>(result.SalePersonItems);

                    RunType = new ObservableCollection<CenterDict>(result.Runtype);
                    Drivetypecompanys = new ObservableCollection<CenterDict>(result.Drivetypecompanyitems);
                    SizeDicts = result.SizeDicts;

                    MfgItems = new ObservableCollection<CenterDict>(result.MfgList);
                    RunTypes = result.RunTypeList;
                    DriverTypes = new ObservableCollection<CenterDict>(result.DriverTypeItems);
                    this.BitDullListB = new ObservableCollection<CenterDict>(result.BitDullListB);
                    this.BitDullListD = new ObservableCollection<CenterDict>(result.BitDullListD);
                    this.BitDullListG = new ObservableCollection<CenterDict>(result.BitDullListG);
                    this.BitDullListI = new ObservableCollection<CenterDict>(result.BitDullListI);
                    this.BitDullListL = new ObservableCollection<CenterDict>(result.BitDullListL);
                    this.BitDullListO = new ObservableCollection<CenterDict>(result.BitDullListO);
                    this.BitDullListOC = new ObservableCollection<CenterDict>(result.BitDullListOC);
                    this.BitDullListRP = new ObservableCollection<CenterDict>(result.BitDullListRP);

                    FlowRatesUnitList = result.FlowRatesUnitList;
                    SppsUnitList = result.SppsUnitList;
                    DhRpmsUnitList = result.DhRpmsUnitList;
                    SurfacesUnitList = result.SurfacesUnitList;
                    TorquesUnitList = result.TorquesUnitList;
                    WobsUnitList = result.WobsUnitList;
                    MdsUnitList = result.MdsUnitList;
                    RopsUnitList = result.RopsUnitList;
                    MwsUnitList = result.MwsUnitList;

                    // In new mode result.SingleWellInfo is null and the setter ignores it. The
                    // entity left by ResetData stays until it is replaced below.
                    SingleWellInfo = result.SingleWellInfo;
                    // Set only in edit mode, and the sequence may still be empty.
                    if (result.SingleWellDetails != null)
                    {
                        this.SingleWellDetails = new ObservableCollection<ClientSingleWellDetail>(result.SingleWellDetails);
                        if (this.SingleWellDetails != null && this.SingleWellDetails.Any())
                        {
                            // Size type is fixed only when no stored run is Fail.
                            // The current size type comes from the first run.
                            var allow = this.SingleWellDetails.All(x => x.AuditStatus != EAuditStatus.Fail);
                            this.SingleWellInfo.FixSizeType = allow;

                            this.SingleWellInfo.CurrentBitSizeType = this.SingleWellDetails.FirstOrDefault().BitSizeType;

                            foreach (ClientSingleWellDetail detail in this.SingleWellDetails)
                            {
                                // Each run gets its own clone of the size entry that matches its
                                // BitSize, so edits through one run's SelectedSizeType leave
                                // SizeDicts and other runs alone. A BitSize with no entry leaves
                                // the run as loaded.
                                CenterSingleWellSizeDict singleWellSizeDict = (CenterSingleWellSizeDict)this.SizeDicts.FirstOrDefault(x => x.DictCode == detail.BitSize)?.Clone();
                                if (singleWellSizeDict != null)
                                {
                                    detail.SelectedSizeType = singleWellSizeDict;
                                    detail.BitSize = singleWellSizeDict.DictCode;
                                }
                                // Called for every run, whether or not a size entry matched.
                                detail.ToShowEntity();
                            }
                        }
                    }

                    // Edit mode reselects the stored values only after the lists above are in
                    // place, because InitEditData searches them.
                    if (sysNo != null)
                    {
                        // Taken from the load result. Selecting the well in InitEditData looks the
                        // area up again from the well's AreaCode.
                        AreaInfo = result.AreaInfo;
                        // SingleWellInfo was set above, so the Selected setters run here write the
                        // same codes back into the loaded entity.
                        InitEditData();
                        // Units come from the first stored run. With no runs, FirstOrDefault
                        // passes null and the default units are used.
                        SetDefaultUnit(this.SingleWellDetails.FirstOrDefault());
                    }
                    else
                    {
                        // New mode gets the default units, then a fresh entity and an empty run
                        // list.
                        SetDefaultUnit();
                        SingleWellInfo = new ClientSingleWell();
                        this.SingleWellDetails = new ObservableCollection<ClientSingleWellDetail>();
                    }
                }
                // Hides the default page once the load finishes, including when result is null.
                Messenger.Default.Send(Visibility.Hidden, StringKey.ShowDefaultPage);
                #endregion

            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// 编辑/新建 数据加载
        /// </summary>
        private void InitEditData()
        {
            if (SingleWellInfo == null)
            {
                return;
            }
            // Each selection is found by matching the stored code in the freshly loaded list. A
            // code with no entry yields null, and because ResetData left the selection null the
            // setter skips, so the stored code stays on the entity.
            SelectedClientWellName = WellNames.FirstOrDefault(x => x.WellCode == SingleWellInfo.WellCode);
            SelectedWellType = WellTypes.FirstOrDefault(x => x.DictCode == SingleWellInfo.WellCategoryId);
            SelectedWellDirectDict = WellDirectioDict.FirstOrDefault(x => x.DictCode == SingleWellInfo.WellDirectionId);
            SelectedContractorType = ContractorTypes.FirstOrDefault(x => x.DictCode == SingleWellInfo.ContractorType);
            SelectedOperator = Operators.FirstOrDefault(x => x.DictCode == SingleWellInfo.OperatorId);
            SelectedContractor =
                Contractor.FirstOrDefault(x => x.DictCode == SingleWellInfo.ContractorId);
            SelectedSalePerson =
                SalePersons.FirstOrDefault(x => x.PersonCode == SingleWellInfo.SalesPersonId);
            // Sales person is matched by PersonCode rather than DictCode, against the list loaded
            // with the stored person's code.
            SelectedMudCategory = MudCategory.FirstOrDefault(x => x.DictCode == SingleWellInfo.MubCategoryId);
        }

        /// <summary>
        /// 设置默认单位
        /// </summary>
        /// <param name="detail"></param>
        private void SetDefaultUnit(ClientSingleWellDetail detail = null)
        {
            // Reads the unit lists set by the LoadData continuation. Called before they are
            // assigned, these would be null.
            var flowsItem = this.FlowRatesUnitList;
            var sppsItem = this.SppsUnitList;
            var dhRpmsItem = this.DhRpmsUnitList;
            var surfacesItem = this.SurfacesUnitList;
            var torquesItem = this.TorquesUnitList;
            var wobsItem = this.WobsUnitList;
            var mdsItem = this.MdsUnitList;
            var ropsItems = this.RopsUnitList;
            var mwItem = this.MwsUnitList;

            // With a run, each unit is the list entry matching the code stored on that run,
            // falling back to the entry flagged IsDefaultValue. Either lookup may yield null.
            if (detail != null)
            {
                var flowRet = flowsItem.FirstOrDefault(x => x.DictCode == detail.FlowRateUnit);
                if (flowRet == null)
                {
                    flowRet = flowsItem.FirstOrDefault(x => x.IsDefaultValue);
                }
                this.UnitFlowRate = flowRet;


                var sppRet = sppsItem.FirstOrDefault(x => x.DictCode == detail.SppUnit);
                if (sppRet == null)
                {
                    sppRet = sppsItem.FirstOrDefault(x => x.IsDefaultValue);
                }
                this.UnitSpp = sppRet;

                var dhRpmsRet = dhRpmsItem.FirstOrDefault(x => x.DictCode == detail.DhRpmUnit);
                if (dhRpmsRet == null)
                {
                    dhRpmsRet = dhRpmsItem.FirstOrDefault(x => x.IsDefaultValue);
                }
                this.UnitDhRpm = dhRpmsRet;

                var surfacesRet = surfacesItem.FirstOrDefault(x => x.DictCode == detail.SurfaceRpmUnit);
                if (surfacesRet == null)
                {
                    surfacesRet = surfacesItem.FirstOrDefault(x => x.IsDefaultValue);
                }
                this.UnitSurfaceRpm = surfacesRet;

                var torquesRet = torquesItem.FirstOrDefault(x => x.DictCode == detail.TorqueUnit);
                if (torquesRet == null)
                {
                    torquesRet = torquesItem.FirstOrDefault(x => x.IsDefaultValue);
                }
                this.UnitTorque = torquesRet;

                var wobsRet = wobsItem.FirstOrDefault(x => x.DictCode == detail.WobUnit);
                if (wobsRet == null)
                {
                    wobsRet = wobsItem.FirstOrDefault(x => x.IsDefaultValue);
                }
                this.UnitWob = wobsRet;

                var mdsRet = mdsItem.FirstOrDefault(x => x.DictCode == detail.MDUnit);
                if (mdsRet == null)
                {
                    mdsRet = mdsItem.FirstOrDefault(x => x.IsDefaultValue);
                }
                // UnitMd is set before UnitRop. Its setter may derive a ROP unit, and the
                // assignment below then overwrites that with ropsRet.
                this.UnitMd = mdsRet;

                var ropsRet = ropsItems.FirstOrDefault(x => x.DictCode == detail.RopUnit);
                if (ropsRet == null)
                {
                    ropsRet = ropsItems.FirstOrDefault(x => x.IsDefaultValue);
                }
                this.UnitRop = ropsRet;

                var mwRet = mwItem.FirstOrDefault(x => x.DictCode == detail.MWUnit);
                if (mwRet == null)
                {
                    mwRet = mwItem.FirstOrDefault(x => x.IsDefaultValue);
                }
                this.UnitMw = mwRet;
            }
            else
            {
                // Without a run, each unit is the default entry or, failing that, the first entry.
                // An empty list gives null.
                this.UnitFlowRate = flowsItem.FirstOrDefault(x => x.IsDefaultValue) ?? flowsItem.FirstOrDefault();
                this.UnitSpp = sppsItem.FirstOrDefault(x => x.IsDefaultValue) ?? sppsItem.FirstOrDefault();
                this.UnitDhRpm = dhRpmsItem.FirstOrDefault(x => x.IsDefaultValue) ?? dhRpmsItem.FirstOrDefault();
                this.UnitSurfaceRpm = surfacesItem.FirstOrDefault(x => x.IsDefaultValue) ?? surfacesItem.FirstOrDefault();
                this.UnitTorque = torquesItem.FirstOrDefault(x => x.IsDefaultValue) ?? torquesItem.FirstOrDefault();
                this.UnitWob = wobsItem.FirstOrDefault(x => x.IsDefaultValue) ?? wobsItem.FirstOrDefault();
                // Same order as above: UnitMd first, then UnitRop replaces whatever ROP unit the
                // MD setter chose.
                this.UnitMd = mdsItem.FirstOrDefault(x => x.IsDefaultValue) ?? mdsItem.FirstOrDefault();
                this.UnitRop = ropsItems.FirstOrDefault(x => x.IsDefaultValue) ?? ropsItems.FirstOrDefault();
                this.UnitMw = mwItem.FirstOrDefault(x => x.IsDefaultValue) ?? mwItem.FirstOrDefault();
            }

        }

        #endregion  ViewModel Public Methods

        #region   private methods

        #region 消息通知

        /// <summary>
        /// Handlers are registered against this instance with string tokens, so only messages sent
        /// with the same token reach them.
        /// </summary>
        private void RegisterMessage()
        {
            //语言更改消息通知  改变原始数据
            Messenger.Default.Register<ELanguage>(this, StringKey.ChangedLanguage, language =>
            {
                // A language change reloads the lookups as a new record. LoadData(null) begins
                // with ResetData, so an unsaved edit or a loaded record is dropped.
                LoadData(null);
            });

            //删除钻头数据
            Messenger.Default.Register<ClientSingleWellDetail>(this, StringKey.DeleteDetailBySysno, item =>
            {
                // The handler drops DeleteDetail's result.
                DeleteDetail(item);
            });

            //获取选中单位
            Messenger.Default.Register<UnitTypeInfo>(this, StringKey.SelectedUnitType, item =>
            {
                // Routes a unit picked elsewhere to the matching Unit property by its dictionary
                // type.
                GetSelectedUnit(item);
            });

            Messenger.Default.Register<EBitSizeType>(this, StringKey.CheckSizeType, sizeType =>
            {
                // The record's current size type is updated before the runs are converted, so both
                // agree after the message.
                this.SingleWellInfo.CurrentBitSizeType = sizeType;
                this.CheckSingleWellDetail(sizeType);
            });
        }

        /// <summary>
        /// 选择不同钻井尺寸段刷新钻井尺寸
        /// </summary>
        /// <param name="sizeType"></param>
        private void CheckSingleWellDetail(EBitSizeType sizeType)
        {
            // Fail runs, and runs already of the chosen type, keep their size.
            var filterItem = this.SingleWellDetails.Where(x => x.AuditStatus != EAuditStatus.Fail && x.BitSizeType != sizeType);
            // Where never returns null, so only Any decides whether there is work. For example,
            // switching to type Y with runs of type X (not Fail), Y, and X (Fail) updates only the
            // first run.
            if (filterItem != null && filterItem.Any())
            {
                foreach (var detail in filterItem)
                {
                    // Looked up by BitSize, which the grid's size editor sets (SelectedSizeType is set
                    // only on load and paste), so the run gets a fresh clone of the shared entry. A
                    // run with no size keeps its type.
                    CenterSingleWellSizeDict singleWellSizeDict = this.SizeDicts.FirstOrDefault(x => x.DictCode == detail.BitSize);
                    if (singleWellSizeDict != null)
                    {
                        // BitSize is given back the code it already held. What changes is the size
                        // type and a fresh clone.
                        detail.BitSize = singleWellSizeDict.DictCode;
                        detail.BitSizeType = sizeType;
                        detail.SelectedSizeType = (CenterSingleWellSizeDict)singleWellSizeDict.Clone();
                    }
                }
            }
        }

        /// <summary>
        /// 获取当前选中单位
        /// </summary>
        /// <param name="item"></param>
        private void GetSelectedUnit(UnitTypeInfo item)
        {
            // Types not listed fall through and change nothing.
            ECenterDictType type = item.UnitType;
            if (type == ECenterDictType.FlowRateUnit)
            {
                this.UnitFlowRate = item.Data;
            }
            else if (type == ECenterDictType.DhRpmUnit)
            {
                this.UnitDhRpm = item.Data;
            }
            else if (type == ECenterDictType.SppUnit)
            {
                this.UnitSpp = item.Data;
            }
            else if (type == ECenterDictType.SurfaceRpmUnit)
            {
                this.UnitSurfaceRpm = item.Data;
            }
            else if (type == ECenterDictType.TorqueUnit)
            {
                this.UnitTorque = item.Data;
            }
            else if (type == ECenterDictType.WobUnit)
            {
                this.UnitWob = item.Data;
            }
            else if (type == ECenterDictType.MdInUnit)
            {
                // The UnitMd setter may already have picked a ROP unit by ChineseName. This second
                // lookup, by ShowName containment in RopsUnitList, replaces it when it finds one;
                // for example, MD ShowName "ft" matches ROP ShowName "ft/h".
                this.UnitMd = item.Data;

                var ropUnits = this.RopsUnitList.FirstOrDefault(x => x.ShowName.Contains(item.Data.ShowName));
                if (ropUnits != null)
                {
                    this.UnitRop = ropUnits;
                }
                
            }
            else if (type == ECenterDictType.RopUnit)
            {
                this.UnitRop = item.Data;
            }
            else if (type == ECenterDictType.MWUnit)
            {
                this.UnitMw = item.Data;
            }
        }

        #endregion 消息通知

        // only created 界面使用
        internal void ResetData()
        {
            // 编辑/新建 数据清空
            BtnExecuteStatus = ExecuteStatus.Defalut;
            // The status reset to Defalut just above lets the Yes command run again. Setting a
            // selection to null runs its setter, which writes null codes into the outgoing entity;
            // SelectedClientWellName only clears the selection.
            SelectedClientWellName = null;
            SelectedContractor = null;
            SelectedContractorType = null;
            SelectedOperator = null;
            SelectedSalePerson = null;
            // Replaced before the last three selections are cleared, so those setters write null
            // into the new entity.
            SingleWellInfo = new ClientSingleWell();
            AreaInfo = null;
            SingleWellDetails = new ObservableCollection<ClientSingleWellDetail>();
            SelectedWellType = null;
            SelectedWellDirectDict = null;
            SelectedMudCategory = null;
        }

        #endregion private methods

        /// <summary>
        /// 保存单井信息的实现
        /// </summary>
        /// <returns></returns>
        internal bool SaveData()
        {
            // DetailCount is updated even when validation then fails.
            this.SingleWellInfo.DetailCount = this.SingleWellDetails.Count;
            // Validation shows its own message and leaves the status untouched when it fails.
            bool checkRetValue = CheckSingleWell();
            if (!checkRetValue)
            {
                return checkRetValue;
            }

            // From here the Yes command ignores clicks until the status becomes Complated below.
            BtnExecuteStatus = ExecuteStatus.Doing;

            // Stays true when no runs are saved, so the result then depends on the record save
            // alone.
            bool saveDetailSingleWell = true;


            //解决保存分支和重新上传水线的做法
            //如果Aduit存在且存在一部分的详情 那么整单就是新增
            if (this.SingleWellInfo.AuditStatus == EAuditStatus.Fail)
            {
                // A failed record with at least one new run (SysNo 0 or below) is queued for
                // upload again and its auditor is blanked.
                if (this.SingleWellDetails != null)
                {
                    //如果发生详情新增的情况
                    if (this.SingleWellDetails.Any(r => r.SysNo <= 0))
                    {
                        this.SingleWellInfo.UploadStatus = EUploadStatus.WaitUpload;
                        //解决审核不通过的重新上传
                        this.SingleWellInfo.Auditor = "";
                    }
                }
            }

            // Coordinates go back to the well master only when both are present. CheckSingleWell
            // has already rounded them and made sure SelectedClientWellName is set.
            if (!string.IsNullOrEmpty(this.SingleWellInfo.Welllat) && !string.IsNullOrEmpty(this.SingleWellInfo.Welllng))
            {
                var service = Utility.CreateInstance<CenterWellNameService>();
                var item = new CenterWellName()
                {
                    SysNo = this.SelectedClientWellName.SysNo,
                    Welllat = this.SingleWellInfo.Welllat,
                    Welllng = this.SingleWellInfo.Welllng
                };
                // Runs before the record save, so the well's coordinates are updated even if
                // SaveSingleWell later returns false.
                service.UpdateWelllatAndLng(item);
            }

            // A Fail record is reset to WaitSubmit and sent back to WaitUpload on save.
            if (this.SingleWellInfo.AuditStatus == EAuditStatus.Fail)
            {
                this.SingleWellInfo.AuditStatus = EAuditStatus.WaitSubmit;
                this.SingleWellInfo.UploadStatus = EUploadStatus.WaitUpload;
            }

            // Any Fail, WaitSubmit or new run also puts the whole record back to WaitUpload.
            if (this.SingleWellDetails.Any(r => r.AuditStatus == EAuditStatus.Fail || r.AuditStatus == EAuditStatus.WaitSubmit || r.SysNo <= 0))
            {
                this.SingleWellInfo.UploadStatus = EUploadStatus.WaitUpload;
            }

            // The center's feedback message is cleared on every save, here for the record and
            // below for each run.
            this.SingleWellInfo.CenterBackMsg = string.Empty;
            //调用单井保存
            bool retValue = this.singleWellService.SaveSingleWell(SingleWellInfo);

            #region 解决明细编辑状态的上传状态
            // The runs are saved only once the record is, so they never point at an unsaved record.
            if (retValue && this.SingleWellDetails != null
                && this.SingleWellDetails.Any())
            {
                foreach (var detail in this.SingleWellDetails)
                {
                    // Every run gets the record's current units, so a unit changed on the form
                    // applies to all runs at once. A null unit writes null.
                    detail.DhRpmUnit = UnitDhRpm?.DictCode;
                    detail.FlowRateUnit = UnitFlowRate?.DictCode;
                    detail.SppUnit = UnitSpp?.DictCode;
                    detail.SurfaceRpmUnit = UnitSurfaceRpm?.DictCode;
                    detail.TorqueUnit = UnitTorque?.DictCode;
                    detail.WobUnit = UnitWob?.DictCode;
                    detail.RopUnit = UnitRop?.DictCode;
                    detail.MDUnit = UnitMd?.DictCode;
                    detail.MWUnit = UnitMw?.DictCode;

                    detail.CenterBackMsg = string.Empty;
                    // Failed runs go back to WaitSubmit, matching what was done for the record
                    // above.
                    if (detail.AuditStatus == EAuditStatus.Fail)
                    {
                        detail.AuditStatus = EAuditStatus.WaitSubmit;
                    }

                    // Read after SaveSingleWell returns, so each run carries whatever SysNo the
                    // record has once saved.
                    detail.SingleWellSysNo = this.SingleWellInfo.SysNo;
                    // Each run passes through ToDbEntity after all its fields are set and before
                    // SaveUpdateDetails receives the list.
                    detail.ToDbEntity();
                }

                //调用保存单井数据
                saveDetailSingleWell = this.detailService.SaveUpdateDetails(this.SingleWellDetails);
            }

            #endregion


            // The status becomes Complated even when a save call returned false. The return value
            // below carries the outcome.
            BtnExecuteStatus = ExecuteStatus.Complated;  //执行成功才可以关闭页面

            // A non-short-circuit &. The detail save has already run if the record saved, and both
            // results must be true.
            return retValue & saveDetailSingleWell;
        }

        /// <summary>
        /// 校验单井数据
        /// </summary>
        /// <returns></returns>
        private bool CheckSingleWell()
        {
            // Checks run in a fixed order and stop at the first failure, each with its own
            // message. The order is well, longitude, latitude, start drill time, well type, well
            // direction, contractor type, operator, contractor, sales person, then the runs.
            if (SelectedClientWellName == null)
            {
                ClientHelper.ShowInfoMessageBox(ShowMessageKey.SingleWell_Empty);
                return false;
            }
            // Empty coordinates are allowed. A non-empty one must pass the range check and is then
            // rewritten rounded to six decimals; for example, 116.12345678 becomes 116.123457.
            if (!string.IsNullOrEmpty(this.SingleWellInfo.Welllng))
            {
                var result = FiledValidateHelper.IsLongitude(SingleWellInfo.Welllng);
                if (!result)
                {
                    ClientHelper.ShowInfoMessageBox(ShowMessageKey.SingleWell_LONGITUDE);
                    return false;
                }
                else
                {
                    decimal welllngDecimal;
                    if (decimal.TryParse(this.SingleWellInfo.Welllng, out welllngDecimal))
                    {
                        // Math.Round on a decimal rounds a midpoint to even, so 0.1234565 becomes
                        // 0.123456. The formatted text replaces what the user typed.
                        this.SingleWellInfo.Welllng = Math.Round(welllngDecimal, 6).ToString();
                    }
                }
            }
            if (!string.IsNullOrEmpty(SingleWellInfo.Welllat))
            {
                var result = FiledValidateHelper.IsLatitude(SingleWellInfo.Welllat);
                if (!result)
                {
                    ClientHelper.ShowInfoMessageBox(ShowMessageKey.SingleWell_LATITUDE);
                    return false;
                }
                else
                {
                    decimal welllngDecimal;
                    if (decimal.TryParse(this.SingleWellInfo.Welllat, out welllngDecimal))
                    {
                        this.SingleWellInfo.Welllat = Math.Round(welllngDecimal, 6).ToString();
                    }
                }
            }
            if (SingleWellInfo.StartDrillTime == null)
            {
                ClientHelper.ShowInfoMessageBox(ShowMessageKey.SingleWell_SPUDDATE);
                return false;
            }
            if (SelectedWellType == null)
            {
                ClientHelper.ShowInfoMessageBox(ShowMessageKey.SingleWell_WellType);
                return false;
            }
            if (SelectedWellDirectDict == null)
            {
                ClientHelper.ShowInfoMessageBox(ShowMessageKey.SingleWell_WellDirectDict);
                return false;
            }

            if (SelectedContractorType == null)
            {
                ClientHelper.ShowInfoMessageBox(ShowMessageKey.SingleWell_ContractorType);
                return false;
            }
            if (SelectedOperator == null)
            {
                ClientHelper.ShowInfoMessageBox(ShowMessageKey.SingleWell_Operator);
                return false;
            }
            if (SelectedContractor == null)
            {
                ClientHelper.ShowInfoMessageBox(ShowMessageKey.SingleWell_Contractor);
                return false;
            }
            if (SelectedSalePerson == null)
            {
                ClientHelper.ShowInfoMessageBox(ShowMessageKey.SingleWell_SalePerson);
                return false;
            }
            // An empty run list is rejected, so at least one run is needed to save.
            if (SingleWellDetails != null)
            {
                if (!SingleWellDetails.Any())
                {
                    ClientHelper.ShowInfoMessageBox(ShowMessageKey.SingleWell_DetailEmpty);
                    return false;
                }
            }

            // Unlike the checks above, the run loop does not stop at a failure. Every run is
            // checked, and the message shown comes from the last failing check, whether on a later
            // run or a later check of the same run.
            var checkDetailService = Utility.CreateInstance<CenterFiledRuleService>();
            bool success = true;
            string resultMessage = string.Empty;
            // Count is read once, and the list is not changed inside the loop.
            int cnt = SingleWellDetails.Count;
            for (int i = 0; i < cnt; i++)
            {
                var detail = SingleWellDetails[i];
                var ret = checkDetailService.FiledValidate(detail);
                if (!ret.IsSuccess)
                {
                    var value = ClientHelper.GetResourceValue(ret.MessageKey);
                    var vals = ret.ExtendMessages.ToList();
                    // The one-based run number goes first, so the resource text's {0} is the run
                    // and the validator's extra values follow. For example, a failure on the third
                    // run gives {0} = 3.
                    vals.Insert(0, i + 1);
                    resultMessage = string.Format(value, vals.ToArray());
                    success = false;
                }
                // Depth out must not be less than depth in. The check is skipped when either value
                // converts to null.
                var tvdOut = ConvertHelper.ToDecimal(detail.TVDOut);
                var tvdIn = ConvertHelper.ToDecimal(detail.TVDIn);
                if (tvdOut < tvdIn && tvdOut != null && tvdIn != null)
                {
                    success = false;
                    resultMessage = string.Format(ClientHelper.GetResourceValue(ShowMessageKey.SingleWell_DetailFiledTVDOut), i + 1);
                }
                var mdOut = ConvertHelper.ToDecimal(detail.MDOut);
                var mdIn = ConvertHelper.ToDecimal(detail.MDIn);
                // The same rule for measured depth, checked after TVD, so when both fail on one
                // run the MD message is the one kept.
                if (mdOut < mdIn && mdOut != null && mdIn != null)
                {
                    success = false;
                    resultMessage = string.Format(ClientHelper.GetResourceValue(ShowMessageKey.SingleWell_DetailFiledMDOut), i + 1);
                }
            }
            if (!success)
            {
                ClientHelper.ShowInfoMessageBox(resultMessage);
                return false;
            }

            return true;
        }

        /// <summary>
        /// 删除钻头实现方法
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        private bool DeleteDetail(ClientSingleWellDetail item)
        {
            // Fail runs are never deleted.
            if (item.AuditStatus == EAuditStatus.Fail)
            {
                return false;
            }
            // The stored run is deleted first. The form's list loses the run only when that call
            // reports success, so the two stay in step.
            var result = this.detailService.Delete(item);
            if (result)
            {
                this.SingleWellDetails.Remove(item);
            }
            return result;
        }

        /// <summary>
        /// 根据单井编号加载钻头数据
        /// </summary>
        /// <param name="wellSysno"></param>
        /// <returns></returns>
        private IEnumerable<ClientSingleWellDetail> LoadSingleDetailsByWellSysno(int wellSysno)
        {
            var service = Utility.CreateInstance<ClientSingleWellDetailService>();
            // Only runs with Valid status for this well are loaded.
            var detailQfEntity = new QF_ClientSingleWellDetail() { SingleWellSysNo = wellSysno, Status = EStatus.Valid };
            // Only runs of this well with Valid status are queried. A null or empty result is
            // returned as it is, and LoadData checks for null.
            var items = service.QueryData(detailQfEntity);
            if (items != null && items.Any())
            {
                foreach (var item in items)
                {
                    // Each loaded run passes through ToShowEntity before it is returned.
                    item.ToShowEntity();
                }
            }
            return items;
        }

        /// <summary>
        /// 根据名称获取单位DictCode
        /// </summary>
        /// <param name="cellValue"></param>
        /// <param name="items"></param>
        /// <param name="getObj"></param>
        /// <returns></returns>
        public CellData GetCodeByName(string cellValue, List<CenterDict> items, bool getObj = false)
        {
            // Maps a cell's text to dictionary codes by matching, ignoring case, any of
            // ChineseName, EnglishName or SimpleName.
            CellData data = new CellData();
            var newValue = cellValue;
            if (getObj)
            {
                List<string> cusList = new List<string>();
                // Only one separator is used: a comma if present, otherwise a semicolon. For
                // example, "A,B;C" splits into "A" and "B;C".
                if (cellValue.Contains(','))
                {
                    cusList = cellValue.Split(',').ToList();
                }
                else if (cellValue.Contains(';'))
                {
                    cusList = cellValue.Split(';').ToList();
                }
                else
                {
                    cusList.Add(cellValue);
                }
                List<string> vals = new List<string>();
                cusList.ForEach((x) =>
                {
                    // Unmatched parts are skipped, so LOC can be shorter than the input or empty.
                    var t = items.FirstOrDefault(a => a.ChineseName.Equals(x, StringComparison.OrdinalIgnoreCase)
                                                || a.EnglishName.Equals(x, StringComparison.OrdinalIgnoreCase)
                                                || a.SimpleName.Equals(x, StringComparison.OrdinalIgnoreCase));
                    if (t != null)
                    {
                        vals.Add(t.DictCode);
                    }
                });
                // In list mode the codes go to LOC and CellValue is emptied.
                data.LOC = vals;
                newValue = string.Empty;
            }
            else
            {
                var data2 = items.FirstOrDefault(a => a.ChineseName.Equals(cellValue, StringComparison.OrdinalIgnoreCase)
                                                      || a.EnglishName.Equals(cellValue, StringComparison.OrdinalIgnoreCase)
                                                      || a.SimpleName.Equals(cellValue, StringComparison.OrdinalIgnoreCase));
                // In single mode CellValue becomes the matched code, or empty when nothing
                // matches.
                newValue = data2 == null ? string.Empty : data2.DictCode;
            }
            data.CellValue = newValue;
            return data;
        }

        #endregion 核心 核心实现

        #endregion Common Methods
    }
}
