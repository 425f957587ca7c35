/*
 * Holds one client login record as a bindable entity. Each setter stores its value and raises the
 * inherited OnPropertyChanged with the property name only when the value changes, except SysNo,
 * which stores without notifying.
 */
using System;
namespace CymeDor.Entity
{
    /// <summary>
    /// 客户端登录表
    /// </summary>
    public class ClientLoginConfig : BaseEntity
    {
        #region Model
       
        /// <summary>
        /// Not nullable, so a new record starts at the enum's default value rather than having no
        /// language. BitSizeType below works the same way.
        /// </summary>
        private ELanguage  language;
        public ELanguage Language
        {
            get { return language; }
            set 
            {
                if (language != value)
                {
                    language = value;
                    OnPropertyChanged("Language");
                }
            }
        }
        private EUserStatus? _userstatus;
        public EUserStatus? UserStatus
        {
            set { if (_userstatus != value) { _userstatus = value; OnPropertyChanged("UserStatus"); } }
            get { return _userstatus; }
        }
        private int _clientdictsysno;
        public int ClientDictSysNo
        {
            set { if (_clientdictsysno != value) { _clientdictsysno = value; OnPropertyChanged("ClientDictSysNo"); } }
            get { return _clientdictsysno; }
        }
        /// <summary>
        /// Nullable here, so an unset date stays null. Lifted comparison makes null-to-date and
        /// date-to-null each raise a notification.
        /// </summary>
        private DateTime? _indate;
        public DateTime? InDate
        {
            set { if (_indate != value) { _indate = value; OnPropertyChanged("InDate"); } }
            get { return _indate; }
        }
        private int _sysno;
        public int SysNo
        {
            // No notification is raised, so bindings on SysNo do not refresh when it changes.
            set { if (_sysno != value) { _sysno = value; } }
            get { return _sysno; }
        }
        private string _usercode;
        public string UserCode
        {
            set { if (_usercode != value) { _usercode = value; OnPropertyChanged("UserCode"); } }
            get { return _usercode; }
        }
        private string _username;
        public string UserName
        {
            set { if (_username != value) { _username = value; OnPropertyChanged("UserName"); } }
            get { return _username; }
        }
        private string _userpsd;
        public string UserPsd
        {
            // Stored exactly as passed. String != compares ordinally, so a change in letter case
            // alone counts as a change and notifies.
            set { if (_userpsd != value) { _userpsd = value; OnPropertyChanged("UserPsd"); } }
            get { return _userpsd; }
        }
        private EBitSizeType bitSizeType;
        public EBitSizeType BitSizeType
        {
            get { return bitSizeType; }
            set { if (bitSizeType != value) { bitSizeType = value; OnPropertyChanged("BitSizeType"); } }
        }
        #endregion Model
    }
}
