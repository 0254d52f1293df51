/*
 * Checks a remote version against the running one and, when the remote is newer, extracts an
 * embedded updater, starts it with arguments that describe this product, and kills the current
 * process. The argument string comes from the local product name and version plus one matching
 * line fetched over HTTP from whatever NetHelper chose as BestHost. The rest are shared helpers:
 * extracting embedded resources, message-pumping delays, fixed-format date strings, listing
 * process names, joining paths, reading file versions and screen coordinates of controls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing;
namespace SELDABEX
{
    public static partial class AppGlobals
    {
        /// <summary>
        ///-检查操作
        ///A:获取网络版本
        ///B:判断远程版本是否比本地版本新,不是则删除已释放的更新程序并返回false
        ///C:较新时需要做更新:
        ///1.解压更新程序
        ///2.启动更新程序
        ///3.退出服务程序
        /// </summary>
        public static bool CheckAppNewVersion(string AppName, string UpdateExeName, string UpdateExeSource)
        {
            // Forward slashes become backslashes, so a name with subfolders given in either style
            // still forms a Windows path under the startup folder.
            string UpdatePath = (Application.StartupPath + @"\" + UpdateExeName).Replace(@"/", @"\");
            string RV = "";
            string NetV = NetHelper.GetWebAppVersion(AppName, ref RV);

            // VerSion is the local version. The remote version must be strictly greater; equal
            // versions, an empty reply or an unparsable segment all fall through to the cleanup
            // below.
            if (IsNewVersion(NetV, VerSion) == true)
            {
                AddLog(GetStringById(8088) + NetV + GetStringById(8102) + VerSion, true);

                string Arguments = AppGlobals.GetNetAppUpdatePar();

                // 释放更新程序
                if (ReleaseFile(UpdateExeSource, UpdatePath, GetStringById(3612), true) == false)
                {
                    // On a failed extraction the user gets a message and the method still returns
                    // true, so callers can't tell this case apart from a successful hand-off by
                    // the return value.
                    MessageBox.Show(GetStringById(8118));
                }
                else
                {
                    //启动更新进程，并退出服务进程
                    Process.Start(UpdatePath, Arguments);
                    // ExitApp kills this process, so the updater must already be started with its
                    // arguments before this call.
                    AppGlobals.ExitApp();
                }
                return true;
            }

            // When there is no update, an updater left over from an earlier run is removed.
            if (File.Exists(UpdatePath))
            {
                File.Delete(UpdatePath);
            }
            return false;
        }

        public static string GetNetAppUpdatePar()
        {
            string functionReturnValue = "";
            string ProductName = Application.ProductName;
            // The result starts as the product name, a separator and the product version, and may
            // get a matching server line appended below.
            functionReturnValue = Application.ProductName + GetStringById(8154) + Application.ProductVersion;

            // TestResult is called first so that BestHost gets filled in; the loop below waits for
            // that.
            NetHelper.TestResult(null, "");
            // Polls BestHost up to 101 times at 50 ms, about 5 seconds in all, then carries on
            // even if it is still empty.
            int RetryCount = 100;
            while (NetHelper.BestHost == "")
            {
                System.Threading.Thread.Sleep(50);
                RetryCount--;
                if (RetryCount < 0)
                {
                    break;
                }
            }

            // If BestHost is still empty after the wait, the request goes to the path alone.
            string ResultText = (string)HttpGet(NetHelper.BestHost + GetStringById(8168));
            if (ResultText != "")
            {
                string[] Lines = ResultText.Split(new string[] { GetStringById(6768) }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string Line in Lines)
                {
                    string[] Items = Line.Split(new string[] { GetStringById(256) }, StringSplitOptions.RemoveEmptyEntries);
                    // A line matches when its first field equals the product name, ignoring case;
                    // only the first match is appended.
                    if (Items[0].ToLower() == ProductName.ToLower())
                    {
                        functionReturnValue = functionReturnValue + GetStringById(8236) + Line;
                        break;
                    }
                }
            }
            return functionReturnValue;
        }

        /// <summary>
        /// 判断nv是否大于ov
        /// </summary>
        public static bool IsNewVersion(string Nv, string Ov)
        {
            bool functionReturnValue = false;
            if (!string.IsNullOrEmpty(Nv))
            {

                // Segments are compared left to right and the first difference decides, with
                // missing segments taken as "0". For "1.2.10" against "1.2.9", the first two
                // segments are equal and 10 > 9 gives true. "1.2" against "1.2.0" ends the loop
                // equal and gives false.
                string[] svn = Nv.Split('.');
                string[] lvn = Ov.Split('.');
                string v1 = "";
                string v2 = "";
                for (int i = 0; i < Math.Max(Nv.Length, Ov.Length); i++)
                {
                    if (i < svn.Length)
                    {
                        v1 = svn[i];
                    }
                    else
                    {
                        v1 = "0";
                    }
                    if (i < lvn.Length)
                    {
                        v2 = lvn[i];
                    }
                    else
                    {
                        v2 = "0";
                    }
                    try
                    {
                        if (Convert.ToInt32(v1) > Convert.ToInt32(v2))
                        {
                            functionReturnValue = true;
                            break;
                        }
                        else if (Convert.ToInt32(v1) < Convert.ToInt32(v2))
                        {
                            functionReturnValue = false;
                            break;
                        }
                    }
                    catch (Exception)
                    {
                        // Any segment that Convert.ToInt32 can't parse, such as "1a", makes the
                        // result false.
                        functionReturnValue = false;
                        break;
                    }
                }
                return functionReturnValue;
            }
            return functionReturnValue;
        }

        /// <summary>
        /// 释放文件资源并还原
        /// </summary>
        public static bool ReleaseFile(string SourceName, string FileName, string ParentName = "lib", bool IsCompress = false)
        {

            bool functionReturnValue = false;
            try
            {

                bool isFind = false;
                string dirPath = System.IO.Path.GetDirectoryName(FileName);
                // The target folder is created first, because File.WriteAllBytes fails when the
                // directory is missing.
                if (!System.IO.Directory.Exists(dirPath))
                {
                    System.IO.Directory.CreateDirectory(dirPath);
                }
                byte[] fbyte = GetResource(SourceName, ParentName);

                if (IsCompress)
                {
                    // Compressed resources are decompressed before writing, so the file on disk
                    // holds the plain bytes.
                    fbyte = clsCompress.Decompress(fbyte);
                }

                System.IO.File.WriteAllBytes(FileName, fbyte);
                // Success means only that the file exists after writing. Every exception, whether
                // from a missing resource, decompression or IO, is swallowed and gives false.
                isFind = System.IO.File.Exists(FileName);
                if (isFind == true)
                {
                    functionReturnValue = true;
                    return functionReturnValue;
                }
            }
            catch (Exception ex)
            {
            }
            return functionReturnValue;
        }

        /// <summary>
        /// Same as calling the full overload with ParentName "lib" and no decompression.
        /// </summary>
        public static bool ReleaseFile(string SourceName, string FileName)
        {
            return ReleaseFile(SourceName, FileName, "lib", false);
        }

        public static bool ReleaseFile(string SourceName, string FileName, string ParentName)
        {
            return ReleaseFile(SourceName, FileName, ParentName, false);
        }

        /// <summary>
        /// '延迟以毫秒
        /// </summary>
        public static void DealyTime(long milliseconds)
        {
            DateTime t1 = DateTime.Now;

            // The loop spins on the UI thread and calls DoEvents on each pass, so the window keeps
            // repainting and handling input during the wait. Zero or a negative value returns at
            // once.
            while (milliseconds > (long)DateTime.Now.Subtract(t1).TotalMilliseconds)
            {
                System.Windows.Forms.Application.DoEvents();
            }
        }

        /// <summary>
        /// 获取控件在屏幕的位置
        /// </summary>
        public static Point GetControlScreenLocation(Control t)
        {

            Point returnPoint = t.Location;
            Control c = t;
            bool isSearched = false;
            // Walks up the parents and adds each container's Location until it reaches a Form. For
            // a control at (10,5) inside a panel at (20,30), this gives (30,35) in the form's
            // client area, which PointToScreen then converts. The control must have a Form among
            // its ancestors.
            do
            {
                c = c.Parent;
                isSearched = (c is Form);
                if (!isSearched)
                {
                    returnPoint.Offset(c.Location);
                }
            }
            while (!isSearched);

            returnPoint = c.PointToScreen(returnPoint);
            return returnPoint;
        }

        /// <summary>
        /// 退出服务
        /// </summary>
        public static void ExitApp()
        {
            // The flag is set before the kill. Kill on the current process ends it without running
            // any further cleanup, so code after this call can't count on running.
            isExit = true;

            Process app = Process.GetCurrentProcess();
            app.Kill();
        }

        /// <summary>
        /// 获取当前日期
        /// </summary>
        public static string GetNowString()
        {
            // Formats with the current culture, so the text differs from one machine setting to
            // another.
            return DateTime.Now.ToString();
        }

        /// <summary>
        /// 获取当前日期
        /// </summary>
        public static string GetNowDateTimeString()
        {
            // Fourteen digits from year down to second, with no separators, so the strings sort in
            // time order.
            return DateTime.Now.ToString("yyyyMMddHHmmss");
        }

        /// <summary>
        /// 获取当前日期串
        /// </summary>
        public static string GetDateString(DateTime tm)
        {
            return tm.ToString("yyyyMMdd");
        }

        /// <summary>
        /// 获取当前时间串
        /// </summary>
        public static string GetTimeString(DateTime tm)
        {
            return tm.ToString("HHmmss");
        }

        /// <summary>
        /// 获取当前时间串
        /// </summary>
        public static string GetDateTimeString(DateTime tm)
        {
            return tm.ToString("yyyy-MM-dd HH:mm:ss");
        }

        /// <summary>
        /// '功能：  获取当前所有进程名
        /// </summary>
        public static List<string> GetProcessSName()
        {
            
            List<string> returnList = new List<string>();
            //获取本机上所有进程的信息
            Process[] arrayProcess = Process.GetProcesses();
            //遍历所有进程
            foreach (Process p in arrayProcess)
            {
                try
                {
                    // ProcessName can throw for a process that has exited or can't be queried.
                    // Such processes are skipped, and names can repeat in the list.
                    string name = p.ProcessName;
                    returnList.Add(name);
                }
                catch (Exception ex)
                {
                }
            }
                return returnList;
        }

        /// <summary>
        /// 组合路径
        /// </summary>
        public static string CombinePath(string start, string ed)
        {
            string functionReturnValue = null;
            // For http starts, every separator, including the slashes after the scheme, ends up as
            // a backslash.
            if (start.Contains("http://"))
            {
                if (ed.Contains("/"))
                {
                    ed = ed.Replace("/", @"\");
                }
                functionReturnValue = (start + @"\" + ed).Replace("\\\\", "\\").Replace(@"/", @"\");

                return functionReturnValue;
            }

            if (ed.Contains(@"\"))
            {
                ed = ed.Replace(@"\", "//");
            }
            // Backslashes in ed are first doubled to "//", then all backslashes become "/" and
            // each "//" collapses to one. "a\b" joined with "c\d" becomes "a/b/c/d".
            functionReturnValue = (start + '/' + ed).Replace("\\", "/").Replace("//", "/");
            return functionReturnValue;
        }

        /// <summary>
        /// 获取EXE版本号
        /// </summary>
        public static string GetExeVersion(string FileName)
        {
            FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(FileName);
            // FileVersion is null when the file has no version resource.
            return versionInfo.FileVersion;
        }

        /// <summary>
        /// 列出框架组成布尔值
        /// </summary>
        public static String BoolToYesNo(Boolean bValue)
        {
            String functionReturnValue = null;
            if (bValue)
            {
                // Returns the Chinese words for yes and no, for display.
                functionReturnValue = "是";
            }
            else
            {
                functionReturnValue = "否";
            }
            return functionReturnValue;
        }
    }
}
