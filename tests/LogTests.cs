/*
 * Tests the static Log and the CommonExtensions helpers. Log keeps a shared queue, so each test
 * first empties it with Drain and then reads back only the entries it made. Listeners are attached
 * inside try and removed in finally so they do not receive entries from later tests. The XML tests
 * send an HD61700DisassembleSetting through the file, by-type and byte-array paths, and check that
 * every failure surfaces as IOException. The remaining tests cover timestamp and path formatting,
 * LogItem cloning, and directory creation whose failure is logged instead of thrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using HD61700.Disassembler;
using TELRITRO.Core;
using Xunit;

namespace Tests
{
    public class LogTests
    {
        /// <summary>
        /// Takes entries from Log.GetQueue until it returns null and keeps them in the order
        /// received, which leaves the queue empty for the next assertion.
        /// </summary>
        internal static List<LogItem> Drain()
        {
            var ret = new List<LogItem>();
            for (var i = Log.GetQueue(); i != null; i = Log.GetQueue()) ret.Add(i);
            return ret;
        }

        [Fact]
        public void EveryCallQueuesOneEntryAndNotifies()
        {
            // Discards entries left by earlier tests, so items below holds exactly the sixteen
            // entries logged here.
            Drain();
            var texts = new List<string>();
            var types = new List<LogItemType>();
            Log.HNotifyOutText onText = t => texts.Add(t);
            Log.HNotifyOut onOut = (dt, txt, fn, x, type) => types.Add(type);
            Log.NotifyOutText += onText;
            Log.NotifyOut += onOut;
            try
            {
                // Gives the inner-exception chain that the expected texts show as "(A(B))": each
                // message is followed by its inner one in parentheses.
                var x = new Exception("A", new Exception("B"));
                Log.Msg("m", "a.xml");
                Log.MsgFormat("m{0}", 1);
                Log.Notice("n");
                Log.NoticeFormat("n{0}", 2);
                // A file name is written as " 'b.bin'" and placed before the exception text.
                Log.Err("e", "b.bin", x);
                Log.ErrFormat(x, "e{0}", 3);
                Log.Warn("w", x);
                Log.WarnFormat("w{0}", 4);
                Log.Dbg("d", "c.txt");
                // Format arguments are applied first and the file name follows, so the call gives
                // "d5 'd.txt'(A(B))".
                Log.DbgFormat(x, "d.txt", "d{0}", 5);
                Log.Send("s");
                Log.SendFormat("s{0}", 6);
                Log.Recv("r", "f");
                Log.RecvFormat("r{0}", 7);
                Log.Detail("t");
                Log.DetailFormat("t{0}", 8);
            }
            finally
            {
                Log.NotifyOutText -= onText;
                Log.NotifyOut -= onOut;
            }

            var items = Drain();
            Assert.Equal(new[]
            {
                "m 'a.xml'", "m1", "n", "n2", "e 'b.bin'(A(B))", "e3(A(B))", "w(A(B))", "w4",
                "d 'c.txt'", "d5 'd.txt'(A(B))", "s", "s6", "r 'f'", "r7", "t", "t8",
            }, items.Select(i => i.LogText));
            // Compared as names: xunit under Mono does not match enum collections element-wise.
            Assert.Equal(new[]
            {
                LogItemType.Message, LogItemType.Message, LogItemType.Notice, LogItemType.Notice,
                LogItemType.Error, LogItemType.Error, LogItemType.Warning, LogItemType.Warning,
                LogItemType.Debug, LogItemType.Debug, LogItemType.Send, LogItemType.Send,
                LogItemType.Receive, LogItemType.Receive, LogItemType.Detail, LogItemType.Detail,
            }.Select(t => t.ToString()), items.Select(i => i.Type.ToString()));
            // The indexes run consecutively from the first entry's, so each call numbers exactly
            // one entry. The starting value depends on the shared counter, which earlier tests
            // have advanced.
            Assert.Equal(Enumerable.Range(items[0].Index, 16), items.Select(i => i.Index));
            // The text listener received the same strings in the same order as the queue.
            Assert.Equal(items.Select(i => i.LogText), texts);
            Assert.Equal(items.Select(i => i.Type.ToString()), types.Select(t => t.ToString()));
            // Confirms that Drain left nothing behind, so no call queued a second entry.
            Assert.Null(Log.GetQueue());
        }

        [Fact]
        public void SummaryCountsErrorsWarningsAndDebugUntilCleared()
        {
            Drain();
            // Resets the counters so that entries from earlier tests do not add to the counts
            // checked below.
            Log.LogSummaryClear();
            Log.Err("e");
            Log.Err("e");
            Log.Warn("w");
            Log.Dbg("d");
            Log.Msg("m");
            Log.Notice("n");
            // Logs one summary line, which the assertions find second to last.
            Log.LogSummary();
            Log.LogSummaryClear();
            Log.LogSummary();

            var items = Drain();
            // Two Err, one Warn and one Dbg are counted. Msg and Notice are not among the counted
            // types.
            Assert.EndsWith("(Error=2 , Warning=1 , Debug=1) ***", items[items.Count - 2].LogText);
            Assert.EndsWith("(Error=0 , Warning=0 , Debug=0) ***", items[items.Count - 1].LogText);
            // The summary itself is queued as a Message entry.
            Assert.Equal(LogItemType.Message, items[items.Count - 1].Type);
        }

        [Fact]
        public void ListenerThatThrowsDoesNotStopTheEntry()
        {
            Drain();
            var texts = new List<string>();
            // This listener fails on every entry, to show that the fault does not reach the caller
            // or the other listeners.
            Log.HNotifyOut bad = (dt, txt, fn, x, type) => { throw new InvalidOperationException(); };
            Log.HNotifyOutText onText = t => texts.Add(t);
            Log.NotifyOut += bad;
            Log.NotifyOutText += onText;
            try
            {
                // Msg returns its text even though a NotifyOut handler threw.
                Assert.Equal("kept", Log.Msg("kept"));
            }
            finally
            {
                Log.NotifyOut -= bad;
                Log.NotifyOutText -= onText;
            }
            // Exactly one entry was queued, so the exception did not stop the entry or cause a
            // retry.
            Assert.Equal("kept", Assert.Single(Drain()).LogText);
            Assert.Equal(new[] { "kept" }, texts);
        }

        [Fact]
        public void XmlRoundTripsAnObject()
        {
            // address is unsigned, which is why the check below compares against 0x1234u.
            var set = new HD61700DisassembleSetting { address = 0x1234, IsInternalRom = true };
            var path = Path.GetTempFileName();
            try
            {
                set.SaveToXML(path);
                var file = CommonExtensions.LoadFromXML<HD61700DisassembleSetting>(path);
                var byType = (HD61700DisassembleSetting)CommonExtensions.LoadFromXML(path, typeof(HD61700DisassembleSetting));
                // ToXMLSerialize yields bytes, and FromXML reads them back without using any file.
                var bytes = set.ToXMLSerialize().FromXML<HD61700DisassembleSetting>();

                foreach (var r in new[] { file, byType, bytes })
                {
                    Assert.Equal(0x1234u, r.address);
                    Assert.True(r.IsInternalRom);
                }
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void XmlFailuresComeBackAsIOException()
        {
            // This directory is never created, so both reading and writing under it fail.
            var dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            var missing = Path.Combine(dir, "missing.xml");
            var broken = Path.GetTempFileName();
            try
            {
                // Truncated XML: the address element never closes.
                File.WriteAllText(broken, "<HD61700DisassembleSetting><address>");
                Assert.Throws<IOException>(() => CommonExtensions.LoadFromXML<HD61700DisassembleSetting>(missing));
                Assert.Throws<IOException>(() => CommonExtensions.LoadFromXML<HD61700DisassembleSetting>(broken));
                Assert.Throws<IOException>(() => CommonExtensions.LoadFromXML(broken, typeof(HD61700DisassembleSetting)));
                Assert.Throws<IOException>(() => File.ReadAllBytes(broken).FromXML<HD61700DisassembleSetting>());
                // Well-formed XML of another type is no value of this one.
                var other = new LogTestsXmlOther().ToXMLSerialize();
                Assert.Throws<IOException>(() => other.FromXML<HD61700DisassembleSetting>());
                // Writing also reports its failure as IOException, here because the target
                // directory does not exist.
                Assert.Throws<IOException>(() => new HD61700DisassembleSetting().SaveToXML(missing));
            }
            finally
            {
                File.Delete(broken);
            }
        }

        [Fact]
        public void TextAndPathHelpers()
        {
            // The 7 ms are shown below as ".007". The file header stops at seconds and ends with a
            // hyphen.
            var dt = new DateTime(2020, 8, 6, 9, 5, 3, 7);
            Assert.Equal("20200806-090503-", dt.ToDateTimeFileHeaderString());
            Assert.Equal("2020/08/06 09:05:03.007", dt.ToTimeStampString());

            var src = Path.Combine("w", "a.bin");
            Assert.Equal(Path.Combine("w", "a_dis.txt"), src.AddFileNameTagAndSetExtension("_dis", ".txt"));
            // The extension must include its dot. Passing "txt" throws instead of producing
            // "a_distxt".
            Assert.Throws<ArgumentException>(() => src.AddFileNameTagAndSetExtension("_dis", "txt"));

            Assert.True(File.Exists(CommonExtensions.PathMainExe));
            Assert.Equal(Path.GetDirectoryName(CommonExtensions.PathMainExe), CommonExtensions.PathMainExeDirectory);
            // A relative name is resolved against the executable's directory.
            Assert.Equal(Path.Combine(CommonExtensions.PathMainExeDirectory, "x.txt"), "x.txt".ToAppMainExePathFile());
            // Mono keeps its own registry, which has no Desktop value: the property gives null
            // rather than throwing.
            Assert.Null(CommonExtensions.PathDesktop);

            // The constructor takes type, index and text, in that order, as the assertion below
            // shows.
            var item = new LogItem(LogItemType.Warning, 7, "text");
            var copy = (LogItem)item.Clone();
            Assert.NotSame(item, copy);
            // The copy is a separate object with equal fields, including the timestamp captured
            // when the item was created.
            Assert.Equal(new object[] { 7, LogItemType.Warning, "text", item.DateAndTime },
                new object[] { copy.Index, copy.Type, copy.LogText, copy.DateAndTime });
        }

        [Fact]
        public void DirectoryIsCreatedOrTheFailureLogged()
        {
            var root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            var file = root + ".file";
            try
            {
                var nested = Path.Combine(root, "a", "b");
                // Both missing levels, a and b, are created in a single call.
                CommonExtensions.DirectoryExistGuaranteedNoException(nested, "info");
                Assert.True(Directory.Exists(nested));

                Drain();
                File.WriteAllText(file, "");
                var blocked = Path.Combine(file, "sub");
                // The parent path is a plain file, so creation fails. The helper logs the failure
                // instead of throwing.
                CommonExtensions.DirectoryExistGuaranteedNoException(blocked, "作成失敗");
                var err = Assert.Single(Drain());
                Assert.Equal(LogItemType.Error, err.Type);
                // The error text is the given message, then the path in single quotes, then the
                // exception in parentheses.
                Assert.StartsWith("作成失敗 '" + blocked + "'(", err.LogText);
            }
            finally
            {
                // Recursive delete removes the a/b tree created above.
                Directory.Delete(root, true);
                File.Delete(file);
            }
        }
    }

    /// <summary>
    /// Serializes to well-formed XML whose root does not match HD61700DisassembleSetting, so
    /// reading it as that type fails.
    /// </summary>
    public class LogTestsXmlOther
    {
        public int value = 1;
    }
}
