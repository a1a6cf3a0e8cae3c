/*
 * UI tests for LogCtl and LogDetailForm. Each test shows a form hosting a LogCtl, writes entries
 * through Log, and pumps messages until the ListView shows them. The tests check row columns, type
 * words and colours, and the clipboard copies made from the context menu. They also check opening
 * the detail form by double-click, rows arriving after the handle is recreated, the hundred-row
 * auto-delete limit in both add modes, and the summary row.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using TELRITRO.Core;
using TELRITRO.Core.Forms;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Runs under xvfb-run: each test shows a real form hosting a LogCtl and pumps its messages.
    /// </summary>
    public class LogCtlTests : IDisposable
    {
        readonly Form form = new Form();
        readonly LogCtl ctl = new LogCtl { Dock = DockStyle.Fill };
        readonly ListView lv;

        public LogCtlTests()
        {
            // Emptying Log's queue and summary first keeps earlier tests' entries and counts out
            // of this one.
            LogTests.Drain();
            Log.LogSummaryClear();
            form.Controls.Add(ctl);
            form.Show();
            // The ListView is taken as the control's first child, and every check reads rows from
            // it.
            lv = (ListView)ctl.Controls[0];
        }

        public void Dispose()
        {
            // Detail forms opened during a test are closed as well, otherwise the next test's
            // Single() over OpenForms would see them.
            foreach (var f in Application.OpenForms.OfType<LogDetailForm>().ToArray()) f.Close();
            form.Close();
            form.Dispose();
        }

        internal static void PumpUntil(Func<bool> done)
        {
            // Polls with DoEvents every 20 ms so that queued UI work runs on this thread, and
            // throws TimeoutException after 15 seconds instead of hanging.
            var end = DateTime.Now.AddSeconds(15);
            while (!done())
            {
                if (DateTime.Now > end) throw new TimeoutException();
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        void Click(string textStart)
        {
            // Picks the menu item whose text starts with the prefix and fires its Click; Single
            // throws if none or more than one match.
            lv.ContextMenu.MenuItems.Cast<MenuItem>().Single(m => m.Text.StartsWith(textStart, StringComparison.Ordinal)).PerformClick();
        }

        MenuItem Popup(string textStart)
        {
            // Raises the menu's Popup through the non-public OnPopup without showing the menu,
            // then reads the item.
            typeof(ContextMenu).GetMethod("OnPopup", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(lv.ContextMenu, new object[] { EventArgs.Empty });
            return lv.ContextMenu.MenuItems.Cast<MenuItem>().Single(m => m.Text.StartsWith(textStart, StringComparison.Ordinal));
        }

        string[] Row(int i)
        {
            // The columns are index, type word, timestamp and message.
            return lv.Items[i].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray();
        }

        [Fact]
        public void ShowsEntriesCopiesThemAndOpensTheDetail()
        {
            Log.Msg("first");
            Log.Err("broken", "a.bin");
            Log.Warn("careful");
            PumpUntil(() => lv.Items.Count == 3);

            var row = Row(1);
            // Row 1 is the error: its type word is "エラー" and the extra argument is appended in
            // single quotes.
            Assert.Equal(new[] { "エラー", "broken 'a.bin'" }, new[] { row[1], row[3] });
            // Indexes rise by one per entry.
            Assert.Equal(int.Parse(Row(0)[0]) + 1, int.Parse(row[0]));
            // The timestamp is the time, then the date, e.g. "9:05:03.007 2020/8/6".
            Assert.Matches(new Regex(@"^\d{1,2}:\d\d:\d\d\.\d{3} \d{4}/\d{1,2}/\d{1,2}$"), row[2]);

            Click("全てコピー");
            var all = Clipboard.GetText().Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal("Index\tType\tDate and time\tLog message", all[0]);
            Assert.Equal(string.Join("\t", Row(2)), all[3]);
            Assert.Equal(4, all.Length);

            Click("全てのエラーをコピー");
            var errors = Clipboard.GetText().Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
            // The error copy keeps the header and only the Error row.
            Assert.Equal(new[] { all[0], string.Join("\t", row) }, errors);

            var item = (LogItem)lv.Items[1].Tag;
            lv.Items[1].Selected = true;
            // The double-click is raised through reflection on the selected row, which opens the
            // detail form for that row's item.
            typeof(Control).GetMethod("OnMouseDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(lv, new object[] { new MouseEventArgs(MouseButtons.Left, 2, 5, 5, 0) });
            var detail = Application.OpenForms.OfType<LogDetailForm>().Single();
            var type = detail.type;
            Assert.Equal("broken 'a.bin'", detail.LogText);
            // The form receives the row item's index, type and time.
            Assert.Equal(new object[] { item.Index, "Error", item.DateAndTime }, new object[] { detail.idx, type.ToString(), detail.dt });
        }

        [Fact]
        public void EntriesStillShowAfterTheHandleIsCreatedAgain()
        {
            // A new border style makes the control create its window handle again.
            ctl.BorderStyle = BorderStyle.FixedSingle;
            Log.Msg("after");
            PumpUntil(() => lv.Items.Count > 0);
            // An entry logged after the handle is recreated still reaches the list.
            Assert.Equal("after", Row(0)[3]);
        }

        [Fact]
        public void TypeWordsAndColours()
        {
            Log.Msg("m\r\nnext");
            Log.Notice("n");
            Log.Err("e");
            Log.Warn("w");
            Log.Dbg("d");
            Log.Send("s");
            Log.Recv("r");
            Log.Detail("t");
            PumpUntil(() => lv.Items.Count == 8);

            Assert.Equal(new[] { "情報", "通知", "エラー", "警告", "Debug", "Send", "Receive", "Detail" },
                Enumerable.Range(0, 8).Select(i => Row(i)[1]));
            // A CRLF inside a message shows as '↵' in the row.
            Assert.Equal("m↵next", Row(0)[3]);
            Assert.Equal(new[] { Color.FromArgb(10, 140, 255), Color.FromArgb(200, 255, 200) }, new[] { lv.Items[1].ForeColor, lv.Items[1].BackColor });
            Assert.Equal(new[] { Color.FromArgb(255, 255, 128), Color.FromArgb(255, 50, 200) }, new[] { lv.Items[2].ForeColor, lv.Items[2].BackColor });
            Assert.Equal(new[] { Color.FromArgb(255, 50, 200), Color.FromArgb(255, 255, 128) }, new[] { lv.Items[3].ForeColor, lv.Items[3].BackColor });
            Assert.Equal(new[] { Color.FromArgb(255, 100, 255), Color.FromArgb(100, 0, 100) }, new[] { lv.Items[4].ForeColor, lv.Items[4].BackColor });
            // Send keeps the Message background, while Error's differs.
            Assert.Equal(lv.Items[0].BackColor, lv.Items[5].BackColor);
            Assert.NotEqual(lv.Items[0].BackColor, lv.Items[2].BackColor);
        }

        [Fact]
        public void AutoDeleteKeepsTheNewestHundredRows()
        {
            ctl.ExecSetLogAutoDelete();
            // Draining after switching auto-delete on leaves only the 105 rows below to reach the
            // list.
            LogTests.Drain();
            for (int i = 0; i < 105; i++) Log.Msg("row" + i);
            PumpUntil(() => lv.Items.Count > 0 && Row(lv.Items.Count - 1)[3] == "row104");
            Assert.Equal(100, lv.Items.Count);
            // 105 rows against a limit of 100 drop row0 to row4, so row5 is first.
            Assert.Equal("row5", Row(0)[3]);

            // Rows added at the top are trimmed from the bottom.
            Click("全て削除");
            // In add-top mode the newest row is row 0, so top104 leads and top5 is the 100th row.
            ctl.IsAddTopMode = true;
            for (int i = 0; i < 105; i++) Log.Msg("top" + i);
            PumpUntil(() => lv.Items.Count > 0 && Row(0)[3] == "top104");
            Assert.Equal(100, lv.Items.Count);
            Assert.Equal("top5", Row(99)[3]);
        }

        [Fact]
        public void MenuTogglesClearAndSummary()
        {
            // By default auto-scroll is on and auto-delete is off; each click flips one of them.
            Assert.True(Popup("自動スクロール").Checked);
            Assert.False(Popup("自動削除").Checked);
            Click("自動スクロール");
            Click("自動削除");
            Assert.False(Popup("自動スクロール").Checked);
            Assert.True(Popup("自動削除").Checked);
            Assert.True(ctl.IsAutoDelete);

            Log.Err("e");
            PumpUntil(() => lv.Items.Count == 1);
            Click("全て削除");
            Assert.Empty(lv.Items);

            Click("集計情報を表示");
            PumpUntil(() => lv.Items.Count == 1);
            // After the clear, the summary row reports Error=0 even though one error was logged
            // before it.
            Assert.EndsWith("(Error=0 , Warning=0 , Debug=0) ***", Row(0)[3]);
        }

        [Fact]
        public void DetailFormShowsWhatItWasGiven()
        {
            var f = new LogDetailForm();
            // The LF-only text is widened to CRLF, so the TextBox splits it into two lines.
            f.LogText = "line1\nline2";
            f.idx = 5;
            f.type = LogItemType.Warning;
            f.dt = new DateTime(2020, 8, 6, 9, 5, 3, 7);
            f.Show();
            Application.DoEvents();

            var text = f.Controls.OfType<TextBox>().Single();
            Assert.Equal(new[] { "line1", "line2" }, text.Lines);
            Assert.True(text.ReadOnly);
            // The header is filled on Load from idx, type and dt, with dt as zero-padded date,
            // time and milliseconds.
            Assert.Equal("#5  Warning  2020/08/06 09:05:03.007", f.Controls.OfType<Label>().Single().Text);
        }
    }
}
