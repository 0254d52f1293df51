/*
 * Provides process-wide helpers for a Windows Forms application: its identity and paths (from
 * Application), text logs kept under a Log folder beside the executable, a cached boot time with
 * the elapsed time since it, and reads of images and bytes embedded in the executing assembly.
 * Every member is static, so all callers share the same fields. NameSpace must be set before
 * GetResource builds resource names. AddLog serializes its writes through SyncLock. Reading
 * LogRoot creates the Log folder on demand, so the log writers and readers do not need to create
 * it first.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Management;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Web;
using System.Web.Security;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Security.Cryptography;
using Nancy.Json;
using System.Xml.Serialization;

namespace SELDABEX
{
    public static partial class AppGlobals
    {
        public static int Product_ID = 1;        
        public static string NameSpace;      /// 程序命名空间 
        public static string AppExeName;     /// 执行文件名 
        /// <summary>
        /// Used as the prefix of AppAutoRunName.
        /// </summary>
        public static string AppStartMenuRoot = @"EvvaNex\Client";     /// 程序组菜单文件夹,
        public static List<Thread> Threads;      /// 此软件启动的线程        
        public static bool IsForbidAddLog = false;//禁止添加日志        
        public static DateTime _startTime;
        public static bool isExit;
        private static string bootUpKeySuffix;

        /// <summary>
        /// ILCreateFromPathW returns an item ID list owned by the caller, to be released with
        /// ILFree. SHOpenFolderAndSelectItems returns an HRESULT, which is zero on success.
        /// </summary>
        [DllImport("shell32.dll", EntryPoint = "ILFree", ExactSpelling = true)]
        private static extern void ILFree(IntPtr pidl);

        [DllImport("shell32.dll", EntryPoint = "ILCreateFromPathW", ExactSpelling = true, CharSet = CharSet.Unicode)]
        private static extern IntPtr ILCreateFromPathW(string path);

        [DllImport("shell32.dll", EntryPoint = "SHOpenFolderAndSelectItems", ExactSpelling = true)]
        private static extern int SHOpenFolderAndSelectItems(IntPtr pidlFolder, uint cidl, IntPtr apidl, uint flags);
                
        #region AppName        
        public static string AppName
        {
            get
            {
                return Application.ProductName;
            }
        }
        #endregion

        #region VerSion
        public static string VerSion
        {
            get
            {
                return Application.ProductVersion;
            }
        }
        #endregion

        #region AppPath  
        public static string AppPath
        {
            get
            {
                return Application.StartupPath;
            }
        }
        #endregion

        #region 获得应用程序的全路径（最后带"\") AppFullName
        public static string AppFullName
        {
            get
            {
                string tmpS = Application.StartupPath;
                // Adds a trailing backslash only when one is missing. "C:\App" becomes "C:\App\",
                // and a path that already ends in a backslash is returned unchanged, so it never
                // ends up doubled.
                tmpS = tmpS.EndsWith(@"\") ? tmpS : tmpS + @"\";
                return tmpS;
            }
        }
        #endregion

        #region 获得应用程序的自动运行全路径名 AppAutoRunName
        public static string AppAutoRunName
        {
            get
            {
                // This is a start-menu-relative path such as "EvvaNex\Client\<AppName>.lnk", not a
                // full file path.
                return AppStartMenuRoot + @"\" + AppName + ".lnk";
            }
        }
        #endregion

        #region AppendAppLog	
        /// <summary>
        /// Writes to the single file 正常日志.txt in LogRoot rather than to the daily file. Unlike
        /// AddLog, it ignores IsForbidAddLog, takes no lock and adds the time prefix by default.
        /// </summary>
        public static void AppendAppLog(string txt,bool Addtime=true)
        {
            DateTime tm = DateTime.Now;
            if (Addtime)
            {
                txt = tm.ToString("yyyy-MM-dd HH:mm:ss") + ":  " + txt;
            }            
            AppendFile(LogRoot + @"\正常日志.txt", txt + "\r\n");            
        }
        #endregion
                
        #region AddLog		添加一行日志
        /// <summary>
        /// Shared by every AddLog call, so that lines appended from several threads of this process
        /// are written one at a time and do not interleave.
        /// </summary>
        private static object SyncLock = new object();
        public static void AddLog(string logtxt, bool AddTime = false)
        {
            // Checked before the lock is taken. While the flag is true, lines are dropped without
            // any error.
            if (IsForbidAddLog)
            {
                return;
            }
            lock (SyncLock)
            {
                DateTime dt = DateTime.Now;
                // The prefix has the form "yyyy-MM-dd HH:mm:ss" followed by a colon and two
                // spaces. Both branches end the line with CRLF.
                if (AddTime)
                {
                    logtxt = dt.ToString("yyyy-MM-dd HH:mm:ss") + ":  " + logtxt + "\r\n";
                }
                else
                {
                    logtxt = logtxt + "\r\n";
                }

                System.Text.Encoding utf8 = Encoding.GetEncoding("utf-8");
                // Any write failure, such as a locked file or a missing permission, is swallowed,
                // so logging never throws to callers and the line is simply lost.
                try
                {
                    // The file name is derived from the same captured dt as the prefix, so the
                    // timestamp and the daily file agree even for a line written at midnight.
                    System.IO.File.AppendAllText(GetRunLogFullName(dt), logtxt, utf8);
                }
                catch
                {
                }
            }
        }
        #endregion

        #region LoadLog
        /// <summary>从指定目录读取指定时间的日志</summary>
        public static string LoadLog(DateTime Tm)
        {
            // Uses the same naming as AddLog through GetRunLogFullName, so it reads back what
            // AddLog wrote for that day, decoded as UTF-8.
            String fn = GetRunLogFullName(Tm);
            string ret = GetFile(fn, Encoding.GetEncoding("utf-8"));
            return ret;
        }
        #endregion
        #region LogFilePath
        /// <summary>
        /// A per-day "用户日志.txt" file placed directly in the startup folder, not in LogRoot. The
        /// name is recomputed on every read, so it changes at midnight.
        /// </summary>
        public static string LogFilePath
        {
            get
            {
                string v = "";
                if (AppExeName != "Client_64.exe")
                {
                    v = AppGlobals.AppPath + @"\" + DateTime.Now.ToString("yyyy-MM-dd") + "用户日志.txt";
                }
                else
                {
                    v = System.Windows.Forms.Application.StartupPath + @"\" + DateTime.Now.ToString("yyyy-MM-dd") + "用户日志.txt";
                }
                return v;
            }
        }
        #endregion
        #region GetRunLog   
        /// <summary>
        /// Uses the same path as GetRunLogFullName but checks that the file exists first. When it
        /// is missing, a message string is returned in place of the content, and callers receive a
        /// string either way.
        /// </summary>
        public static string GetRunLog(DateTime tm)
        {
            string ret;
            string fn = LogRoot + @"\" + tm.ToString("yyyy-MM-dd") + ".txt";
            if (File.Exists(fn))
            {
                ret = GetFile(fn);
            }
            else
            {
                ret = tm.ToString("yyyy-MM-dd") + "  没有该天的运行日志";
            }
            return ret;
        }
        #endregion
        #region 日志文件完整路径名   
        public static string GetRunLogFullName(DateTime tm)
        {
            string ret = LogRoot + @"\" + tm.ToString("yyyy-MM-dd") + ".txt";
            return ret;
        }
        #endregion
        #region LogRoot	获得日志文件夹全路径名
        /// <summary>
        /// 获得日志文件夹全路径名
        ///</summary>
        public static string LogRoot
        {
            get
            {
                string tmpS;

                tmpS = Application.StartupPath + @"\Log";

                // Collapses doubled backslashes. For example, a startup path ending in "\" would
                // give "...\\Log", which becomes "...\Log".
                tmpS = tmpS.Replace(@"\\", @"\");
                // This runs on every read of LogRoot, so callers can write into the folder without
                // checking for it, at the cost of one disk check per access.
                if (!Directory.Exists(tmpS))
                {
                    Directory.CreateDirectory(tmpS);
                }

                return tmpS;
            }
        }
        #endregion


        public static DateTime StartTime { get; set; }
        public static DateTime SystemStartTime
        {
            get
            {

                if (bootTime == DateTime.MinValue)
                {
                    DateTime tm = DateTime.Now;
                    // Environment.TickCount counts milliseconds since the system started, so
                    // subtracting it from now gives the boot moment. For example, 10:00:00 minus
                    // 3,600,000 ms gives 09:00:00. Read unsigned, as the system's counter is, it
                    // does not turn negative after 24.9 days. The result is cached, and
                    // DateTime.MinValue marks "not yet computed".
                    bootTime = tm.AddMilliseconds(0 - (long)(uint)Environment.TickCount);
                }
                return bootTime;
            }
        }
        private static DateTime bootTime;
        /// <summary>
        /// Computed as now minus the cached boot moment. With a boot moment of 09:00:00 and a
        /// current time of 09:00:05, it gives 5000. Because the boot moment is fixed once, changes
        /// to the wall clock shift this value.
        /// </summary>
        public static double EclapseMilliseconds
        {
            get
            {
                double ret;
                TimeSpan ts = DateTime.Now - SystemStartTime;
                ret = ts.TotalMilliseconds;
                return ret;
            }
        }
        #region GetResourceImage	通过 SourceName 得到图象
        public static Image GetResourceImage(string MainDirectory, string SourceName)
        {
            Image ret = null;
            try
            {
                // MainDirectory is the base name of a .resources set in the executing assembly. A
                // missing name, a value that is not an Image, or any exception all yield null.
                ResourceManager res = new ResourceManager(MainDirectory, Assembly.GetExecutingAssembly());
                object rc = res.GetObject(SourceName);
                ret = rc as Image;
            }
            catch (Exception ex)
            {
                string Msg = ex.Message;
            }

            return ret;
        }

        public static Image GetResourceImage(string SourceName)
        {
            Image ret = null;
            try
            {
                Assembly thisExe;
                thisExe = System.Reflection.Assembly.GetExecutingAssembly();
                // SourceName must be the full dotted manifest name. When no such resource exists
                // the stream is null and the method returns null.
                System.IO.Stream file = thisExe.GetManifestResourceStream(SourceName);//此处要绝对路径
                if (file != null)
                {
                    ret = Image.FromStream(file);
                }
            }
            catch (Exception ex)
            {
                string Msg = ex.Message;
            }

            return ret;
        }
        #endregion
        #region GetResourceB	通过 SourceName 得到资源的 Byte数组

        /// <summary>
        /// Takes the full manifest name as given, whereas GetResource builds the name from
        /// NameSpace and a folder.
        /// </summary>
        public static byte[] GetResourceB(string SourceName)
        {
            byte[] ret = null;
            try
            {
                Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(SourceName);
                try
                {
                    if (stream != null)
                    {
                        // The buffer is sized to the whole stream, so the entire resource is read
                        // in a single call.
                        byte[] bR = new byte[stream.Length];
                        stream.Read(bR, 0, bR.Length);
                        ret = bR;
                    }
                }
                finally
                {
                    // The finally block releases the stream, and the outer catch turns any failure
                    // into a null result.
                    if (stream != null)
                    {
                        stream.Dispose();
                    }
                }
            }
            catch
            {
            }
            return ret;
        }

        /// <summary>
        /// 得到当前class的资源,也就是"Resources"下的资源
        /// </summary>
        public static byte[] GetResource(string SourceName, String ParentDirtory = "lib")
        {
            byte[] ret = null;
            try
            {
                // Manifest resource names are dotted paths. For example, with NameSpace "SELDABEX" and
                // SourceName "a.dll", the default folder gives "SELDABEX.lib.a.dll". An empty
                // ParentDirtory gives "SELDABEX.a.dll".
                string sourceName = NameSpace + "." + SourceName;
                Stream stream;
                // Only the exact empty string drops the folder segment. Any other value, the
                // default "lib" included, is inserted between NameSpace and SourceName.
                if (ParentDirtory != "")
                {
                    sourceName = NameSpace + "." + ParentDirtory + "." + SourceName;
                }
                else
                {
                    sourceName = NameSpace + "." + SourceName;
                }
                stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(sourceName);
                try
                {
                    // A name that does not match an embedded resource gives a null stream, and the
                    // method then returns null rather than throwing.
                    if (stream != null)
                    { //防止属性->资源里面没有这个资源，加载异常
                        byte[] bR = new byte[stream.Length];
                        stream.Read(bR, 0, bR.Length);
                        ret = bR;
                    }
                }
                finally
                {
                    if (stream != null)
                    {
                        stream.Dispose();
                    }
                }
            }
            catch
            {
            }
            return ret;
        }
        #endregion
    }
}
