namespace TELRITRO.Core.Forms
{
    partial class LogCtl
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.cmLogItem = new System.Windows.Forms.ContextMenu();
            this.miAutoDel100 = new System.Windows.Forms.MenuItem();
            this.miAutoScroll = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.miCopy = new System.Windows.Forms.MenuItem();
            this.miCopyErrors = new System.Windows.Forms.MenuItem();
            this.menuItem6 = new System.Windows.Forms.MenuItem();
            this.miSummaryShow = new System.Windows.Forms.MenuItem();
            this.miClr = new System.Windows.Forms.MenuItem();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.logLv = new System.Windows.Forms.ListView();
            this.SuspendLayout();
            // 
            // cmLogItem
            // 
            this.cmLogItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miCopy,
            this.miCopyErrors,
            this.menuItem2,
            this.miAutoScroll,
            this.miAutoDel100,
            this.menuItem6,
            this.miSummaryShow,
            this.miClr});
            this.cmLogItem.Popup += new System.EventHandler(this.logContextMenu_Popup);
            // 
            // miAutoDel100
            // 
            this.miAutoDel100.Index = 4;
            this.miAutoDel100.Text = "自動削除";
            this.miAutoDel100.Click += new System.EventHandler(this.miAutoDelete_Click);
            // 
            // miAutoScroll
            // 
            this.miAutoScroll.Index = 3;
            this.miAutoScroll.Text = "自動スクロール (&S)";
            this.miAutoScroll.Click += new System.EventHandler(this.miAutoScroll_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Index = 2;
            this.menuItem2.Text = "-";
            // 
            // miCopy
            // 
            this.miCopy.Index = 0;
            this.miCopy.Text = "全てコピー (&A)";
            this.miCopy.Click += new System.EventHandler(this.miCopy_Click);
            // 
            // miCopyErrors
            // 
            this.miCopyErrors.Index = 1;
            this.miCopyErrors.Text = "全てのエラーをコピー (&E)";
            this.miCopyErrors.Click += new System.EventHandler(this.miCopyAllError_Click);
            // 
            // menuItem6
            // 
            this.menuItem6.Index = 5;
            this.menuItem6.Text = "-";
            // 
            // miSummaryShow
            // 
            this.miSummaryShow.Index = 6;
            this.miSummaryShow.Text = "集計情報を表示 (&M)";
            this.miSummaryShow.Click += new System.EventHandler(this.miSummaryShow_Click);
            // 
            // miClr
            // 
            this.miClr.Index = 7;
            this.miClr.Text = "全て削除 (&C)";
            this.miClr.Click += new System.EventHandler(this.miClear_Click);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "#";
            this.columnHeader1.Width = 35;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "分類";
            this.columnHeader2.Width = 48;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "日時";
            this.columnHeader4.Width = 80;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "ログメッセージ";
            this.columnHeader3.Width = 2000;
            // 
            // logLv
            // 
            this.logLv.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader4,
            this.columnHeader3});
            this.logLv.ContextMenu = this.cmLogItem;
            this.logLv.Dock = System.Windows.Forms.DockStyle.Fill;
            this.logLv.FullRowSelect = true;
            this.logLv.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.logLv.HideSelection = false;
            this.logLv.Location = new System.Drawing.Point(0, 0);
            this.logLv.Name = "logLv";
            this.logLv.Size = new System.Drawing.Size(672, 280);
            this.logLv.TabIndex = 3;
            this.logLv.UseCompatibleStateImageBehavior = false;
            this.logLv.View = System.Windows.Forms.View.Details;
            this.logLv.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.logLv_MouseDoubleClick);
            this.logLv.SelectedIndexChanged += new System.EventHandler(this.logLv_SelectedIndexChanged);
            // 
            // LogCtl
            // 
            this.Controls.Add(this.logLv);
            this.Name = "LogCtl";
            this.Size = new System.Drawing.Size(672, 280);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ContextMenu cmLogItem;
        private System.Windows.Forms.MenuItem miClr;
        private System.Windows.Forms.MenuItem miSummaryShow;
        private System.Windows.Forms.MenuItem menuItem2;
        private System.Windows.Forms.MenuItem miCopy;
        private System.Windows.Forms.MenuItem miAutoDel100;
        private System.Windows.Forms.MenuItem miAutoScroll;
        private System.Windows.Forms.MenuItem menuItem6;
        private System.Windows.Forms.MenuItem miCopyErrors;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ListView logLv;
    }
}
