/*
 * Holds one single-well record, with its list of detail rows, as a bindable entity. Each setter
 * stores its value and calls the inherited OnPropertyChanged with the property's name only when it
 * differs; SysNo and Detail notify nothing. The bit size type starts from the logged-in user's
 * setting at construction, and FixSizeType starts true. The Chinese-name setter always overwrites
 * WellShowName, while the English-name setter does so only for English-language users with a
 * non-blank value, so the last qualifying assignment wins. Values are stored without validation.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
namespace CymeDor.Entity
{
    /// <summary>
    /// 单井
    /// </summary>
    public class ClientSingleWell : BaseEntity
    {
        /// <summary>
        /// Starts as true, so the first notification comes only when a caller sets it to false.
        /// </summary>
        private bool fixSizeType = true;
        public bool FixSizeType
        {
            get { return fixSizeType; }
            set 
            {
                if (fixSizeType != value)
                {
                    fixSizeType = value;
                    OnPropertyChanged("FixSizeType");
                }
                
            }
        }
        /// <summary>
        /// Initialized once, during construction, from GlobalUser.CurrentUser.BitSizeType. Later
        /// changes to the user's setting do not reach wells that already exist.
        /// </summary>
        private EBitSizeType currentBitSizeType = GlobalUser.CurrentUser.BitSizeType;
        public EBitSizeType CurrentBitSizeType
        {
            get { return currentBitSizeType; }
            set 
            {
                if (currentBitSizeType != value) {
                    currentBitSizeType = value;
                    OnPropertyChanged("CurrentBitSizeType");
                }
                
            }
        }
        private string wellChineseName;
        public string WellChineseName
        {
            set 
            {
                if (wellChineseName != value)
                {
                    wellChineseName = value;
                    OnPropertyChanged("WellChineseName");
                }
                // Runs on every set, even when the Chinese name is unchanged. Re-assigning the
                // Chinese name therefore takes the shown name back from the English name, and a
                // null value clears WellShowName.
                WellShowName = value;
            }
            get
            {
                return wellChineseName;
            }
        }

        private string wellEnglishName;
        public string WellEnglishName
        {
            set 
            {
                if (wellEnglishName != value)
                {
                    wellEnglishName = value;
                    OnPropertyChanged("WellEnglishName");
                }
                // The language is checked at the moment of assignment, not later, so switching to
                // English afterwards keeps the earlier shown name. Example for an English user:
                // Chinese "A" then English "B" gives "B"; English "B" then Chinese "A" gives "A";
                // a whitespace English name after that leaves "A".
                if (GlobalUser.CurrentUser.CurrentLanguage == ELanguage.English && !string.IsNullOrWhiteSpace(value))
                    WellShowName = value;
            }
            get
            {
                return wellEnglishName;
            }
        }

        private string wellShowName;
        /// <summary>
        /// Has no logic of its own. Its value comes from whichever name setter ran last, or from a
        /// direct assignment.
        /// </summary>
        public string WellShowName
        {
            set { 
                if (wellShowName != value) { 
                    wellShowName = value; 
                    OnPropertyChanged("WellShowName"); 
                } 
            }
            get { return wellShowName; }
        }

        #region Model
        /// <summary>
        /// Backing field for AreaCode, which is declared further down.
        /// </summary>
        private string _areacode;
        private string remarks;
        public string Remarks
        {
            get { return remarks; }
            set {
                if (remarks != value)
                {
                    remarks = value;
                    OnPropertyChanged("Remarks");
                }
            }
        }

        /// <summary>
        /// A separately stored count. Neither it nor Detail updates the other, so the count can
        /// differ from Detail.Count unless the caller sets both.
        /// </summary>
        private int detailCount;
        public int DetailCount
        {
            get { return detailCount; }
            set 
            {
                if (detailCount != value)
                {
                    detailCount = value;
                    OnPropertyChanged("DetailCount");
                }
            }
        }
        /// <summary>
        /// Auto-property with no notification and no default, so it is null until assigned.
        /// Replacing the list or adding rows raises no change event.
        /// </summary>
        public List<ClientSingleWellDetail> Detail { get; set; }
        public string AreaCode
        {
            set { if (_areacode != value) { _areacode = value; OnPropertyChanged("AreaCode"); } }
            get { return _areacode; }
        }
        /// <summary>
        /// Not nullable, so a new well starts at the enum's default value. AuditStatus below is
        /// nullable and starts as null.
        /// </summary>
        private EUploadStatus uploadStatus;
        public EUploadStatus UploadStatus
        {
            get { return uploadStatus; }
            set { if (uploadStatus != value) { uploadStatus = value; OnPropertyChanged("UploadStatus"); } }
        }
        private EAuditStatus? _auditstatus;
        public EAuditStatus? AuditStatus
        {
            set { if (_auditstatus != value) { _auditstatus = value; OnPropertyChanged("AuditStatus"); } }
            get { return _auditstatus; }
        }
        private string _centerbackmsg;
        public string CenterBackMsg
        {
            set { if (_centerbackmsg != value) { _centerbackmsg = value; OnPropertyChanged("CenterBackMsg"); } }
            get { return _centerbackmsg; }
        }
        private string _contractorid;
        public string ContractorId
        {
            set { if (_contractorid != value) { _contractorid = value; OnPropertyChanged("ContractorId"); } }
            get { return _contractorid; }
        }
        private string _contractortype;
        public string ContractorType
        {
            set { if (_contractortype != value) { _contractortype = value; OnPropertyChanged("ContractorType"); } }
            get { return _contractortype; }
        }
        private string _dataid;
        public string DataId
        {
            set { if (_dataid != value) { _dataid = value; OnPropertyChanged("DataId"); } }
            get { return _dataid; }
        }

        /// <summary>
        /// Nullable dates use lifted equality. Assigning null over null stays silent, while null
        /// against any date counts as a change and notifies.
        /// </summary>
        private DateTime? _editdate;
        public DateTime? EditDate
        {
            set { if (_editdate != value) { _editdate = value; OnPropertyChanged("EditDate"); } }
            get { return _editdate; }
        }
        private string _edituserCode;
        public string EditUserCode
        {
            set { if (_edituserCode != value) { _edituserCode = value; OnPropertyChanged("EditUserCode"); } }
            get { return _edituserCode; }
        }
        private DateTime? _finishtime;
        public DateTime? FinishTime
        {
            set { if (_finishtime != value) { _finishtime = value; OnPropertyChanged("FinishTime"); } }
            get { return _finishtime; }
        }
        private DateTime? _indate;
        public DateTime? InDate
        {
            set { if (_indate != value) { _indate = value; OnPropertyChanged("InDate"); } }
            get { return _indate; }
        }
        private DateTime? _inputdate;
        public DateTime? InputDate
        {
            set { if (_inputdate != value) { _inputdate = value; OnPropertyChanged("InputDate"); } }
            get { return _inputdate; }
        }
        private string _mubcategoryid;
        public string MubCategoryId
        {
            set { if (_mubcategoryid != value) { _mubcategoryid = value; OnPropertyChanged("MubCategoryId"); } }
            get { return _mubcategoryid; }
        }
        private string _operatorid;
        public string OperatorId
        {
            set { if (_operatorid != value) { _operatorid = value; OnPropertyChanged("OperatorId"); } }
            get { return _operatorid; }
        }
        private string _salespersonid;
        public string SalesPersonId
        {
            set { if (_salespersonid != value) { _salespersonid = value; OnPropertyChanged("SalesPersonId"); } }
            get { return _salespersonid; }
        }
        private string _singlewellcompany;
        public string SingleWellCompany
        {
            set { if (_singlewellcompany != value) { _singlewellcompany = value; OnPropertyChanged("SingleWellCompany"); } }
            get { return _singlewellcompany; }
        }
        private string _singlewellid;
        public string SingleWellId
        {
            set { if (_singlewellid != value) { _singlewellid = value; OnPropertyChanged("SingleWellId"); } }
            get { return _singlewellid; }
        }
        private string _singlewellno;
        public string SingleWellNo
        {
            set { if (_singlewellno != value) { _singlewellno = value; OnPropertyChanged("SingleWellNo"); } }
            get { return _singlewellno; }
        }
        private DateTime? _startdrilltime;
        public DateTime? StartDrillTime
        {
            set { if (_startdrilltime != value) { _startdrilltime = value; OnPropertyChanged("StartDrillTime"); } }
            get { return _startdrilltime; }
        }
        /// <summary>
        /// A plain int starting at 0. Values are not checked against any range here.
        /// </summary>
        private int _status;
        public int Status
        {
            set { if (_status != value) { _status = value; OnPropertyChanged("Status"); } }
            get { return _status; }
        }
        private DateTime? _submitdate;
        public DateTime? SubmitDate
        {
            set { if (_submitdate != value) { _submitdate = value; OnPropertyChanged("SubmitDate"); } }
            get { return _submitdate; }
        }
        private int _sysno;
        public int SysNo
        {
            // The only setter in this class that skips OnPropertyChanged, so bindings on SysNo do
            // not refresh.
            set { if (_sysno != value) { _sysno = value; } }
            get { return _sysno; }
        }
        private string _wellcategoryid;
        public string WellCategoryId
        {
            set { if (_wellcategoryid != value) { _wellcategoryid = value; OnPropertyChanged("WellCategoryId"); } }
            get { return _wellcategoryid; }
        }
        private string _wellcode;
        public string WellCode
        {
            set { if (_wellcode != value) { _wellcode = value; OnPropertyChanged("WellCode"); } }
            get { return _wellcode; }
        }
        private string _welldirectionid;
        public string WellDirectionId
        {
            set { if (_welldirectionid != value) { _welldirectionid = value; OnPropertyChanged("WellDirectionId"); } }
            get { return _welldirectionid; }
        }
        /// <summary>
        /// Kept as strings, so no numeric parsing or range check happens here. The notification
        /// names keep the property spellings Welllat and Welllng.
        /// </summary>
        private string _welllat;
        public string Welllat
        {
            set { if (_welllat != value) { _welllat = value; OnPropertyChanged("Welllat"); } }
            get { return _welllat; }
        }
        private string _welllng;
        public string Welllng
        {
            set { if (_welllng != value) { _welllng = value; OnPropertyChanged("Welllng"); } }
            get { return _welllng; }
        }

        private string auditor;
        public string Auditor
        {
            set { if (auditor != value) { auditor = value; OnPropertyChanged("Auditor"); } }
            get { return auditor; }
        }
        #endregion Model
    }
}
