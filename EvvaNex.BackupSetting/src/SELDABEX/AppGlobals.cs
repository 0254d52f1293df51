/*
 * Shared static state and helpers for a Windows Forms program: it reads product name, version and
 * paths from Application, computes boot time and time elapsed since StartTime, loads embedded
 * resources as images or byte arrays, and writes and reads daily log files named by date. Most
 * separators, file names and formats come from GetStringById, so their exact values depend on that
 * lookup. NameSpace and AppStartMenuRoot are plain public fields, and callers must set them before
 * the members that read them, such as GetResource and AppAutoRunName. AddLog serializes its
 * appends under a single lock, while AppendAppLog hands its text to AppendFile.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace SELDABEX
{
    public static partial class AppGlobals
    {
        public static int Product_ID;

        public static string NameSpace;

        public static string AppExeName;

        public static string AppStartMenuRoot;

        public static List<Thread> Threads;

        public static bool IsForbidAddLog;

        /// <summary>
        /// Held by AddLog so that appends from several threads do not interleave in the shared log
        /// file; AppendAppLog does not take it.
        /// </summary>
        private static object lockObject = new object();

        public static string AppName
        {
            get
            {
                return Application.ProductName;
            }
        }
        public static string VerSion
        {
            get
            {
                return Application.ProductVersion;
            }
        }
        public static string AppPath
        {
            get
            {
                return Application.StartupPath;
            }
        }

        public static string AppFullName
        {
            get
            {
                // The executable path with every occurrence of the string from GetStringById(3118)
                // replaced by a single backslash.
                return Application.ExecutablePath.Replace(GetStringById(3118), "\\");
            }
        }

        public static string AppAutoRunName
        {
            get
            {
                // If AppStartMenuRoot was never set, C# concatenation treats null as empty, so the
                // result is just a backslash followed by the product name.
                return AppGlobals.AppStartMenuRoot + "\\" + AppGlobals.AppName;
            }
        }

        public static DateTime _startTime;

        public static void AppendAppLog(string txt, bool Addtime = true)
        {
            if(Addtime)
            {
                DateTime now = DateTime.Now;
                // Prepends the current time in the default DateTime format, followed by a
                // separator taken from GetStringById.
                txt = now.ToString() + GetStringById(7884) + txt;
            }
            // Both the target name and a prefix come from GetStringById; the actual write is left
            // to AppendFile, with null as its third argument.
            AppendFile(GetStringById(7890), GetStringById(6768) + txt, null);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static DateTime startTimeValue;

        /// <summary>
        /// Nothing here assigns it, so until a caller does, it stays DateTime.MinValue and
        /// EclapseMilliseconds measures from year 1.
        /// </summary>
        public static DateTime StartTime
        {
            get
            {
                return startTimeValue;
            }
            set
            {
                startTimeValue = value;
            }
        }
        private static DateTime systemStartTimeValue;

        public static bool isExit;

        public static DateTime SystemStartTime
        {
            get
            {
                // DateTime.MinValue marks "not yet computed", so the boot time is derived on the
                // first read and cached for every later read.
                if(systemStartTimeValue == DateTime.MinValue)
                {
                    DateTime now = DateTime.Now;
                    // Environment.TickCount counts milliseconds since the system started, so
                    // subtracting it gives the boot time. For example, 10:00:00 minus 3,600,000 ms
                    // gives 09:00:00. It is read unsigned, as it turns negative after 24.9 days.
                    systemStartTimeValue = now.AddMilliseconds(-(uint)Environment.TickCount);
                }
                return systemStartTimeValue;
            }
        }
        public static double EclapseMilliseconds
        {
            get
            {
                return (DateTime.Now - AppGlobals.StartTime).TotalMilliseconds;
            }
        }
        public static Image GetResourceImage(string MainDirectory, string SourceName)
        {
            object @object;
            try
            {
                ResourceManager resourceManager;
                resourceManager = new ResourceManager(MainDirectory, Assembly.GetExecutingAssembly());
                // Any failure to build the manager or find the entry returns null, and so does an
                // entry that is not an Image, through the as cast.
                @object = resourceManager.GetObject(SourceName);
            }
            catch (Exception)
            {
                return null;
            }
            return @object as Image;
        }

        public static Image GetResourceImage(string SourceName)
        {
            Assembly assembly;
            Stream stream;
            try
            {
                assembly = Assembly.GetExecutingAssembly();
                // GetManifestResourceStream returns null for an unknown name, which falls through
                // to the final null return.
                stream = assembly.GetManifestResourceStream(SourceName);
                if(stream != null)
                {
                    return Image.FromStream(stream);
                }
            }
            catch (Exception)
            {
            }
            return null;
        }

        public static byte[] GetResourceB(string SourceName)
        {
            try
            {
                using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(SourceName))
                {
                    if(stream != null)
                    {
                        // The buffer is sized from the stream's full length, so the whole resource
                        // is requested in one Read call.
                        byte[] buffer = new byte[stream.Length];
                        stream.Read(buffer, 0, buffer.Length);
                        return buffer;
                    }
                }
            }
            catch
            {
            }
            return null;
        }

        public static byte[] GetResource(string SourceName, string ParentDirtory = "lib")
        {
            try
            {
                // With the default ParentDirtory "lib", the name becomes NameSpace, separator,
                // "lib", separator, SourceName; passing "" keeps the shorter NameSpace, separator,
                // SourceName form.
                string resourceName = AppGlobals.NameSpace + GetStringById(8082) + SourceName;
                if(ParentDirtory != "")
                {
                    resourceName = AppGlobals.NameSpace + GetStringById(8082) + ParentDirtory + GetStringById(8082) + SourceName;
                }
                using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName))
                {
                    if(stream != null)
                    {
                        byte[] buffer = new byte[stream.Length];
                        stream.Read(buffer, 0, buffer.Length);
                        return buffer;
                    }
                }
            }
            catch
            {
            }
            return null;
        }

        public static string LogFilePath
        {
            get
            {
                // When the product name contains the string from GetStringById(4446), the log sits
                // beside the executable; otherwise it goes under LogRoot. In both cases the file
                // is named after today's date in yyyyMMdd form plus ".log".
                if(Application.ProductName.Contains(GetStringById(4446)))
                {
                    DateTime now = DateTime.Now;
                    return Application.StartupPath + "\\" + now.ToString("yyyyMMdd") + ".log";
                }
                DateTime now2 = DateTime.Now;
                return AppGlobals.LogRoot + "\\" + now2.ToString("yyyyMMdd") + ".log";
            }
        }

        public static string LoadLog(DateTime Tm)
        {
            string path;
            path = AppGlobals.GetRunLogFullName(Tm);
            // Reads the file for the given day with the encoding named by GetStringById(2268).
            return GetFile(path, Encoding.GetEncoding(GetStringById(2268)));
        }

        public static string GetRunLog(DateTime tm)
        {
            string text;
            string fileName = AppGlobals.LogRoot + "\\" + tm.ToString("yyyyMMdd") + ".log";
            if(File.Exists(fileName))
            {
                text = GetFile(fileName, null);
            }
            else
            {
                // When there is no log for that day, the result is the date text with ".t"
                // appended instead of file content.
                text = tm.ToString("yyyyMMdd") + ".t";
            }
            return text;
        }

        public static string GetRunLogFullName(DateTime tm)
        {
            return AppGlobals.LogRoot + "\\" + tm.ToString("yyyyMMdd") + ".log";
        }

        private static string cachedText;

        public static string LogRoot
        {
            get
            {
                // Each read recomputes the path and creates the folder if it is missing, so every
                // access touches the file system.
                string path = (Application.StartupPath + "\\Log").Replace(GetStringById(8042), "\\Log");
                if(!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                return path;
            }
        }

        public static void AddLog(string logtxt, bool AddTime = false)
        {
            // When this flag is set, AddLog returns without writing anything.
            if(AppGlobals.IsForbidAddLog)
            {
                return;
            }
            lock (lockObject)
            {
                if(AddTime)
                {
                    DateTime now = DateTime.Now;
                    // The timestamp format, the separator and the line terminator all come from
                    // GetStringById, and the terminator is appended whether or not a time is
                    // added.
                    logtxt = now.ToString(GetStringById(7908)) + GetStringById(7884) + logtxt + GetStringById(6768);
                }
                else
                {
                    logtxt = logtxt + GetStringById(6768);
                }
                Encoding encoding = Encoding.GetEncoding(GetStringById(2268));
                try
                {
                    // LogFilePath is evaluated inside the try block, so failures in creating the
                    // directory or appending to the file are silently dropped. Because it is
                    // evaluated at write time, lines go to the file for the current day.
                    File.AppendAllText(AppGlobals.LogFilePath, logtxt, encoding);
                }
                catch
                {
                }
            }
        }

        [DllImport("shell32.dll", EntryPoint = "ILFree", ExactSpelling = true)]
        private static extern void ILFree(IntPtr pidl);

        /// <summary>
        /// Builds a shell item ID list from a file path; ILFree releases such a list.
        /// </summary>
        [DllImport("shell32.dll", EntryPoint = "ILCreateFromPathW", ExactSpelling = true, CharSet = CharSet.Unicode)]
        private static extern IntPtr ILCreateFromPathW(string path);

        /// <summary>
        /// Opens an Explorer window for a folder item ID list, with the given child items selected.
        /// </summary>
        [DllImport("shell32.dll", EntryPoint = "SHOpenFolderAndSelectItems", ExactSpelling = true)]
        private static extern int SHOpenFolderAndSelectItems(IntPtr pidlFolder, uint cidl, IntPtr apidl, uint flags);
    }
}
