/*
 * Bindable progress record for a download task: a DownloadFlag status, a task name, and a message
 * key with optional arguments for building the displayed message. The constructors only preset the
 * key and arguments. Every property raises OnPropertyChanged on change, so a view can follow the
 * task as its status moves.
 */
using CymeDor.Entity;

namespace CymeDor.Entity.Model
{
    /// <summary>
    /// 下载信息展现实体
    /// </summary>
    public class DownLoadInfo : BaseEntity
    {
        public DownLoadInfo()
        {
        }

        public DownLoadInfo(string msgKey) {
            this.MsgKey = msgKey;
        }

        /// <summary>
        /// A call with only a key binds to the one-argument overload, so ExtendMessage stays null
        /// rather than empty; (key, "a") stores a one-element string[] in the object[] field.
        /// </summary>
        public DownLoadInfo(string msgKey, params string[] extendMessage) {
            this.MsgKey = msgKey;
            this.ExtendMessage = extendMessage;
        }

        private DownloadFlag downLadStatus;
        /// <summary>
        /// 下载状态
        /// </summary>
        public DownloadFlag DownLoadStatus
        {
            get { return downLadStatus; }
            set {
                if (downLadStatus != value)
                {
                    downLadStatus = value;
                    OnPropertyChanged("DownLoadStatus");
                }
            }
        }
        private string taskName;
        /// <summary>
        /// 任务的名称
        /// </summary>
        public string TaskName
        {
            get { return taskName; }
            set {
                if (taskName != value)
                {
                    taskName = value;
                    OnPropertyChanged("TaskName");
                }
            }
        }

        private string msgKey;
        /// <summary>
        /// 消息Key
        /// </summary>
        public string MsgKey
        {
            get { return msgKey; }
            set {
                if (msgKey != value)
                {
                    msgKey = value;
                    OnPropertyChanged("MsgKey");
                }
            }
        }
        private object[] extendMessage;

        /// <summary>
        /// 参数Key
        /// </summary>
        public object[] ExtendMessage
        {
            get { return extendMessage; }
            set {
                // Compares array references, so editing an element of the same array raises no
                // notification; assign a new array instead.
                if (extendMessage != value)
                {
                    extendMessage = value;
                    OnPropertyChanged("ExtendMessage");
                }
            }
        } 
    }
}
