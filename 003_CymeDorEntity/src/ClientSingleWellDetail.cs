/*
 * Holds one bit run of a single well as a bindable record. Each setter stores its value and raises
 * a property-change notification only when the value actually differs. A few setters feed derived
 * fields: setting MDIn or MDOut recomputes Interval through CalMd, and the Interval setter (like
 * the Hours setter) then recomputes Rop through CalRop, so one depth edit updates both figures.
 * BitDullL and BitDullOC exist twice, as comma-joined strings and as object collections;
 * ToShowEntity fills the collections from the strings and ToDbEntity writes them back. Two field
 * initializers read GlobalUser.CurrentUser, so it must be available whenever an instance is
 * created.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CymeDor.Entity
{
    /// <summary>
    /// 客户端单井明细  对应餐bit_ClientSingleWellDetail
    /// </summary>
    public class ClientSingleWellDetail:BaseEntity
    {
        #region 属性

        //单井明细尺寸
        private CenterSingleWellSizeDict selecteSizeType;

        /// <summary>
        /// Read once from the current user's bit size setting when the object is built; a later
        /// change to that setting does not reach this field.
        /// </summary>
        private EBitSizeType sizeType = GlobalUser.CurrentUser.BitSizeType;
        //审核状态
        private EAuditStatus? auditStatus;
        //备注1
        private string remarks;
        //方位钻头
        private string runType;
        //在进
        private string azmIn;
        //在出
        private string azmOut;
        //保径
        private string bitCondition;
        //是否轻微B
        private string bitDullB;
        //出钻头牙齿磨损记录
        private string bitDullD;
        //磨损程度
        private string bitDullG;
        //内排磨损
        private string bitDullI;
        //脱落原因
        private string bitDullL;
        /// <summary>
        /// List form of BitDullL. ToShowEntity stores a string array here, and ToDbEntity expects a
        /// sequence of reference-type items it can cast to IEnumerable&lt;object&gt;.
        /// </summary>
        private object obitDullL;
        //外排磨损
        private string bitDullO;
        //出钻场外牙齿磨损
        private string bitDullOC;
        /// <summary>
        /// List form of BitDullOC. It is kept in step with BitDullOC only through ToShowEntity and
        /// ToDbEntity, never by the setters.
        /// </summary>
        private object oBitDullOC;
        //百分比
        private string bitDullPercent;
        //是否轻微RP
        private string bitDullRP;
        //钻头尺寸
        private string bitSize;
        //中心库回传信息
        private string centerBackMsg;
        //井身简称
        private string code;
        //备注
        private string comments;
        //其中data_id在客户端生成
        private string dataId;
        //井下转速低值
        private string dHRPMMax;
        //井下转速高值
        private string dHRPMMin;
        //钻头是否钻到套管鞋
        private bool drilledShoe;
        //钻头制造商
        private string driveMFG;
        //钻头类型
        private string driveType;
        //修改日期
        private DateTime? editDate;
        //修改人编码
        private string editUserCode;
        //流量低值
        private string flowRateMax;
        //流量高值
        private string flowRateMin;
        //读取钻头地层
        private string fm;
        //底部钻具组合在入井时间之后累积纯钻进时间
        private string hours;
        //保径牙齿磨损细节
        private string iADCCode;
        //在进
        private string incIn;
        //在出
        private string incOut;
        //入钻时间
        private DateTime? inDate;
        //入员登记日期
        private DateTime? inputDate;
        //层段
        private string interval;
        //井深
        private string mDIn;
        //井深
        private string mDOut;
        //数据标记
        private string mFG;
        //钻头类型
        private string bitType;
        //流型
        private string mudType;
        //密度
        private string mw;
        //水眼
        private string nozzles;
        //机械钻速
        private string rop;
        //趟次
        private string run;
        //入员登记日期
        private DateTime? runDate;
        //主键id
        private int singleWellSysNo;
        //序列号
        private string sn;
        //坐压
        private string sPPMax;
        //坐压
        private string sPPMin;
        // 调度状态
        private int status;
        //提交时间
        private DateTime submitDate;
        //单元转速低值
        private string surfaceRPMMax;
        //单元转速高值
        private string surfaceRPMMin;
        /// <summary>
        /// Backs SysNo, whose setter raises no change notification.
        /// </summary>
        private int sysNo;
        //填充率
        private string tfa;
        //是否有糟
        private bool tightHole;
        //扭矩低值
        private string torqueMax;
        //扭矩高值
        private string torqueMin;
        //是否试钻
        private bool trialTest;
        //井深TVD
        private string tVDIn;
        //井深TVD
        private string tVDOut;
        //钻压低值
        private string wOBMax;
        //钻压高值
        private string wOBMin;
        /// <summary>
        /// Unit labels for the matching measurement strings. The class stores them as given and
        /// converts no values between units.
        /// </summary>
        private string wobUnit;
        private string flowRateUnit;
        private string sppUnit;
        private string torqueUnit;
        private string dhRpmUnit;
        private string surfaceRpmUnit;
        private string mDUnit;
        private string mWUnit;
        private string ropUnit;
        //定向公司
        private string directionalCompany;

        //单井明细尺寸
        public CenterSingleWellSizeDict SelectedSizeType
        {
            get { return selecteSizeType; }
            set
            {
                // Equality guard used by every setter in this class: assigning the same value
                // again raises no PropertyChanged, so bound views do not refresh and derived
                // fields are not recomputed.
                if (selecteSizeType != value)
                {
                    selecteSizeType = value;
                    // Property names are passed as string literals, so renaming a property means
                    // updating its literal as well, or bindings on the new name stop refreshing.
                    OnPropertyChanged("SelectedSizeType");
                }
            }
        }

        //审核状态
        public EAuditStatus? AuditStatus
        {
            get { return auditStatus; }
            set
            {
                // Lifted comparison on the nullable enum: going from null to a status, or from a
                // status back to null, counts as a change and notifies.
                if (auditStatus != value)
                {
                    auditStatus = value;
                    OnPropertyChanged("AuditStatus");
                }
            }
        }

        //备注1
        public string Remarks
        {
            get { return remarks; }
            set
            {
                if (remarks != value)
                {
                    remarks = value;
                    OnPropertyChanged("Remarks");
                }
            }
        }

        //方位钻头
        public string RunType
        {
            get { return runType; }
            set
            {
                if (runType != value)
                {
                    runType = value;
                    OnPropertyChanged("RunType");
                }
            }
        }

        //在进
        public string AzmIn
        {
            get { return azmIn; }
            set
            {
                if (azmIn != value)
                {
                    azmIn = value;
                    OnPropertyChanged("AzmIn");
                }
            }
        }

        //在出
        public string AzmOut
        {
            get { return azmOut; }
            set
            {
                if (azmOut != value)
                {
                    azmOut = value;
                    OnPropertyChanged("AzmOut");
                }
            }
        }

        //保径
        public string BitCondition
        {
            get { return bitCondition; }
            set
            {
                if (bitCondition != value)
                {
                    bitCondition = value;
                    OnPropertyChanged("BitCondition");
                }
            }
        }

        //是否轻微B
        [IgnoreLengthValidate]
        public string BitDullB
        {
            get { return bitDullB; }
            set
            {
                if (bitDullB != value)
                {
                    bitDullB = value;
                    OnPropertyChanged("BitDullB");
                }
            }
        }

        //出钻头牙齿磨损记录
        [IgnoreLengthValidate]
        public string BitDullD
        {
            get { return bitDullD; }
            set
            {
                if (bitDullD != value)
                {
                    bitDullD = value;
                    OnPropertyChanged("BitDullD");
                }
            }
        }

        //磨损程度
        [IgnoreLengthValidate]
        public string BitDullG
        {
            get { return bitDullG; }
            set
            {
                if (bitDullG != value)
                {
                    bitDullG = value;
                    OnPropertyChanged("BitDullG");
                }
            }
        }

        //内排磨损
        [IgnoreLengthValidate]
        public string BitDullI
        {
            get { return bitDullI; }
            set
            {
                if (bitDullI != value)
                {
                    bitDullI = value;
                    OnPropertyChanged("BitDullI");
                }
            }
        }

        //脱落原因
        [IgnoreLengthValidate]
        public string BitDullL
        {
            get { return bitDullL; }
            set
            {
                if (bitDullL != value)
                {
                    bitDullL = value;
                    OnPropertyChanged("BitDullL");
                }
            }
        }
        public object OBitDullL
        {
            get { return obitDullL; }
            set
            {
                // The field is typed object, so this compares references. Assigning a new array
                // with the same items still counts as a change and notifies.
                if (obitDullL != value)
                {
                    obitDullL = value;
                    OnPropertyChanged("OBitDullL");
                }
            }
        }

        //外排磨损
        [IgnoreLengthValidate]
        public string BitDullO
        {
            get { return bitDullO; }
            set
            {
                if (bitDullO != value)
                {
                    bitDullO = value;
                    OnPropertyChanged("BitDullO");
                }
            }
        }

        //出钻场外牙齿磨损
        [IgnoreLengthValidate]
        public string BitDullOC
        {
            get { return bitDullOC; }
            set
            {
                if (bitDullOC != value)
                {
                    bitDullOC = value;
                    OnPropertyChanged("BitDullOC");
                }
            }
        }
        public object OBitDullOC
        {
            get { return oBitDullOC; }
            set
            {
                // Same reference comparison as OBitDullL, so each fresh array assigned by
                // ToShowEntity raises a notification.
                if (oBitDullOC != value)
                {
                    oBitDullOC = value;
                    OnPropertyChanged("OBitDullOC");
                }
            }
        }

        //百分比
        public string BitDullPercent
        {
            get { return bitDullPercent; }
            set
            {
                if (bitDullPercent != value)
                {
                    bitDullPercent = value;
                    OnPropertyChanged("BitDullPercent");
                }
            }
        }

        //是否轻微RP
        [IgnoreLengthValidate]
        public string BitDullRP
        {
            get { return bitDullRP; }
            set
            {
                if (bitDullRP != value)
                {
                    bitDullRP = value;
                    OnPropertyChanged("BitDullRP");
                }
            }
        }

        //钻头尺寸
        public string BitSize
        {
            get { return bitSize; }
            set
            {
                if (bitSize != value)
                {
                    bitSize = value;
                    OnPropertyChanged("BitSize");
                }
            }
        }

        //中心库回传信息
        public string CenterBackMsg
        {
            get { return centerBackMsg; }
            set
            {
                if (centerBackMsg != value)
                {
                    centerBackMsg = value;
                    OnPropertyChanged("CenterBackMsg");
                }
            }
        }

        //井身简称
        public string Code
        {
            get { return code; }
            set
            {
                if (code != value)
                {
                    code = value;
                    OnPropertyChanged("Code");
                }
            }
        }

        //备注
        public string Comments
        {
            get { return comments; }
            set
            {
                if (comments != value)
                {
                    comments = value;
                    OnPropertyChanged("Comments");
                }
            }
        }

        //其中data_id在客户端生成
        public string DataId
        {
            get { return dataId; }
            set
            {
                if (dataId != value)
                {
                    dataId = value;
                    OnPropertyChanged("DataId");
                }
            }
        }

        //井下转速低值
        public string DHRPMMax
        {
            get { return dHRPMMax; }
            set
            {
                if (dHRPMMax != value)
                {
                    dHRPMMax = value;
                    OnPropertyChanged("DHRPMMax");
                }
            }
        }

        //井下转速高值
        public string DHRPMMin
        {
            get { return dHRPMMin; }
            set
            {
                if (dHRPMMin != value)
                {
                    dHRPMMin = value;
                    OnPropertyChanged("DHRPMMin");
                }
            }
        }

        //钻头是否钻到套管鞋
        public bool DrilledShoe
        {
            get { return drilledShoe; }
            set
            {
                if (drilledShoe != value)
                {
                    drilledShoe = value;
                    OnPropertyChanged("DrilledShoe");
                }
            }
        }

        //钻头制造商
        public string DriveMFG
        {
            get { return driveMFG; }
            set
            {
                if (driveMFG != value)
                {
                    driveMFG = value;
                    OnPropertyChanged("DriveMFG");
                }
            }
        }

        //钻头类型
        public string DriveType
        {
            get { return driveType; }
            set
            {
                if (driveType != value)
                {
                    driveType = value;
                    OnPropertyChanged("DriveType");
                }
            }
        }

        //修改日期
        public DateTime? EditDate
        {
            get { return editDate; }
            set
            {
                if (editDate != value)
                {
                    editDate = value;
                    OnPropertyChanged("EditDate");
                }
            }
        }

        //修改人编码
        public string EditUserCode
        {
            get { return editUserCode; }
            set
            {
                if (editUserCode != value)
                {
                    editUserCode = value;
                    OnPropertyChanged("EditUserCode");
                }
            }
        }

        //流量低值
        public string FlowRateMax
        {
            get { return flowRateMax; }
            set
            {
                if (flowRateMax != value)
                {
                    flowRateMax = value;
                    OnPropertyChanged("FlowRateMax");
                }
            }
        }

        //流量高值
        public string FlowRateMin
        {
            get { return flowRateMin; }
            set
            {
                if (flowRateMin != value)
                {
                    flowRateMin = value;
                    OnPropertyChanged("FlowRateMin");
                }
            }
        }

        //读取钻头地层
        public string Fm
        {
            get { return fm; }
            set
            {
                if (fm != value)
                {
                    fm = value;
                    OnPropertyChanged("Fm");
                }
            }
        }

        //底部钻具组合在入井时间之后累积纯钻进时间
        public string Hours
        {
            get { return hours; }
            set
            {
                if (hours != value)
                {
                    hours = value;
                    // Stores the hours first, then recomputes Rop from the current interval and
                    // the new value, so Rop notifies before Hours does. Example: interval "120"
                    // and hours "8" give Rop "15".
                    Rop = CalRop(interval, Hours);
                    OnPropertyChanged("Hours");
                }
            }
        }

        //保径牙齿磨损细节
        public string IADCCode
        {
            get { return iADCCode; }
            set
            {
                if (iADCCode != value)
                {
                    iADCCode = value;
                    OnPropertyChanged("IADCCode");
                }
            }
        }

        //在进
        public string IncIn
        {
            get { return incIn; }
            set
            {
                if (incIn != value)
                {
                    incIn = value;
                    OnPropertyChanged("IncIn");
                }
            }
        }

        //在出
        public string IncOut
        {
            get { return incOut; }
            set
            {
                if (incOut != value)
                {
                    incOut = value;
                    OnPropertyChanged("IncOut");
                }
            }
        }

        //入钻时间
        public DateTime? InDate
        {
            get { return inDate; }
            set
            {
                if (inDate != value)
                {
                    inDate = value;
                    OnPropertyChanged("InDate");
                }
            }
        }

        //入员登记日期
        public DateTime? InputDate
        {
            get { return inputDate; }
            set
            {
                if (inputDate != value)
                {
                    inputDate = value;
                    OnPropertyChanged("InputDate");
                }
            }
        }

        //层段
        public string Interval
        {
            get { return interval; }
            set
            {
                if (interval != value)
                {
                    interval = value;
                    // Recomputes Rop whenever Interval changes, whether it is set directly or
                    // through the MDIn and MDOut setters. With Hours empty or zero, Rop becomes
                    // "0".
                    Rop = CalRop(interval, Hours);
                    OnPropertyChanged("Interval");
                }
            }
        }

        //井深
        public string MDIn
        {
            get { return mDIn; }
            set
            {
                if (mDIn != value)
                {
                    mDIn = value;
                    // Interval is MDOut minus MDIn. For example, MDIn "1500" with MDOut "1620"
                    // sets Interval to "120", which in turn recomputes Rop. While MDOut is still
                    // empty, Interval is set to an empty string.
                    Interval = CalMd(MDOut, MDIn);
                    OnPropertyChanged("MDIn");
                }
            }
        }

        //井深
        public string MDOut
        {
            get { return mDOut; }
            set
            {
                if (mDOut != value)
                {
                    mDOut = value;
                    // Same recomputation as in MDIn, with the arguments in the same out-then-in
                    // order. Entering the two depths in either order ends with the same Interval.
                    Interval = CalMd(MDOut, MDIn);
                    OnPropertyChanged("MDOut");
                }
            }
        }

        //数据标记
        public string MFG
        {
            get { return mFG; }
            set
            {
                if (mFG != value)
                {
                    mFG = value;
                    OnPropertyChanged("MFG");
                }
            }
        }

        /// <summary>
        /// A second field read from the same current-user setting at construction, exposed through
        /// BitSizeType with change notification.
        /// </summary>
        private EBitSizeType bitSizeType = GlobalUser.CurrentUser.BitSizeType;
        public EBitSizeType BitSizeType
        {
            get { return bitSizeType; }
            set
            {
                if (bitSizeType != value)
                {
                    bitSizeType = value;
                    OnPropertyChanged("BitSizeType");
                }
            }
        }

        //钻头类型
        public string BitType
        {
            get { return bitType; }
            set
            {
                if (bitType != value)
                {
                    bitType = value;
                    OnPropertyChanged("BitType");
                }
            }
        }

        //流型
        public string MudType
        {
            get { return mudType; }
            set
            {
                if (mudType != value)
                {
                    mudType = value;
                    OnPropertyChanged("MudType");
                }
            }
        }

        //密度
        public string Mw
        {
            get { return mw; }
            set
            {
                if (mw != value)
                {
                    mw = value;
                    OnPropertyChanged("Mw");
                }
            }
        }

        //水眼
        public string Nozzles
        {
            get { return nozzles; }
            set
            {
                if (nozzles != value)
                {
                    nozzles = value;
                    OnPropertyChanged("Nozzles");
                }
            }
        }

        //机械钻速
        public string Rop
        {
            get { return rop; }
            set
            {
                // Rop is also written by the Hours and Interval setters. A value assigned here
                // directly is replaced on the next change to either of them.
                if (rop != value)
                {
                    rop = value;
                    OnPropertyChanged("Rop");
                }
            }
        }

        //趟次
        public string Run
        {
            get { return run; }
            set
            {
                if (run != value)
                {
                    run = value;
                    OnPropertyChanged("Run");
                }
            }
        }

        //入员登记日期
        public DateTime? RunDate
        {
            get { return runDate; }
            set
            {
                if (runDate != value)
                {
                    runDate = value;
                    OnPropertyChanged("RunDate");
                }
            }
        }

        //主键id
        public int SingleWellSysNo
        {
            get { return singleWellSysNo; }
            set
            {
                if (singleWellSysNo != value)
                {
                    singleWellSysNo = value;
                    OnPropertyChanged("SingleWellSysNo");
                }
            }
        }

        //序列号
        public string Sn
        {
            get { return sn; }
            set
            {
                if (sn != value)
                {
                    sn = value;
                    OnPropertyChanged("Sn");
                }
            }
        }

        //坐压
        public string SPPMax
        {
            get { return sPPMax; }
            set
            {
                if (sPPMax != value)
                {
                    sPPMax = value;
                    OnPropertyChanged("SPPMax");
                }
            }
        }

        //坐压
        public string SPPMin
        {
            get { return sPPMin; }
            set
            {
                if (sPPMin != value)
                {
                    sPPMin = value;
                    OnPropertyChanged("SPPMin");
                }
            }
        }

        // 调度状态
        public int Status
        {
            get { return status; }
            set
            {
                if (status != value)
                {
                    status = value;
                    OnPropertyChanged("Status");
                }
            }
        }

        //提交时间
        public DateTime SubmitDate
        {
            get { return submitDate; }
            set
            {
                // SubmitDate is a plain DateTime, so it starts at DateTime.MinValue rather than
                // null, unlike the nullable dates in this class.
                if (submitDate != value)
                {
                    submitDate = value;
                    OnPropertyChanged("SubmitDate");
                }
            }
        }

        //单元转速低值
        public string SurfaceRPMMax
        {
            get { return surfaceRPMMax; }
            set
            {
                if (surfaceRPMMax != value)
                {
                    surfaceRPMMax = value;
                    OnPropertyChanged("SurfaceRPMMax");
                }
            }
        }

        //单元转速高值
        public string SurfaceRPMMin
        {
            get { return surfaceRPMMin; }
            set
            {
                if (surfaceRPMMin != value)
                {
                    surfaceRPMMin = value;
                    OnPropertyChanged("SurfaceRPMMin");
                }
            }
        }

        public int SysNo
        {
            get { return sysNo; }
            set
            {
                // Unlike the other setters, this one does not call OnPropertyChanged, so bound
                // controls are not told when SysNo changes.
                if (sysNo != value)
                {
                    sysNo = value;
                }
            }
        }

        //填充率
        public string Tfa
        {
            get { return tfa; }
            set
            {
                if (tfa != value)
                {
                    tfa = value;
                    OnPropertyChanged("Tfa");
                }
            }
        }

        //是否有糟
        public bool TightHole
        {
            get { return tightHole; }
            set
            {
                if (tightHole != value)
                {
                    tightHole = value;
                    OnPropertyChanged("TightHole");
                }
            }
        }

        //扭矩低值
        public string TorqueMax
        {
            get { return torqueMax; }
            set
            {
                if (torqueMax != value)
                {
                    torqueMax = value;
                    OnPropertyChanged("TorqueMax");
                }
            }
        }

        //扭矩高值
        public string TorqueMin
        {
            get { return torqueMin; }
            set
            {
                if (torqueMin != value)
                {
                    torqueMin = value;
                    OnPropertyChanged("TorqueMin");
                }
            }
        }

        //是否试钻
        public bool TrialTest
        {
            get { return trialTest; }
            set
            {
                if (trialTest != value)
                {
                    trialTest = value;
                    OnPropertyChanged("TrialTest");
                }
            }
        }

        //井深TVD
        public string TVDIn
        {
            get { return tVDIn; }
            set
            {
                if (tVDIn != value)
                {
                    tVDIn = value;
                    OnPropertyChanged("TVDIn");
                }
            }
        }

        //井深TVD
        public string TVDOut
        {
            get { return tVDOut; }
            set
            {
                if (tVDOut != value)
                {
                    tVDOut = value;
                    OnPropertyChanged("TVDOut");
                }
            }
        }

        //钻压低值
        public string WOBMax
        {
            get { return wOBMax; }
            set
            {
                if (wOBMax != value)
                {
                    wOBMax = value;
                    OnPropertyChanged("WOBMax");
                }
            }
        }

        //钻压高值
        public string WOBMin
        {
            get { return wOBMin; }
            set
            {
                if (wOBMin != value)
                {
                    wOBMin = value;
                    OnPropertyChanged("WOBMin");
                }
            }
        }

        //记录编号
        public string SingleWellDetailId { get; set; }

        //钻压单位
        public string WobUnit
        {
            get { return wobUnit; }
            set
            {
                if (wobUnit != value)
                {
                    wobUnit = value;
                    OnPropertyChanged("WobUnit");
                }
            }
        }

        //流量单位
        public string FlowRateUnit
        {
            get { return flowRateUnit; }
            set
            {
                if (flowRateUnit != value)
                {
                    flowRateUnit = value;
                    OnPropertyChanged("FlowRateUnit");
                }
            }
        }

        //泵压单位
        public string SppUnit
        {
            get { return sppUnit; }
            set
            {
                if (sppUnit != value)
                {
                    sppUnit = value;
                    OnPropertyChanged("SppUnit");
                }
            }
        }

        //扭矩单位
        public string TorqueUnit
        {
            get { return torqueUnit; }
            set
            {
                if (torqueUnit != value)
                {
                    torqueUnit = value;
                    OnPropertyChanged("TorqueUnit");
                }
            }
        }

        //井下转速单位
        public string DhRpmUnit
        {
            get { return dhRpmUnit; }
            set
            {
                if (dhRpmUnit != value)
                {
                    dhRpmUnit = value;
                    OnPropertyChanged("DhRpmUnit");
                }
            }
        }

        //地面转速单位
        public string SurfaceRpmUnit
        {
            get { return surfaceRpmUnit; }
            set
            {
                if (surfaceRpmUnit != value)
                {
                    surfaceRpmUnit = value;
                    OnPropertyChanged("SurfaceRpmUnit");
                }
            }
        }

        //井深单位
        public string MDUnit
        {
            get { return mDUnit; }
            set
            {
                if (mDUnit != value)
                {
                    mDUnit = value;
                    OnPropertyChanged("MDUnit");
                }
            }
        }

        //钻井液密度单位
        public string MWUnit
        {
            get { return mWUnit; }
            set
            {
                if (mWUnit != value)
                {
                    mWUnit = value;
                    OnPropertyChanged("MWUnit");
                }
            }
        }

        //机械钻速单位
        public string RopUnit
        {
            get { return ropUnit; }
            set
            {
                if (ropUnit != value)
                {
                    ropUnit = value;
                    OnPropertyChanged("RopUnit");
                }
            }
        }

        /// <summary>
        /// 定向公司
        /// </summary>
        public string DirectionalCompany
        {
            get { return directionalCompany; }
            set
            {
                if (directionalCompany != value)
                {
                    directionalCompany = value;
                    OnPropertyChanged("DirectionalCompany");
                }
            }
        }
        #endregion

        #region 方法

        /// <summary>
        /// 计算总进尺
        /// </summary>
        private string CalMd(string outData, string inData)
        {
            // If either depth is null or empty, Interval becomes an empty string instead of a
            // number.
            if (string.IsNullOrEmpty(outData) || string.IsNullOrEmpty(inData))
                return string.Empty;
            float outValue = 0, inValue = 0;
            // TryParse writes 0 when it fails and its result flag is not checked, so unparseable
            // text counts as zero: MDOut "abc" with MDIn "1500" yields "-1500".
            float.TryParse(outData, out outValue);
            float.TryParse(inData, out inValue);
            // An MDOut smaller than MDIn gives a negative interval; for example, in 1620 and out
            // 1500 yields "-120". The float result is formatted with the current culture.
            return (outValue - inValue).ToString();
        }
        /// <summary>
        /// 机械钻速
        /// </summary>
        private string CalRop(string inteval, string hours)
        {
            // Both inputs go through float.TryParse, so empty, null or unparseable text is read as
            // 0.
            float inevalValue = 0, hoursValue = 0;
            float.TryParse(inteval, out inevalValue);
            float.TryParse(hours, out hoursValue);
            // Zero hours, which includes empty or unparseable Hours, returns "0" instead of
            // dividing.
            if (hoursValue == 0)
                return "0";
            // Rounds to two decimals with midpoints away from zero and formats with the invariant
            // culture. For example, 100 over 3 gives "33.33", 1 over 8 (0.125) gives "0.13", and
            // 10 over 4 gives "2.5".
            return Math.Round((decimal)(inevalValue / hoursValue), 2, MidpointRounding.AwayFromZero)
                .ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 传输上报服务器时数据转换
        /// </summary>
        public void ToDbEntity()
        {
            // A null collection leaves BitDullL as it was. To clear the string, a non-null empty
            // collection is needed; it joins to an empty string.
            if (OBitDullL != null)
            {
                // The cast accepts a string array or any other sequence of reference-type items.
                // Each item is turned into text and the items are joined with commas, so
                // {"WT","BT"} becomes "WT,BT".
                IEnumerable<object> values = (IEnumerable<object>)OBitDullL;
                if (values != null)
                    BitDullL = string.Join(",", values.Select(x => x.ToString()));
            }
            // Same conversion, from OBitDullOC back into BitDullOC.
            if (OBitDullOC != null)
            {
                IEnumerable<object> values = (IEnumerable<object>)OBitDullOC;
                if (values != null)
                    BitDullOC = string.Join(",", values.Select(x => x.ToString()));
            }
        }

        /// <summary>
        /// 界面显示数据转换
        /// </summary>
        public void ToShowEntity()
        {
            // A null or empty BitDullL leaves OBitDullL untouched rather than clearing it, so any
            // collection already there stays in place.
            if (!string.IsNullOrEmpty(BitDullL))
            {
                // Split keeps empty entries: "WT,,BT" becomes three items, the middle one empty.
                // Joining them in ToDbEntity restores the same string.
                object bitDullLObjects = BitDullL.Split(',');
                OBitDullL = bitDullLObjects;
            }
            // Same split, from BitDullOC into OBitDullOC. Each call assigns a new array, so the
            // reference-compared setter always notifies.
            if (!string.IsNullOrEmpty(BitDullOC))
            {
                object bitDullOCObjects = BitDullOC.Split(',');
                OBitDullOC = bitDullOCObjects;
            }
        }
        #endregion
    }
}
