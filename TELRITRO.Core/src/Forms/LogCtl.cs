/*
 * Shows entries from the static Log queue in a details ListView, one row per entry with index,
 * type label, timestamp and text. When the handle is created outside the designer, a background
 * thread polls Log and raises the private OnNotifyLog event for each item. The handler marshals
 * each item onto the UI thread with Invoke, where AddLogItem builds the colored row. Handle
 * destruction and Dispose set isReqDispsoe so the thread leaves its loop; a recreated handle
 * resets the flag and starts a fresh thread. The context menu toggles auto-delete and auto-scroll,
 * copies rows as tab-separated text, and clears the list and the summary, and a double-click opens
 * a detail form for one row.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.Drawing;
using System.Reflection;
using System.Diagnostics;
using System.Globalization;

namespace TELRITRO.Core.Forms
{
    /// <summary>
    /// ログ表示を行うコントロールです。
    /// このコントロールはアプリ毎に1個のみ配置可能です。
    /// </summary>
    [Description("ログ表示を行うコントロールです。このコントロールはアプリ毎に1個のみ配置可能です。")]
    public partial class LogCtl : UserControl
    {
        /// <summary>
        /// Dispose要求を落ち着いて受けるための待ち
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        volatile Boolean isReqDisposeWait = false;

        /// <summary>
        /// 自動削除を行うかどうか true:行う
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        Boolean isAutoDelete = false;
        /// <summary>
        /// Dispose要求を受けた時のThreadManのループブレイクループを通知するため
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        volatile Boolean isReqDispsoe = false;

        /// <summary>
        /// ログを跳ね返すハンドラスレッド
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        Thread th = null;

        /// <summary>
        /// ログを追加する時に先頭に追加する場合true
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        Boolean isAddTopMode = false;

        /// <summary>
        /// 自動スクロール
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        Boolean isAutoScrollMode = true;

        /// <summary>
        /// 自動削除を行うかどうか true:行う
        /// </summary>
        public Boolean IsAutoDelete
        {
            // AddLogItem reads this flag on every insert, so a change takes effect with the next
            // row; rows already shown are not trimmed until then.
            get { return isAutoDelete; }
            set { isAutoDelete = value; }
        }


        /// <summary>
        /// バージョン
        /// </summary>
        public static String Version
        { get { return "20130318"; } }

        /// <summary>
        /// コントロールのバージョン
        /// </summary>
        [Description("コントロールのバージョンです。")]
        [Category("LogCtl")]
        [Browsable(true)]
        public String ControlVersion
        {
            get
            {
                return LogCtl.Version;
            }
        }

        /// <summary>
        /// ログを追加する時に先頭に追加する場合true
        /// </summary>
        [Description("ログを先頭に追加する場合true。最後に追加する場合はfalseを指定。")]
        [Category("LogCtl")]
        [Browsable(true)]
        public Boolean IsAddTopMode
        {
            // Only new rows follow this flag; existing rows keep their order, and auto-delete
            // picks which end to trim from the current value.
            get { return isAddTopMode; }
            set { isAddTopMode = value; }
        }


        /// <summary>
        /// Log新着通知
        /// </summary>
        event Action<LogItem> OnNotifyLog;

        /// <summary>
        /// コントロールコンストラクタ
        /// </summary>
        public LogCtl()
        {
            // InitializeComponent must run first, because the reflection step below sets the
            // non-public DoubleBuffered property on logLv, which is still null before it.
            InitializeComponent();

            //ダブルバッファリングを有効 http://sourceforge.jp/forum/forum.php?thread_id=3244350&forum_id=378099
            typeof(ListView).GetProperty("DoubleBuffered",
                BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.InvokeMethod).SetValue(logLv, true, BindingFlags.SetProperty, null, null, null);
        }

        protected override void Dispose(Boolean disposing)
        {
            // Setting the flag makes the dispatch thread return at its next check, before base
            // disposal tears down the control it invokes on.
            isReqDispsoe = true;
            while (isReqDisposeWait) Thread.Sleep(200);

            // Designer components are released only on an explicit dispose, not from a finalizer.
            if (disposing) if (components != null) components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// ハンドル破棄ハンドラ
        /// </summary>
        /// <param name="e"></param>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            // The thread must stop before the handle goes away, because its Invoke calls need the
            // handle. Join waits for it to end, and clearing th and the handler lets a later handle
            // creation start a new thread.
            isReqDispsoe = true;
            if (th != null)
            {
                th.Abort();
                th.Join();
                th = null;
            }
            // Without removing the handler here, each handle recreation would add another
            // subscription in OnHandleCreated and every log item would be added once per
            // subscription.
            OnNotifyLog -= new Action<LogItem>(LogCtl_OnNotifyLog);
            base.OnHandleDestroyed(e);
        }

        /// <summary>
        /// ハンドル初期化完了ハンドラ
        /// </summary>
        /// <param name="e"></param>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);

            // In the designer, no thread is started and nothing is subscribed, so the design
            // surface never pulls from the Log queue.
            if (DesignMode == false)
            {
                OnNotifyLog += new Action<LogItem>(LogCtl_OnNotifyLog);

                // A previous OnHandleDestroyed left this flag true; without resetting it, the new
                // thread would return on its first check.
                isReqDispsoe = false;
                th = new Thread(this.LogMessageDispatchThreadMain);
                // A background thread does not keep the process alive, and the lowest priority
                // keeps log polling behind the UI and other work.
                th.Priority = ThreadPriority.Lowest;
                th.IsBackground = true;
                th.Name = "LogCtl:Log→GUI分配スレッド";
                th.Start();
            }
        }

        /// <summary>
        /// ログハンドラスレッド
        /// </summary>
        void LogMessageDispatchThreadMain()
        {
            while (true)
            {
                // The flag is checked once per pass here and again inside the batch loop, so a
                // stop request ends the thread within one item plus one sleep.
                if (isReqDispsoe) return;

                // Created is required because Invoke in the handler needs a live window handle;
                // without it the thread only waits.
                if (Log.IsGetAvailable && Created)
                    try
                    {
                        int cnt=0;
                        // The post-increment compares 0 through 25 before failing at 26, so one
                        // pass delivers at most 26 items before the 50 ms pause.
                        while (isReqDispsoe == false && cnt++ <= 25)
                        {
                            LogItem item = Log.GetQueue();
                            // A null item means the queue is empty, so the batch ends early.
                            if (item == null) break;

                            // The null check covers the window after OnHandleDestroyed has removed
                            // the handler but before the thread has stopped.
                            if(OnNotifyLog!=null)
                                OnNotifyLog(item);
                        }
                    }
                    catch (Exception)
                    { }
                else
                    Thread.Sleep(350);

                // Each pass ends with this pause, so a busy queue is drained in batches about 50
                // ms apart and an idle pass waits 400 ms in total.
                Thread.Sleep(50);
            }
        }

        void LogCtl_OnNotifyLog(LogItem i)
        {
            // The lambda adds the captured item i; the argument passed through Invoke is the same
            // item, and failures inside AddLogItem are discarded.
            Action<LogItem> invoke = (src)=>
                {
                    try 
                    {
                        AddLogItem(i); 
                    }catch {}
                };
            try
            {
                // Invoke blocks the dispatch thread until the UI thread has added the row, so rows
                // appear in queue order; errors such as a handle already gone are swallowed.
                this.Invoke(invoke, i);
            }catch {}
        }

        /// <summary>
        /// ログアイテムを追加する
        /// </summary>
        /// <param name="i"></param>
        void AddLogItem(LogItem i)
        {
            // The same lock on logLv is taken by the copy and double-click handlers that read
            // rows.
            lock (logLv)
            {
                ListViewItem lvi;
                // In top mode the newest row is inserted at index 0; otherwise it is appended, and
                // the auto-delete and scroll steps follow the same choice.
                if (isAddTopMode)
                    lvi = logLv.Items.Insert(0, i.Index + "");
                else
                    lvi = logLv.Items.Add(i.Index + "");

                switch (i.Type)
                {
                    case LogItemType.Error:
                        lvi.SubItems.Add("エラー");
                        break;
                    case LogItemType.Warning:
                        lvi.SubItems.Add("警告");
                        break;
                    case LogItemType.Debug:
                        lvi.SubItems.Add("Debug");
                        break;
                    case LogItemType.Notice:
                        lvi.SubItems.Add("通知");
                        break;
                    case LogItemType.Message:
                        lvi.SubItems.Add("情報");
                        break;
                    case LogItemType.Send:
                        lvi.SubItems.Add("Send");
                        break;
                    case LogItemType.Receive:
                        lvi.SubItems.Add("Receive");
                        break;
                    case LogItemType.Detail:
                        lvi.SubItems.Add("Detail");
                        break;
                    default:
                        lvi.SubItems.Add("Unknown!");
                        break;
                }

                // Only minutes and seconds are padded to two digits and milliseconds to three, so
                // hour 9, minute 5, second 3, millisecond 7 give 9:05:03.007, followed by the
                // year/month/day with no padding.
                lvi.SubItems.Add(String.Format(
                    CultureInfo.InvariantCulture,
                    "{0}:{1:D2}:{2:D2}.{3:D3} {4}/{5}/{6}",
                    i.DateAndTime.Hour,
                    i.DateAndTime.Minute,
                    i.DateAndTime.Second,
                    i.DateAndTime.Millisecond,
                    i.DateAndTime.Year,
                    i.DateAndTime.Month,
                    i.DateAndTime.Day
                ));
                // Line feeds are dropped and carriage returns become ↵, so a\r\nb shows as a↵b,
                // while text split only by \n is joined with no marker.
                lvi.SubItems.Add(i.LogText.Replace("\n", "").Replace("\r", "↵"));
                // The original LogItem is kept in Tag so the error copy and the detail form use
                // its fields, not the shortened display text.
                lvi.Tag = i;

                // Only Notice, Debug, Error and Warning rows are recolored; Error and Warning use
                // the same two colors with foreground and background swapped.
                switch (i.Type)
                {
                    case LogItemType.Notice:
                        {
                            lvi.ForeColor = Color.FromArgb(10, 140, 255);
                            lvi.BackColor = Color.FromArgb(200, 255, 200);
                        }
                        break;
                    case LogItemType.Debug:
                        {
                            lvi.ForeColor = Color.FromArgb(255, 100, 255);
                            lvi.BackColor = Color.FromArgb(100, 0, 100);
                        }
                        break;
                    case LogItemType.Error:
                        {
                            lvi.ForeColor = Color.FromArgb(255, 255, 128);
                            lvi.BackColor = Color.FromArgb(255, 50, 200);
                        }
                        break;
                    case LogItemType.Warning:
                        {
                            lvi.ForeColor = Color.FromArgb(255, 50, 200);
                            lvi.BackColor = Color.FromArgb(255, 255, 128);
                        }
                        break;
                }

                // Each add removes at most three rows from the oldest end, so a backlog shrinks
                // gradually: with 150 rows, one add makes 151 and trimming leaves 148, until the
                // count settles at 100.
                if (isAutoDelete)
                {
                    if (logLv.Items.Count > 100)
                        logLv.Items.RemoveAt(isAddTopMode ? logLv.Items.Count - 1 : 0);

                    if (logLv.Items.Count > 100)
                        logLv.Items.RemoveAt(isAddTopMode ? logLv.Items.Count - 1 : 0);

                    if (logLv.Items.Count > 100)
                        logLv.Items.RemoveAt(isAddTopMode ? logLv.Items.Count - 1 : 0);
                }

                // The newly added row is scrolled into view whichever end it was placed at.
                if (isAutoScrollMode) lvi.EnsureVisible();
            }
        }

        private void miClear_Click(object sender, EventArgs e)
        {
            logLv.Items.Clear();
            // Clearing also resets the Log summary, so a later summary does not count rows that
            // are no longer shown.
            Log.LogSummaryClear();
        }

        private void miAutoDelete_Click(object sender, EventArgs e)
        {
            isAutoDelete = !isAutoDelete;
        }

        private void logContextMenu_Popup(object sender, EventArgs e)
        {
            // The toggle handlers only flip flags, so the check marks are synced from them each
            // time the menu opens.
            miAutoDel100.Checked = isAutoDelete;
            miAutoScroll.Checked = isAutoScrollMode;
        }

        /// <summary>
        /// ログ自動削除機能を有効にします
        /// </summary>
        public void ExecSetLogAutoDelete()
        {
            // This only switches auto-delete on, which has the same effect as setting IsAutoDelete
            // to true.
            isAutoDelete = true;
        }

        private void miCopy_Click(object sender, EventArgs e)
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                // The output is a tab-separated header plus one CRLF-ended line per row, in
                // display order, using the shown text of the four columns.
                sb.AppendLine("Index\tType\tDate and time\tLog message");
                lock (logLv)
                {
                    for (int i=0; i < logLv.Items.Count; i++)
                    {
                        ListViewItem lvi = logLv.Items[i];
                        sb.AppendFormat(
                            CultureInfo.InvariantCulture,
                            "{0}\t{1}\t{2}\t{3}\r\n",
                            lvi.SubItems[0].Text,
                            lvi.SubItems[1].Text,
                            lvi.SubItems[2].Text,
                            lvi.SubItems[3].Text
                            );
                    }
                }
                // Any failure while building the text or writing to the clipboard is swallowed, so
                // the menu action does nothing on error.
                Clipboard.SetDataObject(sb.ToString());
            }
            catch { }
        }

        private void miAutoScroll_Click(object sender, EventArgs e)
        {
            isAutoScrollMode = !isAutoScrollMode;
        }

        private void miSummaryShow_Click(object sender, EventArgs e)
        {
            // The summary is produced by Log, not by this control; the Clear item resets the same
            // summary.
            Log.LogSummary();
        }

        private void miCopyAllError_Click(object sender, EventArgs e)
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("Index\tType\tDate and time\tLog message");
                lock (logLv)
                {
                    for (int i = 0; i < logLv.Items.Count; i++)
                    {
                        ListViewItem lvi = logLv.Items[i];
                        // Only Error rows are copied.
                        if ((lvi.Tag as LogItem).Type != LogItemType.Error)
                            continue;

                        sb.AppendFormat(
                            CultureInfo.InvariantCulture,
                            "{0}\t{1}\t{2}\t{3}\r\n",
                            lvi.SubItems[0].Text,
                            lvi.SubItems[1].Text,
                            lvi.SubItems[2].Text,
                            lvi.SubItems[3].Text
                            );
                    }
                }
                Clipboard.SetDataObject(sb.ToString());
            }
            catch { }
        }

        private void logLv_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void logLv_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            String str = "";
            Int32 idx;
            LogItemType type;
            DateTime dt;

            lock (logLv)
            {
                // The detail form opens only when exactly one row is selected; the fields are
                // copied under the lock so the form is built from a consistent item.
                if (logLv.SelectedItems.Count == 1)
                {
                    LogItem li = (LogItem)(logLv.SelectedItems[0].Tag);
                    str = li.LogText;
                    idx = li.Index;
                    type = li.Type;
                    dt = li.DateAndTime;
                }
                else return;
            }

            LogDetailForm f = new LogDetailForm();
            f.LogText = str;
            f.idx = idx;
            f.dt = dt;
            f.type = type;
            // Show is non-modal, so each double-click opens a separate detail form.
            f.Show();
        }
    }
}
