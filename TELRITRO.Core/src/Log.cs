/*
 * Collects log entries in a process-wide queue and pushes each one to subscribers as it is
 * written. Every public writer funnels into Out, which builds the entry text from the message, an
 * optional quoted file name and the chain of exception messages. AddQueue then numbers the entry,
 * bumps the per-type counters and enqueues it under a lock. After queuing, Out raises NotifyOut
 * and NotifyOutText, swallowing handler exceptions, and returns the entry's text. Consumers drain
 * entries by calling GetQueue repeatedly until it returns null.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Diagnostics;

namespace TELRITRO.Core {
	public static class Log {

		/// <summary>ログを連続的にログを出力する関数のデリゲート</summary>
		public delegate void HNotifyOut(DateTime dt, string txt, string fn, Exception x, LogItemType type);

		/// <summary>ログを文字配列で出力する関数のデリゲート</summary>
		public delegate void HNotifyOutText(String txt);

		/// <summary>ログを連続的にログを出力するイベント</summary>
		public static event Log.HNotifyOut NotifyOut;

		/// <summary>ログを文字配列で出力するイベント</summary>
		public static event Log.HNotifyOutText NotifyOutText;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		static volatile Queue<LogItem> logs = new Queue<LogItem>();

		/// <summary>
		/// This is the sequence counter for entry indexes: Interlocked.Increment makes the first
		/// entry 1 and gives each concurrent writer a distinct value.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		static int no;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		static int cntError;
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		static int cntWarn;
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		static int cntDebug;

		public static string Verion {
			get { return "20130316"; }
		}

		/// <summary>GetQueue()でアイテムを取得できるかどうか</summary>
		/// <remarks>【使い方のパターン】処理毎に GetQueue() を呼びつづけることを想定</remarks>
		public static bool IsGetAvailable {
			// Count is read without the lock, so the answer may be out of date by the time
			// GetQueue runs; a null from GetQueue is the reliable sign of an empty queue.
			get { return logs.Count > 0; }
		}

		private static void AddQueue(LogItem src) {
			// The local no shadows the field, and Log.no names the shared counter. Indexes are
			// unique, but two threads may enqueue in a different order than their indexes.
			int no = System.Threading.Interlocked.Increment(ref Log.no);
			// Only Error, Debug and Warning are counted; Message, Notice, Send, Receive and Detail
			// entries are numbered and queued but leave the counters alone.
			switch (src.Type) {
				case LogItemType.Error:
					System.Threading.Interlocked.Increment(ref Log.cntError);
					break;
				case LogItemType.Debug:
					System.Threading.Interlocked.Increment(ref Log.cntDebug);
					break;
				case LogItemType.Warning:
					System.Threading.Interlocked.Increment(ref Log.cntWarn);
					break;
			}
			src.Index = no;
			lock (logs) {
				logs.Enqueue(src);
			}
		}

		/// <summary>ログ情報（を一つ、もし無ければ null ）取得する</summary>
		/// <remarks>【使い方のパターン】処理毎に GetQueue() を呼びつづけることを想定</remarks>
		public static LogItem GetQueue() {
			// Holding the lock around both the Count check and Dequeue keeps two readers from both
			// reaching for the same last item.
			lock (logs) {
				if (logs.Count > 0) {
					return logs.Dequeue();
				}
			}
			return null;
		}

		/// <summary>例外オブジェクトのメッセージをその内部例外まで再帰的に結合したテキスト(ファイル名を付けない場合)を得る</summary>
		private static string ExceptionToText(Exception x) {
			// Each level is wrapped in parentheses nested inside the outer one: an exception A
			// with inner B gives (A(B)), and null gives an empty string.
			return (x == null) ? "" : "(" + x.Message + ExceptionToText(x.InnerException) + ")";
		}

		/// <summary>ログを出力する</summary>
		/// <remarks>ログ出力に失敗しても例外は飛ばさない</remarks>
		private static string Out(string txt, string fn, Exception x, LogItemType type) {
			// fn must not be null, since its Length is read, and an empty fn adds nothing. Text
			// load failed, fn a.xml and an exception boom become load failed 'a.xml'(boom).
			LogItem log = new LogItem(type, 0, txt + ((fn.Length > 0) ? " '" + fn + "'" : "") + ExceptionToText(x));
			// The entry is queued before any handler runs, so it reaches the queue even if a
			// handler throws.
			AddQueue(log);
			if (NotifyOut != null) {
				try {
					// An exception from one subscriber is swallowed but ends the multicast call,
					// so later subscribers to this event miss the entry; NotifyOutText is still
					// raised.
					NotifyOut(log.DateAndTime, txt, fn, x, type);
				} catch { }
			}
			if (NotifyOutText != null) {
				try {
					NotifyOutText(log.LogText);
				} catch { }
			}
			return log.LogText;
		}

		/// <summary>ログ出力する（メッセージ・ファイル名）</summary>
		public static string Msg(string txt, string fn) {
			return Out(txt, fn, null, LogItemType.Message);
		}

		/// <summary>ログ出力する（メッセージ）</summary>
		public static string Msg(string txt) {
			return Out(txt, "", null, LogItemType.Message);
		}

		/// <summary>ログ出力する（メッセージのフォーマット）</summary>
		public static string MsgFormat(string fmt, params object[] prms) {
			// Formats with the current culture, as NoticeFormat, SendFormat, RecvFormat and
			// DetailFormat also do, unlike the Err, Warn and Dbg format methods, which use the
			// invariant culture.
			return Out(string.Format(fmt, prms), "", null, LogItemType.Message);
		}

		public static string Notice(string txt, string fn) {
			return Out(txt, fn, null, LogItemType.Notice);
		}
		public static string Notice(string txt) {
			return Out(txt, "", null, LogItemType.Notice);
		}
		public static string NoticeFormat(string fmt, params object[] prms) {
			return Out(string.Format(fmt, prms), "", null, LogItemType.Notice);
		}




		/// <summary>ログ出力する（エラーのログ、例外情報とファイル名）</summary>
		public static string Err(string txt, string fn, Exception x) {
			return Out(txt, fn, x, LogItemType.Error);
		}

		/// <summary>ログ出力する（エラーのログ、例外情報）</summary>
		public static string Err(string txt, Exception x) {
			// The shorter Err overloads fill in an empty file name or a null exception and route
			// through the three-argument form; Warn and Dbg follow the same pattern.
			return Err(txt, "", x);
		}

		/// <summary>ログ出力する（エラーのログ、ファイル名）</summary>
		public static string Err(string txt, string fn) {
			return Err(txt, fn, null);
		}

		/// <summary>ログ出力する（エラーのログ）</summary>
		public static string Err(string txt) {
			return Err(txt, "", null);
		}

		/// <summary>ログ出力する（エラーのエラーのログ、フォーマット文字列をInvariantCultureで生成）</summary>
		public static string ErrFormat(string fmt, params object[] prms) {
			return Out(string.Format(CultureInfo.InvariantCulture, fmt, prms), "", null, LogItemType.Error);
		}
		/// <summary>ログ出力する（エラーのエラーのログ、フォーマット文字列をInvariantCultureで生成、例外情報）</summary>
		public static string ErrFormat(Exception x, string fmt, params object[] prms) {
			return Out(string.Format(CultureInfo.InvariantCulture, fmt, prms), "", x, LogItemType.Error);
		}
		/// <summary>ログ出力する（エラーのエラーのログ、フォーマット文字列をInvariantCultureで生成、例外情報）</summary>
		public static string ErrFormat(Exception x, string fn, string fmt, params object[] prms) {
			return Out(string.Format(CultureInfo.InvariantCulture, fmt, prms), fn, x, LogItemType.Error);
		}



		/// <summary>ログ出力する（警告のログ、例外情報とファイル名）</summary>
		public static string Warn(string txt, string fn, Exception x) {
			return Out(txt, fn, x, LogItemType.Warning);
		}

		/// <summary>ログ出力する（警告のログ、例外情報）</summary>
		public static string Warn(string txt, Exception x) {
			return Warn(txt, "", x);
		}

		/// <summary>ログ出力する（警告のログ、ファイル名）</summary>
		public static string Warn(string txt, string fn) {
			return Warn(txt, fn, null);
		}

		/// <summary>ログ出力する（警告のログ）</summary>
		public static string Warn(string txt) {
			return Warn(txt, "", null);
		}

		/// <summary>ログ出力する（警告のログ、フォーマット文字列をInvariantCultureで生成）</summary>
		public static string WarnFormat(string fmt, params object[] prms) {
			return Out(string.Format(CultureInfo.InvariantCulture, fmt, prms), "", null, LogItemType.Warning);
		}
		/// <summary>ログ出力する（警告のログ、フォーマット文字列をInvariantCultureで生成、例外情報）</summary>
		public static string WarnFormat(Exception x, string fmt, params object[] prms) {
			return Out(string.Format(CultureInfo.InvariantCulture, fmt, prms), "", x, LogItemType.Warning);
		}
		/// <summary>ログ出力する（警告のログ、フォーマット文字列をInvariantCultureで生成、例外情報）</summary>
		public static string WarnFormat(Exception x, string fn, string fmt, params object[] prms) {
			return Out(string.Format(CultureInfo.InvariantCulture, fmt, prms), fn, x, LogItemType.Warning);
		}



		/// <summary>ログ出力する（デバッグのログ、例外情報とファイル名）</summary>
		public static string Dbg(string txt, string fn, Exception x) {
			return Out(txt, fn, x, LogItemType.Debug);
		}

		/// <summary>ログ出力する（デバッグのログ、例外情報）</summary>
		public static string Dbg(string txt, Exception x) {
			return Dbg(txt, "", x);
		}

		/// <summary>ログ出力する（デバッグのログ、ファイル名）</summary>
		public static string Dbg(string txt, string fn) {
			return Dbg(txt, fn, null);
		}

		/// <summary>ログ出力する（デバッグのログ）</summary>
		public static string Dbg(string txt) {
			return Dbg(txt, "", null);
		}

		/// <summary>ログ出力する（デバッグのログ、フォーマット文字列をInvariantCultureで生成、例外情報）</summary>
		public static string DbgFormat(Exception x, string fmt, params object[] prms) {
			return Out(string.Format(CultureInfo.InvariantCulture, fmt, prms), "", x, LogItemType.Debug);
		}
		/// <summary>ログ出力する（デバッグのログ、フォーマット文字列をInvariantCultureで生成、例外情報）</summary>
		public static string DbgFormat(Exception x, string fn, string fmt, params object[] prms) {
			return Out(string.Format(CultureInfo.InvariantCulture, fmt, prms), fn, x, LogItemType.Debug);
		}


		/// <summary>ログ出力する（送信のログ、ファイル名）</summary>
		public static string Send(string txt, string fn) {
			return Out(txt, fn, null, LogItemType.Send);
		}

		/// <summary>ログ出力する（送信のログ）</summary>
		public static string Send(string txt) {
			return Out(txt, "", null, LogItemType.Send);
		}
		
		/// <summary>ログ出力する（送信のログ、フォーマット文字列）</summary>
		public static string SendFormat(string fmt, params object[] prms) {
			return Out(string.Format(fmt, prms), "", null, LogItemType.Send);
		}


		/// <summary>ログ出力する（受信のログ、ファイル名）</summary>
		public static string Recv(string txt, string fn) {
			return Out(txt, fn, null, LogItemType.Receive);
		}

		/// <summary>ログ出力する（受信のログ）</summary>
		public static string Recv(string txt) {
			return Out(txt, "", null, LogItemType.Receive);
		}
		
		/// <summary>ログ出力する（受信のログ、フォーマット文字列）</summary>
		public static string RecvFormat(string fmt, params object[] prms) {
			return Out(string.Format(fmt, prms), "", null, LogItemType.Receive);
		}

		public static string Detail(string txt, string fn) {
			return Out(txt, fn, null, LogItemType.Detail);
		}

		public static string Detail(string txt) {
			return Out(txt, "", null, LogItemType.Detail);
		}
		public static string DetailFormat(string fmt, params object[] prms) {
			return Out(string.Format(fmt, prms), "", null, LogItemType.Detail);
		}

		/// <summary>ログ集計情報をクリアする</summary>
		public static void LogSummaryClear() {
			// Only the three counters are reset, and the entry index in no keeps counting; these
			// writes are plain assignments, not Interlocked.
			cntError = cntWarn = cntDebug = 0;
		}

		/// <summary>ログ集計情報を出力する</summary>
		public static void LogSummary() {
			// The summary is itself logged as a Message, so it enters the queue and raises the
			// events but does not change the counters.
			Log.MsgFormat("❏ *** ログ集計情報 (Error={0} , Warning={1} , Debug={2}) ***", cntError, cntWarn, cntDebug);
		}
	}
}
