using System;
using System.Diagnostics;
using System.Drawing.Imaging;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace TELRITRO.Core
{
    /// <summary>
    /// Item of log entry
    /// </summary>
    [Serializable]
    public class LogItem :ICloneable
    {
        /// <summary>
        /// Index
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        int idx = 0;
        /// <summary>
        /// Index is the only value that can change after creation.
        /// </summary>
        public int Index { set { idx = value; } get { return idx; } }
        /// <summary>
        /// Type of item
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        LogItemType type = LogItemType.Message;
        public LogItemType Type { get { return this.type; } }
        /// <summary>
        /// Text in item
        /// </summary>
        [XmlIgnore]
        public string LogText { get { return this.message; } }
        /// <summary>
        /// date and time
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        DateTime dt = DateTime.Now;
        /// <summary>
        /// Set once when the item is created and never changed afterwards.
        /// </summary>
        public DateTime DateAndTime { get { return this.dt; } }
        /// <summary>
        /// instance
        /// </summary>
        protected LogItem()
        {

        }
        /// <summary>
        /// Create Item
        /// </summary>
        public LogItem(LogItemType type, int no, string msg)
        {
            this.type = type;
            this.idx = no;
            // A null msg is stored as is, so LogText returns null; the empty default applies only
            // to the protected constructor.
            this.message = msg;
        }
        /// <summary>
        /// Clone
        /// </summary>
        public LogItem TypeClone()
        {
            var instance = new LogItem();
            // Copy the original time, since the new instance otherwise keeps the moment of cloning
            // from its field initializer.
            instance.dt = this.dt;
            instance.message = this.message;
            instance.idx = this.idx;
            instance.type = this.type;
            return instance;
        }
        /// <summary>
        /// Clone
        /// </summary>
        public object Clone()
        {
            // All fields are value types or strings, so the copy shares nothing that can change.
            return this.TypeClone();
        }
        /// <summary>
        /// text
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string message = "";
    }
}
