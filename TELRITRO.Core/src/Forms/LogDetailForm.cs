using System;
using System.Windows.Forms;

namespace TELRITRO.Core.Forms
{
    /// <summary>
    /// ログ1件の全文と、インデックス・分類・日時を表示するフォームです。
    /// </summary>
    public partial class LogDetailForm : Form
    {
        /// <summary>
        /// ログのインデックス
        /// </summary>
        public Int32 idx;

        /// <summary>
        /// ログの日時
        /// </summary>
        public DateTime dt;

        /// <summary>
        /// ログの分類
        /// </summary>
        public LogItemType type;

        /// <summary>
        /// ログの全文（改行はそのまま表示する）
        /// </summary>
        public String LogText
        {
            get { return txtLog.Text; }
            // TextBox breaks lines only at CRLF, so a lone LF is widened to CRLF.
            set { txtLog.Text = (value ?? "").Replace("\r\n", "\n").Replace("\n", "\r\n"); }
        }

        /// <summary>
        /// フォームコンストラクタ
        /// </summary>
        public LogDetailForm()
        {
            InitializeComponent();
        }

        private void LogDetailForm_Load(object sender, EventArgs e)
        {
            // The fields are set after construction, so the header is filled in when the form loads.
            lblInfo.Text = String.Format("#{0}  {1}  {2}", idx, type, dt.ToTimeStampString());
        }
    }
}
