/*
 * Extension helpers that build timestamp strings, resolve paths from the running executable or the
 * user's desktop, create directories without throwing, and move objects to and from XML with
 * XmlSerializer. The load and save methods share one shape. Each one builds or reuses a serializer
 * and runs it over a file stream or a MemoryStream. Any failure is rethrown as an IOException
 * carrying the type name, the path where there is one, and the inner message. The ref
 * XmlSerializer overloads create a serializer only when the caller's variable is null, and leave
 * it set for the next call.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Security.Permissions;
using System.Xml.Serialization;
using Microsoft.Win32;

namespace TELRITRO.Core {
	/// <summary>ユーティリティメソッドクラス</summary>
	public static class CommonExtensions {

		/// <summary>DateTime 型値について ファイル名先頭付けの文字列表現を得る</summary>
		public static string ToDateTimeFileHeaderString(this DateTime dt) {
			// Fields are zero-padded to a fixed width, giving yyyyMMdd-HHmmss- with a trailing
			// hyphen, so month 3 prints as 03. Names that start with this string sort in time
			// order as plain strings.
			return string.Format(CultureInfo.InvariantCulture,
				"{0:D4}{1:D2}{2:D2}-{3:D2}{4:D2}{5:D2}-",
				dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second);
		}

		/// <summary>DateTime 型値について タイムスタンプ表記の文字列表現を得る</summary>
		public static string ToTimeStampString(this DateTime dt) {
			// Uses the same zero-padding, with slashes, a space, colons and three-digit
			// milliseconds; the invariant culture keeps the digits independent of the current
			// locale.
			return string.Format(CultureInfo.InvariantCulture,
				"{0:D4}/{1:D2}/{2:D2} {3:D2}:{4:D2}:{5:D2}.{6:D3}",
				dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second, dt.Millisecond);
		}

		/// <summary>指定ディレクトリに存在しない部分がある場合、
		/// ディレクトリの生成を行う。例外が発生しうるので、
		/// ディレクトリの生成に失敗した場合、例外を発生させない。</summary>
		/// <param name="path">ディレクトリ</param>
		/// <param name="info">例外発生時に追加表示する情報</param>
		public static void DirectoryExistGuaranteedNoException(string path, string info) {
			// A failure to create the directory is logged with info and the path, not thrown.
			// Callers must not assume the directory exists after this returns.
			if (Directory.Exists(path)) return;
			// CreateDirectory also creates every missing parent level; on failure, info goes to
			// Log.Err as the message text and path as the file name.
			try { Directory.CreateDirectory(path); } catch (Exception ex) { Log.Err(info, path, ex); }
		}

		/// <summary>ファイルからXML逆直列化を試みて、値を得る</summary>
		/// <exception cref="IOException" />
		public static T LoadFromXML<T>(string path, params Type[] types) where T : class {
			// T needs a public parameterless constructor; this call runs outside the try, so a
			// missing constructor or a throwing one is not rewrapped as IOException.
			T data = typeof(T).GetConstructor(new Type[] { }).Invoke(null) as T;
			try {
				// A call with no extra types passes an empty array rather than null through
				// params, so the null branch is taken only when null is passed explicitly.
				var xs = (types == null) ? new XmlSerializer(typeof(T)) : new XmlSerializer(typeof(T), types);
				using (var sr = new StreamReader(path)) {
					var r = xs.Deserialize(sr) as T;
					// A document whose root deserializes to null, or to something not assignable
					// to T, counts as a failure, and the catch below rewraps this IOException like
					// any other error.
					if (r == null) throw new IOException("値が格納されていません");
					data = r;
				}
			} catch (Exception ex) {
				throw new IOException(typeof(T).FullName + "'型の値を読み込めませんでした "
					+ "'" + path + "'(" + ex.Message + ")", ex);
			}
			return data;
		}

		/// <summary>ファイルからXML逆直列化を試みて、値を得る</summary>
		/// <exception cref="IOException" />
		public static T LoadFromXML<T>(string path, ref XmlSerializer xs, params Type[] types) where T : class {
			T data = typeof(T).GetConstructor(new Type[] { }).Invoke(null) as T;
			try {
				// The serializer is built only when the caller's variable is null and is handed
				// back through ref for reuse; once it is set, types is ignored, so a cached
				// serializer must match T.
				if (xs == null) xs = (types == null) ? new XmlSerializer(typeof(T)) : new XmlSerializer(typeof(T), types);
				using (StreamReader sr = new StreamReader(path)) {
					var r = xs.Deserialize(sr) as T;
					if (r == null) throw new IOException("値が格納されていません");
					data = r;
				}
			} catch (Exception ex) {
				throw new IOException(typeof(T).FullName + "'型の値を読み込めませんでした "
					+ "'" + path + "'(" + ex.Message + ")", ex);
			}
			return data;
		}

		/// <summary>ファイルからXML逆直列化を試みて、値を得る</summary>
		/// <exception cref="IOException" />
		public static object LoadFromXML(string path, Type type) {
			// Unlike the generic overloads, this one also accepts non-public parameterless
			// constructors; the instance is still created outside the try.
			object data = type.GetConstructor(
					BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public,
					null, new Type[] { }, null).Invoke(null);
			try {
				XmlSerializer xs = new XmlSerializer(type);
				using (StreamReader sr = new StreamReader(path)) {
					var r = xs.Deserialize(sr);
					if (r == null) {
						throw new IOException("値が格納されていません");
					}
					data = r;
				}
			} catch (Exception ex) {
				throw new IOException(type.FullName + "値を読み込めませんでした "
					+ "'" + path + "'(" + ex.Message + ")", ex);
			}
			return data;
		}

		/// <summary>byte[]をXML逆直列化を試みて、値を得る</summary>
		/// <exception cref="IOException" />
		public static T FromXML<T>(this byte[] src, params Type[] types) where T : class {
			// A null src throws from this constructor before the try, so that error is not
			// converted to IOException.
			using (var ms = new MemoryStream(src)) {
				try {
					T data = default(T);
					var xs = (types == null) ? new XmlSerializer(typeof(T)) : new XmlSerializer(typeof(T), types);
					data = xs.Deserialize(ms) as T;
					if (data == null) {
						throw new IOException("値が格納されていません");
					}
					return data;
				} catch (Exception ex) {
					// There is no path here, so the message carries only the type name and the
					// inner message.
					throw new IOException(typeof(T).FullName + "'型の値を読み込めませんでした" +
						ex.Message + ")", ex);
				}
			}
		}

		/// <summary>byte[]をXML逆直列化を試みて、値を得る</summary>
		/// <exception cref="IOException" />
		public static T FromXML<T>(this byte[] src, ref XmlSerializer xs, params Type[] types) where T : class {
			using (MemoryStream ms = new MemoryStream(src)) {
				try {
					T data = default(T);
					// Follows the same caching rule as the file overload: the serializer is built
					// only when null, returned through ref, and types is ignored afterwards.
					if (xs == null) xs = (types == null) ? new XmlSerializer(typeof(T)) :
						new XmlSerializer(typeof(T), types);
					data = xs.Deserialize(ms) as T;
					if (data == null) {
						throw new IOException("値が格納されていません");
					}
					return data;
				} catch (Exception ex) {
					throw new IOException(typeof(T).FullName + "'型の値を読み込めませんでした" +
						ex.Message + ")", ex);
				}
			}
		}


		/// <summary>実行中のメインプログラムのパスを得る</summary>
		public static string PathMainExe {
			[SecurityPermission(SecurityAction.LinkDemand)]
			get {
				return Process.GetCurrentProcess().MainModule.FileName;
			}
		}

		/// <summary>実行中のメインプログラムのあるディレクトリを得る</summary>
		public static string PathMainExeDirectory {
			[SecurityPermission(SecurityAction.LinkDemand)]
			get {
				return Path.GetDirectoryName(PathMainExe);
			}
		}

		/// <summary>デスクトップのディレクトリを得る</summary>
		public static string PathDesktop {
			get {
				// CreateSubKey opens the key, creating it if it is absent; when the Desktop value
				// is missing, the cast yields null.
				using (var key = Registry.CurrentUser.CreateSubKey(
					"Software\\Microsoft\\Windows\\CurrentVersion\\Explorer\\Shell Folders")) {
					return (string)key.GetValue("Desktop");
				}
			}
		}

		/// <summary>メインexeプログラムのあるディレクトリと結合してパスを得る</summary>
		public static string ToAppMainExePathFile(this string fileName) {
			// Gives the same result as combining PathMainExeDirectory with fileName; an absolute
			// fileName replaces the directory part, as Path.Combine does.
			return Path.Combine(Path.GetDirectoryName(PathMainExe), fileName);
		}

		/// <summary>パス付きのファイル名の末尾にタグ追加した、拡張子変更したパス得る</summary>
		public static string AddFileNameTagAndSetExtension(this string pathSrc, string tagFileNameEnd, string ext) {
			string dir = Path.GetDirectoryName(pathSrc);
			// ext must include its leading dot: .csv is accepted, while csv throws
			// ArgumentException.
			if (!ext.StartsWith(".", StringComparison.Ordinal))
				throw new ArgumentException("U.AddFileNameTagAndSetExtension(): Argument 'ext' require '.'");
			// Keeps the directory, drops the old extension and appends the tag to the bare name,
			// so C:\data\rec.wav with tag _a and ext .csv gives C:\data\rec_a.csv.
			return Path.Combine(dir, Path.GetFileNameWithoutExtension(pathSrc) + tagFileNameEnd + ext);
		}

		/// <summary>XML直列化をファイルに行う</summary>
		/// <exception cref="IOException" />
		public static void SaveToXML(this object src, string path, params Type[] extras) {
			try {
				// The runtime type of src picks the serializer, so a derived object is written
				// under its own type; src must not be null.
				XmlSerializer xs = (extras == null) ?
					new XmlSerializer(src.GetType()) : new XmlSerializer(src.GetType(), extras);
				// StreamWriter creates the file or overwrites an existing one, and the using block
				// flushes and closes it before the method returns.
				using (StreamWriter sw = new StreamWriter(path)) {
					xs.Serialize(sw, src);
				}
			} catch (Exception ex) {
				throw new IOException(src.GetType().FullName +
					"✖ 値を保存できません '" + path + "' (" + ex.Message + ")", ex);
			}
		}

		/// <summary>XML直列化をファイルに行う（シリアライザを省略したとき、シリアライザを初期化する）</summary>
		/// <exception cref="IOException" />
		public static void SaveToXML(this object src, string path, ref XmlSerializer xs, params Type[] extras) {
			try {
				// As in the load overloads, the serializer is created only when null and returned
				// through ref; extras is ignored once it is set.
				if (xs == null) xs = (extras == null) ? new XmlSerializer(src.GetType()) : new XmlSerializer(src.GetType(), extras);
				using (StreamWriter sw = new StreamWriter(path)) {
					xs.Serialize(sw, src);
				}
			} catch (Exception ex) {
				throw new IOException(src.GetType().FullName +
					"✖ 値を保存できません '" + path + "' (" + ex.Message + ")", ex);
			}
		}

		/// <summary>XML直列化をファイルに行う（シリアライザの XmlAttributeOverride 指定版）</summary>
		/// <exception cref="IOException" />
		public static void SaveToXML(this object src, string path, XmlAttributeOverrides overrides) {
			try {
				// XmlAttributeOverrides let the caller rename or exclude members in the output
				// without changing the attributes on the type.
				XmlSerializer xs = (overrides == null)
					? new XmlSerializer(src.GetType())
					: new XmlSerializer(src.GetType(), overrides);
				using (StreamWriter sw = new StreamWriter(path)) {
					xs.Serialize(sw, src);
				}
			} catch (Exception ex) {
				throw new IOException(src.GetType().FullName +
					"✖ 値を保存できません '" + path + "' (" + ex.Message + ")", ex);
			}
		}

		/// <summary>XML直列化をbyte[]配列に行う（byte[]に直接格納）</summary>
		/// <exception cref="IOException" />
		public static byte[] ToXMLSerialize(this object src, params Type[] extras) {
			using (MemoryStream ms = new MemoryStream()) {
				try {
					var xs = (extras == null) ? new XmlSerializer(src.GetType()) :
						new XmlSerializer(src.GetType(), extras);
					xs.Serialize(ms, src);
				} catch (Exception ex) {
					throw new IOException(src.GetType().FullName +
						"✖ 値を保存できません(" +
						ex.Message + ")", ex);
				}
				// The bytes are copied out before the using block disposes the stream;
				// serialization failures are rethrown above, so this line runs only on success.
				return ms.ToArray();
			}
		}
	}
}
