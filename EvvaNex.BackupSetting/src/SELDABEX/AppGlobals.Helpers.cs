/*
 * Static helpers for the program: MD5 hex digests, conversion between DateTime and a count since
 * 1970, regex splitting, byte-to-hex text, and a chunked file copy that reports progress and
 * errors through a WebDownUpProgress object. The rest of the class is a long run of thin wrappers,
 * most taking object arguments, casting them to the framework type and forwarding one framework
 * call, so callers can reach strings, files, streams, processes, threads and the registry through
 * this class. Several wrappers read class-level values or call members defined elsewhere in the
 * partial class, such as GetRunLogFullName, IsNewVersion and DealyTime.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Data;
using System.Threading;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.IO;
using System.Text.RegularExpressions;
using System.Security.Cryptography;
using System.Reflection;
using System.Resources;
using Microsoft.Win32;


namespace  SELDABEX
{
    public static partial class AppGlobals
    {
        /// <summary>
        /// Hashes the bytes and writes each of the 16 hash bytes as two lowercase hex digits, so
        /// the result is always 32 characters; for example, byte 10 becomes "0a".
        /// </summary>
        public static string ComputeMd5Hex(byte[] input)
        {
            MD5 md5 = MD5.Create();
            byte[] hash = md5.ComputeHash(input);
            string hex = "";
            for (int i = 0; i < hash.Length; i++)
            {
                hex = hex + hash[i].ToString("x2");
            }

            return hex;
        }
        /// <summary>
        /// Encodes the text as UTF-8 before hashing, so an empty string hashes zero bytes and a
        /// null string throws from GetBytes.
        /// </summary>
        public static string ComputeMd5HexOfText(string input)
        {
            return AppGlobals.ComputeMd5Hex(Encoding.UTF8.GetBytes(input));
        }
        /// <summary>
        /// 1970年1月1日以来的毫秒时间(JAVA)
        /// </summary>
        public static long ConvertDataTimeLong(DateTime dt)
        {
            // The 1970 epoch is passed through the current time zone, so the span is measured
            // against the local reading of the epoch.
            DateTime epoch = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            TimeSpan span = dt.Subtract(epoch);
            long time = span.Ticks;
            // One tick is 100 ns, so dropping the last four decimal digits truncates ticks to
            // whole milliseconds; for example, 1.5 s is 15000000 ticks, which becomes "1500".
            time = long.Parse(time.ToString().Substring(0, time.ToString().Length - 4));

            return time;
        }
        public static DateTime ConvertLongDateTime(long d)
        {
            DateTime epoch = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            // The text from string id 9002 is appended to the decimal digits and the result is
            // parsed as ticks, which reverses the digit trimming done in ConvertDataTimeLong.
            TimeSpan span = new TimeSpan(long.Parse(d.ToString() + AppGlobals.GetStringById(9002)));

            return epoch.Add(span);
        }
        public static DateTime ConvertLongDateTime(string longDt)
        {
            DateTime result;
            try
            {
                DateTime epoch = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
                // Any failure here, such as a null, non-numeric or overflowing string, goes to the
                // catch and yields default(DateTime), which is DateTime.MinValue.
                TimeSpan span = new TimeSpan(long.Parse(longDt + AppGlobals.GetStringById(9002)));
                result = epoch.Add(span);
            }
            catch
            {
                result = default(DateTime);
            }

            return result;
        }
        public static string[] Split(string Source, string SplitString)
        {
            // SplitString is used as a regex pattern, not as literal text, so metacharacters take
            // effect; Split("a.b", ".") returns four empty strings, because "." matches every
            // character.
            return new Regex(SplitString).Split(Source);
        }
        /// <summary>
        /// Byte转16进制字符串
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public static string ToHexString(this byte[] bytes)
        {
            string hex = string.Empty;
            // A null or empty array gives an empty string rather than throwing.
            if (bytes != null && bytes.Length >= 1)
            {
                for (int i = 0; i < bytes.Length; i++)
                {
                    byte b = bytes[i];
                    // Each byte is formatted with the format string held under string id 9014, and
                    // the pieces are joined in array order.
                    hex = hex + string.Format(AppGlobals.GetStringById(9014), b);
                }
                return hex;
            }
            return "";
        }

        /// <summary>                
        /// 复制文件
        /// </summary>        
        /// <param name="Sour">源文件名</param>        
        /// <param name="Dest">目标文件名</param>        
        /// <param name="pgbar">进度条</param>        
        public static void CopyFile(string Sour, string Dest, WebDownUpProgress pgbar)
        {
            // Size is set only while it is zero, so a caller copying several files
            // can preset a combined total and this call leaves it alone. Failures are not thrown:
            // the exception message is appended to pgbar.Err and a partly written Dest can remain.
            FileInfo c = new FileInfo(Sour);
            if(pgbar.Size==0)
            {
                pgbar.Size = c.Length;
            }
            // Buffer size grows with the file: files over 1 GiB (despite the name hundredM) use a
            // 4086 KiB buffer, those over 10 MiB use 1 MiB, and all others use 128 KiB.
            bool bigFile = c.Length > 1048576L * 10L;
            bool hundredM = c.Length > 1048576L * 1024L;
            byte[] pByte;
            if (hundredM)
            {
                pByte = new byte[4086 * 1024];
            }
            else if(bigFile)
            {
                pByte = new byte[1024 * 1024];
            }
            else
            {
                pByte = new byte[128 * 1024];
            }
            FileStream sr = null;
            FileStream fsWriter = null;
            int ReadedNum = 0;
            try
            {
                // FileShare.ReadWrite lets the source be read while another process still has it
                // open for writing; the FileInfo.Length reads above run outside the try, so a
                // missing source throws to the caller instead of going to Err.
                sr = new FileStream(Sour, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                // FileMode.Create overwrites any existing destination file.
                fsWriter = new FileStream(Dest, FileMode.Create);

                while (true)
                {
                    ReadedNum = sr.Read(pByte, 0, pByte.Length);

                    // Read returns 0 only at end of stream, so a short read earlier just writes
                    // fewer bytes on that pass.
                    if (ReadedNum == 0)
                    {
                        break;
                    }
                    fsWriter.Write(pByte, 0, ReadedNum);
                    fsWriter.Flush();

                    // Progress advances by the bytes written on each pass, after that chunk has
                    // been flushed.
                    pgbar.AddDidSize(ReadedNum);
                }
            }
            catch (System.Exception ex)
            {
                pgbar.Err = pgbar.Err + ex.Message;
            }
            finally
            {
                if (sr != null)
                {                            
                    sr.Close();
                }
                if (fsWriter != null)
                {
                    fsWriter.Close();
                } 
            }
        }        
        /// <summary>
        /// From here on, each wrapper casts its object arguments to the expected type, so passing
        /// the wrong type throws InvalidCastException at the cast.
        /// </summary>
        internal static object GetProductName()
		{
			return Application.ProductName;
		}

		internal static object GetProductVersion()
		{
			return Application.ProductVersion;
		}
		internal static object GetStartupPath()
		{
			return Application.StartupPath;
		}
		internal static object GetExecutablePath()
		{
			return Application.ExecutablePath;
		}
		internal static string GetStringById(int id)
		{
			return StringTable.StringTable.GetString(id);
		}
		internal static object ReplaceText(object c, object e, object m)
		{
			return ((string)c).Replace((string)e, (string)m);
		}
		internal static object GetAppName()
		{
			return AppGlobals.AppName;
		}
		internal static object ConcatThree(object c, object e, object m)
		{
			// String concatenation treats a null operand as empty, so null parts are skipped
			// rather than throwing.
			return (string)c + (string)e + (string)m;
		}
		internal static DateTime GetNow()
		{
			return DateTime.Now;
		}
		internal static object ConcatTwo(object c, object e)
		{
			return (string)c + (string)e;
		}
		internal static object ConcatFour(object c, object e, object m, object o)
		{
			return (string)c + (string)e + (string)m + (string)o;
		}
		internal static object GetEncoding(object c)
		{
			return Encoding.GetEncoding((string)c);
		}
		internal static object GetLogFilePath()
		{
			return AppGlobals.LogFilePath;
		}
		internal static void AppendAllText(object c, object e, object m)
		{
			File.AppendAllText((string)c, (string)e, (Encoding)m);
		}
		internal static void MonitorExit(object c)
		{
			// Monitor.Exit must run on the thread that holds the lock on c; otherwise it throws
			// SynchronizationLockException.
			Monitor.Exit(c);
		}
		internal static object GetRunLogPath(DateTime tm)
		{
			return GetRunLogFullName(tm);
		}
		internal static bool StringContains(object c, object e)
		{
			return ((string)c).Contains((string)e);
		}
		internal static object GetLogRoot()
		{
			return AppGlobals.LogRoot;
		}
		internal static bool FileExists(object c)
		{
			return File.Exists((string)c);
		}
		internal static bool DirectoryExists(object c)
		{
			return Directory.Exists((string)c);
		}
		internal static object CreateDirectory(object c)
		{
			return Directory.CreateDirectory((string)c);
		}
		internal static bool DateTimesEqual(DateTime c, DateTime e)
		{
			// DateTime equality compares ticks only and ignores Kind, so a local and a UTC value
			// with the same ticks compare equal.
			return c == e;
		}
		internal static int GetTickCount()
		{
			// Environment.TickCount is milliseconds since system start and wraps to negative after
			// about 24.9 days, so differences are safer than absolute values.
			return Environment.TickCount;
		}
		internal static DateTime GetStartTime()
		{
			return AppGlobals.StartTime;
		}
		internal static TimeSpan SubtractDateTimes(DateTime c, DateTime e)
		{
			return c - e;
		}
		internal static object GetResourceObject(object c, object e)
		{
			return ((ResourceManager)c).GetObject((string)e);
		}
		internal static object GetManifestResourceStream2(object c, object e)
		{
			return ((Assembly)c).GetManifestResourceStream((string)e);
		}
		internal static object ImageFromStream(object c)
		{
			return Image.FromStream((Stream)c);
		}
		internal static long GetStreamLength(object c)
		{
			return ((Stream)c).Length;
		}
		internal static int ReadStream(object c, object e, int m, int o)
		{
			// Returns the number of bytes actually read, which may be less than o, and 0 at end of
			// stream.
			return ((Stream)c).Read((byte[])e, m, o);
		}
		internal static bool StringsNotEqual(object c, object e)
		{
			// Compares the strings by ordinal value; two nulls are equal.
			return (string)c != (string)e;
		}
		internal static object ConcatStrings(object c)
		{
			// string.Concat treats null elements of the array as empty.
			return string.Concat((string[])c);
		}
		internal static object GetExecutingAssembly()
		{
			return Assembly.GetExecutingAssembly();
		}
		internal static void DisposeObject(object c)
		{
			((IDisposable)c).Dispose();
		}
		internal static object GetAppVersion()
		{
			return AppGlobals.VerSion;
		}
		internal static bool IsNewerVersion(object c, object e)
		{
			return IsNewVersion((string)c, (string)e);
		}
		internal static object GetUpdateParameters()
		{
			return GetNetAppUpdatePar();
		}
		internal static object StartProcess(object c, object e)
		{
			return Process.Start((string)c, (string)e);
		}
		internal static DialogResult ShowMessageBox(object c)
		{
			// Blocks the calling thread until the message box is closed.
			return MessageBox.Show((string)c);
		}
		internal static void DeleteFile(object c)
		{
			// File.Delete does not throw when the file is absent, only when the path or directory
			// is invalid or access is denied.
			File.Delete((string)c);
		}
		internal static void Sleep(int c)
		{
			Thread.Sleep(c);
		}
		internal static bool StringsEqual(object c, object e)
		{
			return (string)c == (string)e;
		}
		internal static object HttpGet(object c)
		{
			return NetHelper.HttpGetText((string)c);
		}
		internal static object SplitByStrings(object c, object e, StringSplitOptions m)
		{
			return ((string)c).Split((string[])e, m);
		}
		internal static object ToLowerText(object c)
		{
			// ToLower uses the current culture, so results can differ between machines.
			return ((string)c).ToLower();
		}
		internal static object SplitByChars(object c, object e)
		{
			return ((string)c).Split((char[])e);
		}
		internal static int ParseInt(object c)
		{
			// Throws FormatException for non-numeric text and OverflowException outside the int
			// range.
			return int.Parse((string)c);
		}
		internal static int MaxInt(int c, int e)
		{
			return Math.Max(c, e);
		}
		internal static void WriteAllBytes(object c, object e)
		{
			File.WriteAllBytes((string)c, (byte[])e);
		}
		internal static object GetExceptionMessage(object c)
		{
			return ((Exception)c).Message;
		}
		internal static void DoEvents()
		{
			Application.DoEvents();
		}
		internal static Point ControlPointToScreen(object c, Point e)
		{
			return ((Control)c).PointToScreen(e);
		}
		internal static Point GetControlLocation(object c)
		{
			return ((Control)c).Location;
		}
		internal static object GetCurrentProcess()
		{
			return Process.GetCurrentProcess();
		}
		internal static object GetDateString2(DateTime tm)
		{
			return GetDateString(tm);
		}
		internal static object GetFileVersion(object c)
		{
			return ((FileVersionInfo)c).FileVersion;
		}
		internal static object OpenRegistrySubKey(object c, object e)
		{
			// OpenSubKey returns null when the subkey is missing, and the key it returns is
			// read-only.
			return ((RegistryKey)c).OpenSubKey((string)e);
		}
		internal static object GetSubKeyNames2(object c)
		{
			return ((RegistryKey)c).GetSubKeyNames();
		}
		internal static bool StringStartsWith(object c, object e)
		{
			return ((string)c).StartsWith((string)e);
		}
		internal static int CompareStrings(object c, object e)
		{
			// string.Compare is culture-sensitive; it returns a negative number, zero or a
			// positive number.
			return string.Compare((string)c, (string)e);
		}
		internal static object GetRegistryValue(object c, object e, object m)
		{
			// m is returned when the value name does not exist under the key.
			return ((RegistryKey)c).GetValue((string)e, m);
		}
		internal static void SleepMilliseconds(long milliseconds)
		{
			DealyTime(milliseconds);
		}
		internal static object GetStartInfo(object c)
		{
			// Processes are set up through these wrappers: take StartInfo, set its properties,
			// then call StartProcessInstance; redirecting a stream requires UseShellExecute to be
			// false before start.
			return ((Process)c).StartInfo;
		}
		internal static void SetFileName(object c, object e)
		{
			((ProcessStartInfo)c).FileName = (string)e;
		}
		internal static void SetUseShellExecute(object c, bool e)
		{
			((ProcessStartInfo)c).UseShellExecute = e;
		}
		internal static void SetRedirectStandardInput(object c, bool e)
		{
			((ProcessStartInfo)c).RedirectStandardInput = e;
		}
		internal static void SetRedirectStandardOutput(object c, bool e)
		{
			((ProcessStartInfo)c).RedirectStandardOutput = e;
		}
		internal static void SetCreateNoWindow(object c, bool e)
		{
			((ProcessStartInfo)c).CreateNoWindow = e;
		}
		internal static void SetWorkingDirectory(object c, object e)
		{
			((ProcessStartInfo)c).WorkingDirectory = (string)e;
		}
		internal static void StartThread(object c)
		{
			((Thread)c).Start();
		}
		internal static void SetRedirectStandardError(object c, bool e)
		{
			((ProcessStartInfo)c).RedirectStandardError = e;
		}
		internal static bool StartProcessInstance(object c)
		{
			return ((Process)c).Start();
		}
		internal static object GetStandardInput(object c)
		{
			// StandardInput is only available when RedirectStandardInput was set before the
			// process started.
			return ((Process)c).StandardInput;
		}
		internal static void SetAutoFlush(object c, bool e)
		{
			((StreamWriter)c).AutoFlush = e;
		}
		internal static void WriteLine2(object c, object e)
		{
			((TextWriter)c).WriteLine((string)e);
		}
		internal static void AbortThread(object c)
		{
			((Thread)c).Abort();
		}
		internal static object GetDirectoryName(object c)
		{
			return Path.GetDirectoryName((string)c);
		}
		internal static void SetArguments(object c, object e)
		{
			((ProcessStartInfo)c).Arguments = (string)e;
		}
		/// <summary>
		/// With output redirected, calling ReadToEnd2 before this wait avoids a hang when the child
		/// fills its output buffer.
		/// </summary>
		internal static void WaitForExit2(object c)
		{
			((Process)c).WaitForExit();
		}
		internal static object ReadToEnd2(object c)
		{
			return ((TextReader)c).ReadToEnd();
		}
		internal static void CloseProcess(object c)
		{
			((Process)c).Close();
		}
		internal static bool EndsWithText(object c, object e)
		{
			return ((string)c).EndsWith((string)e);
		}
		internal static void ThrowExceptionForHR(int c)
		{
			// Does nothing for a success HRESULT (non-negative) and throws the matching exception
			// for a failure code.
			Marshal.ThrowExceptionForHR(c);
		}
		internal static object StartProcessFile(object c)
		{
			return Process.Start((string)c);
		}
		internal static object GetProcessesByName(object c)
		{
			// The name is matched without the ".exe" extension; the result is an empty array when
			// no process matches.
			return Process.GetProcessesByName((string)c);
		}
		internal static void KillProcess(object c)
		{
			((Process)c).Kill();
		}
		internal static object ReadAllText(object c, object e)
		{
			return File.ReadAllText((string)c, (Encoding)e);
		}


		internal static void WriteStream(object c, object e, int m, int o)
		{
			((Stream)c).Write((byte[])e, m, o);
		}
		internal static void CloseStream(object c)
		{
			((Stream)c).Close();
		}
		internal static object GetUtf8Encoding()
		{
			return Encoding.UTF8;
		}
		internal static object ReadBytes2(object c, int e)
		{
			// Returns fewer than e bytes when the stream ends first.
			return ((BinaryReader)c).ReadBytes(e);
		}
		internal static object GetBigEndianUnicodeEncoding()
		{
			return Encoding.BigEndianUnicode;
		}
		/// <summary>
		/// Encoding.Unicode is little-endian UTF-16, and the wrapper above it returns the
		/// big-endian form.
		/// </summary>
		internal static object GetUnicodeEncoding()
		{
			return Encoding.Unicode;
		}
		internal static void WriteAllText(object c, object e, object m)
		{
			// WriteAllText replaces any existing file content.
			File.WriteAllText((string)c, (string)e, (Encoding)m);
		}
		internal static object GetAutoRunName()
		{
			return AppGlobals.AppAutoRunName;
		}
		internal static void SetRegistryValue(object c, object e, object m)
		{
			((RegistryKey)c).SetValue((string)e, m);
		}
		internal static object OpenWritableRegistrySubKey(object c, object e, bool m)
		{
			return ((RegistryKey)c).OpenSubKey((string)e, m);
		}
	}
}
