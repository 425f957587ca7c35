/*
 * Holds one drill-bit record as a bindable entity. Every public property keeps a private backing
 * field, and its setter writes the field and calls the inherited OnPropertyChanged with the
 * property's own name only when the new value differs, so listeners get one notification per real
 * change. SysNo is the exception: it stores its value without notifying. Three name properties
 * share state through WellShowName. The Chinese-name setter always overwrites the shown name,
 * while the English-name setter does so only for English-language users, so the shown name depends
 * on which name is assigned last. No validation is done, and null or empty values are stored as
 * given.
 */
using System;
using System.Runtime.CompilerServices;
namespace CymeDor.Entity
{
    /// <summary>
    /// 钻头
    /// </summary>
    public class ClientFineDrill : BaseEntity
    {
        #region Model
        /// <summary>
        /// Backing fields for the plain properties below. The nullable ones start as null. _indate,
        /// _status and _sysno start at DateTime.MinValue and 0 because their types are not
        /// nullable.
        /// </summary>
        private string _areacode;
        private EAuditStatus? _auditstatus;
        private string _centerbackmsg;
        private string _dataid;
        private string _descriptions;
        private DateTime? _editdate;
        private string _edituserCode;
        private string _finedrillid;
        private string _finedrilltype;
        private DateTime _indate;
        private DateTime? _inputdate;
        private string _inventorycode;
        private string _operatorid;
        private string _serialno;
        private DateTime? _startdrilltime;
        private int _status;
        private DateTime? _submitdate;
        private int _sysno;
        private string _unittype;
        private string _wellcode;
        private string _showtype;
        /// <summary>
        /// Nullable, so null means no bit size type is recorded. The setter's != uses lifted
        /// equality, which treats null and any value as different, so moving between them raises a
        /// notification.
        /// </summary>
        private EBitSizeType? sizeType;
        public EBitSizeType? SizeType
        {
            set 
            {
                if (sizeType != value)
                {
                    sizeType = value;
                    OnPropertyChanged("SizeType");
                }

            }
            get { return sizeType; }
        }
        public string ShowType
        {
            set { if (_showtype != value) { _showtype = value; OnPropertyChanged("ShowType"); } }
            get { return _showtype; }
        }
        public string AreaCode
        {
            set { if (_areacode != value) { _areacode = value; OnPropertyChanged("AreaCode"); } }
            get { return _areacode; }
        }
        public EAuditStatus? AuditStatus
        {
            set { if (_auditstatus != value) { _auditstatus = value; OnPropertyChanged("AuditStatus"); } }
            get { return _auditstatus; }
        }
        public string CenterBackMsg
        {
            set { if (_centerbackmsg != value) { _centerbackmsg = value; OnPropertyChanged("CenterBackMsg"); } }
            get { return _centerbackmsg; }
        }
        public string DataId
        {
            set { if (_dataid != value) { _dataid = value; OnPropertyChanged("DataId"); } }
            get { return _dataid; }
        }
        public string Descriptions
        {
            set { if (_descriptions != value) { _descriptions = value; OnPropertyChanged("Descriptions"); } }
            get { return _descriptions; }
        }
        public DateTime? EditDate
        {
            set { if (_editdate != value) { _editdate = value; OnPropertyChanged("EditDate"); } }
            get { return _editdate; }
        }
        public string EditUserCode
        {
            set { if (_edituserCode != value) { _edituserCode = value; OnPropertyChanged("EditUserCode"); } }
            get { return _edituserCode; }
        }
        public string FineDrillId
        {
            set { if (_finedrillid != value) { _finedrillid = value; OnPropertyChanged("FineDrillId"); } }
            get { return _finedrillid; }
        }
        /// <summary>
        /// The property is spelled FIneDrillType, and the notification string matches that spelling
        /// exactly. If one is renamed without the other, bindings stop receiving updates.
        /// </summary>
        public string FIneDrillType
        {
            set { if (_finedrilltype != value) { _finedrilltype = value; OnPropertyChanged("FIneDrillType"); } }
            get { return _finedrilltype; }
        }
        /// <summary>
        /// Unlike InputDate and EditDate this date is not nullable, so an unset record reports
        /// DateTime.MinValue rather than null.
        /// </summary>
        public DateTime InDate
        {
            set { if (_indate != value) { _indate = value; OnPropertyChanged("InDate"); } }
            get { return _indate; }
        }
        public DateTime? InputDate
        {
            set { if (_inputdate != value) { _inputdate = value; OnPropertyChanged("InputDate"); } }
            get { return _inputdate; }
        }
        public string InventoryCode
        {
            set { if (_inventorycode != value) { _inventorycode = value; OnPropertyChanged("InventoryCode"); } }
            get { return _inventorycode; }
        }
        public string OperatorId
        {
            set { if (_operatorid != value) { _operatorid = value; OnPropertyChanged("OperatorId"); } }
            get { return _operatorid; }
        }
        public string SerialNo
        {
            set { if (_serialno != value) { _serialno = value; OnPropertyChanged("SerialNo"); } }
            get { return _serialno; }
        }
        public DateTime? StartDrillTime
        {
            set { if (_startdrilltime != value) { _startdrilltime = value; OnPropertyChanged("StartDrillTime"); } }
            get { return _startdrilltime; }
        }
        public int Status
        {
            set { if (_status != value) { _status = value; OnPropertyChanged("Status"); } }
            get { return _status; }
        }
        public DateTime? SubmitDate
        {
            set { if (_submitdate != value) { _submitdate = value; OnPropertyChanged("SubmitDate"); } }
            get { return _submitdate; }
        }
        public int SysNo
        {
            // This setter raises no change notification, so a UI bound to SysNo will not refresh
            // when it is assigned after binding.
            set { if (_sysno != value) { _sysno = value; } }
            get { return _sysno; }
        }
        public string UnitType
        {
            set { if (_unittype != value) { _unittype = value; OnPropertyChanged("UnitType"); } }
            get { return _unittype; }
        }
        public string WellCode
        {
            set { if (_wellcode != value) { _wellcode = value; OnPropertyChanged("WellCode"); } }
            get { return _wellcode; }
        }
        private string wellChineseName;
        public string WellChineseName
        {
            // WellShowName is assigned on every set, outside the change check. Setting the same
            // Chinese name again therefore still restores it as the shown name, and setting null
            // clears the shown name.
            set { if (wellChineseName != value) { wellChineseName = value; OnPropertyChanged("WellChineseName"); } WellShowName = value; }
            get { return wellChineseName; }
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
                // Reads the current user's language on each set. For English users a non-blank
                // English name replaces the shown name; blank or whitespace values, and other
                // languages, leave WellShowName as it was. Example: Chinese "A" then English "B"
                // under English gives shown "B", while the reverse order gives "A".
                if (GlobalUser.CurrentUser.CurrentLanguage == ELanguage.English && !string.IsNullOrWhiteSpace(value))
                    WellShowName = value;
            }
            get
            {
                return wellEnglishName;
            }
        }

        private string wellShowName;
        public string WellShowName
        {
            // Filled by the two name setters above or by direct assignment. It is never recomputed
            // from them later.
            set { if (wellShowName != value) { wellShowName = value; OnPropertyChanged("WellShowName"); } }
            get { return wellShowName; }
        }

        private string fineDrillSize;
        public string FineDrillSize
        {
            set { if (fineDrillSize != value) { fineDrillSize = value; OnPropertyChanged("FineDrillSize"); } }
            get { return fineDrillSize; }
        }

        /// <summary>
        /// Stored separately from FineDrillSize, and neither setter updates the other, so the two
        /// can differ unless the caller sets both.
        /// </summary>
        private string fineDrillSizeShow;
        public string FineDrillSizeShow
        {
            set { if (fineDrillSizeShow != value) { fineDrillSizeShow = value; OnPropertyChanged("FineDrillSizeShow"); } }
            get { return fineDrillSizeShow; }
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
