/*
 * Handles self-update and general application utilities for a Windows Forms program.
 * CheckAppNewVersion asks NetHelper for the online version, compares it with AppGlobals.VerSion
 * through IsNewVersion, and on a newer version uses ReleaseFile to write the updater from an
 * embedded resource, starts it and exits. GetNetAppUpdatePar builds an update-parameter string
 * from a product list fetched from NetHelper.BestHost. The remaining members format dates, measure
 * control positions, list process names, join paths and end the process.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Diagnostics;
using System.Management;
using Microsoft.Win32;
using System.Security.Permissions;
using System.Threading;

using System.Xml.Serialization;
using System.Text;

using EvvaNex.Common;
using EvvaNex.Business;

namespace SELDABEX
{
    public static partial class AppGlobals
    {

        //-- 檢查程序是否要更新 ...
        public static bool CheckAppNewVersion(string AppName, string UpdateExeName, string UpdateExeSource)
        {
            // The updater path is built beside the running executable, and every occurrence of
            // resource string 1712 is then replaced with a single backslash.
            string UpDateExe = (Application.StartupPath + "\\" + UpdateExeName).Replace(ResourceStrings.Strings.GetString(1712), "\\");
            string strmemo = "";
            string sWebVersion, sVerSion;
            sWebVersion = NetHelper.GetWebAppVersion(AppName, ref strmemo);

            // A newer online version returns true whether or not the updater could be written.
            // When released, the updater receives this executable's path as its argument and the
            // application exits.
            bool isNew = AppGlobals.IsNewVersion(sWebVersion, AppGlobals.VerSion); //線上版本
            if (isNew)
            {
                sVerSion = "目前版本 " + sWebVersion + " 目前執行版本 " + AppGlobals.VerSion;
                AddLog(sVerSion, true);
                string exePath = Application.ExecutablePath;
                bool released = ReleaseFile(UpdateExeSource, UpDateExe, "lib", true);
                if (released)
                {
                    Process.Start(UpDateExe, exePath);
                    Application.Exit();
                }
                else
                {
                    MessageBox.Show(ResourceStrings.Strings.GetString(6794));
                }
                return true;
            }

            // When no update is needed, an updater left over from an earlier update is deleted.
            if (File.Exists(UpDateExe))
                File.Delete(UpDateExe);
            return false;
        }

        // 取得線上更新參數
        public static string GetNetAppUpdatePar()
        {
            string sProductName = Application.ProductName;
            string sPar = Application.ProductName + ResourceStrings.Strings.GetString(6830) + Application.ProductVersion;
            // NetHelper.TestResult is called before polling BestHost, which stays empty until a
            // host is known.
            NetHelper.TestResult(null, "");
            // The wait is bounded: iRetry counts from 100 and the loop breaks below zero, so at
            // most 101 sleeps of 50 ms, about 5 seconds. After that the request is sent even if
            // BestHost is still empty.
            int iRetry = 100;
            while (NetHelper.BestHost == "")
            {
                Thread.Sleep(50);
                iRetry--;
                if (iRetry < 0)
                    break;
            }
            string sPage = ResourceStrings.Strings.GetString(6844);
            string sContent = NetHelper.HttpGetText(NetHelper.BestHost + sPage);
            if (sContent != "")
            {
                // The page is split into non-empty lines and each line into fields. The first line
                // whose first field matches the product name, ignoring case, is appended whole to
                // the parameter string. If nothing matches or the page is empty, only the name and
                // version part is returned.
                string[] lines = sContent.Split(new string[] { ResourceStrings.Strings.GetString(5422) }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string line in lines)
                {
                    string[] fields = line.Split(new string[] { ResourceStrings.Strings.GetString(4590) }, StringSplitOptions.RemoveEmptyEntries);
                    if (fields[0].ToLower() == sProductName.ToLower())
                    {
                        sPar = sPar + ResourceStrings.Strings.GetString(6912) + line;
                        break;
                    }
                }
            }
            return sPar;
        }

        public static bool IsNewVersion(string Nv, string Ov)
        {
            bool isNew = false;// 更新標誌
            if (Nv == "") return isNew;

            // Compares dot-separated numeric parts from left to right and stops at the first part
            // that differs. For example, "1.2" against "1.1": part 0 is equal, part 1 has 2 > 1,
            // so the result is true. A part missing on one side takes the default from resource
            // string 4638. A part that is not a number makes the result false.
            string[] ay_N = Nv.Split('.');
            string[] ay_O = Ov.Split('.');
            // 程式判斷是否有新版...
            for (int i = 0; i < Math.Max(Nv.Length, Ov.Length); i++)
            {
                string Nverison = ResourceStrings.Strings.GetString(4638);
                string Overison = ResourceStrings.Strings.GetString(4638);
                if (i < ay_N.Length)
                    Nverison = ay_N[i];
                if (i < ay_O.Length)
                    Overison = ay_O[i];

                try
                {
                    if (Convert.ToInt32(Nverison) > Convert.ToInt32(Overison))
                    {
                        isNew = true;
                        break;
                    }
                    if (Convert.ToInt32(Nverison) < int.Parse(Overison))
                        break;
                }
                catch
                {
                    return false;
                }
            }

            return isNew;
        }

        
        // 數據檔案資源釋放 ;
        public static bool ReleaseFile(string SourceName, string FileName, string ParentName = "lib",bool IsCompress = false)
        {
            bool result;
            try
            {
                string dir = Path.GetDirectoryName(FileName);
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                // Reads the named resource under ParentName, optionally decompresses it, writes it
                // to FileName, and creates the target directory first. Any exception gives false,
                // and so does a file that is absent after writing.
                byte[] file = GetResource(SourceName, ParentName);
                if (IsCompress)
                {
                    file = clsCompress.Decompress(file);
                }
                File.WriteAllBytes(FileName, file);
                result = File.Exists(FileName);
            }
            catch (System.Exception)
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// With two or three arguments, C# overload resolution picks these shorter overloads over
        /// the one with optional parameters, so these calls never decompress.
        /// </summary>
        public static bool ReleaseFile(string SourceName, string FileName)
        {
            return ReleaseFile(SourceName, FileName, "lib", false);
        }

        public static bool ReleaseFile(string SourceName, string FileName, string ParentName)
        {
            return ReleaseFile(SourceName, FileName, ParentName, false);

        }


        //--------------- Application 相關的 ... 


        // 延時
        public static void DealyTime(long milliseconds)
        {
            // Waits by polling the clock while pumping the message loop. The UI stays responsive,
            // but event handlers can run during the wait. Zero or a negative value returns at
            // once.
            DateTime dt = DateTime.Now;
            TimeSpan ts;
            while (true)
            {
                ts = DateTime.Now - dt;
                if (ts.TotalMilliseconds < milliseconds)
                {
                    Application.DoEvents();
                }
                else
                {
                    break;
                }
            }
        }

        // 取得控制項在螢幕上的位置
        public static Point GetControlScreenLocation(Control t)
        {
            Point p;
            Control c = t;

            // Adds each parent's Location until a Form is reached, then converts through that
            // form's client area. For example, a control at (10,5) inside a panel at (20,30) gives
            // (30,35) before PointToScreen. The control must have a Form ancestor.
            p = t.Location;
            while (true)
            {
                c = c.Parent;
                if (c is Form)
                {
                    p = c.PointToScreen(p);
                    break;
                }
                else
                {
                    p.Offset(c.Location);
                }
            }
            return p;
        }

        // 退出辨議 ..
        public static void ExitApp()
        {
            // isExit is set before the kill. Killing the process means no form closing events or
            // finally blocks run.
            isExit = true;
            Process.GetCurrentProcess().Kill();
        }


        // 目前時間
        /// <summary>
        /// 取得現在時間
        /// </summary>
        /// <returns></returns>
        public static string GetNowString()
        {
            return DateTime.Now.ToString();
        }
        // 目前日期時間
        /// <summary>
        /// 目前日期時間
        /// </summary>
        /// <returns></returns>
        public static string GetNowDateTimeString()
        {
            DateTime dd;
            string sd;
            dd = DateTime.Now;
            sd = dd.ToString("yyyyMMdd_HHmmss");
            return sd;
        }
        // 日期格式 YYYYMMDD
        /// <summary>
        /// 時間格式：yyyyMMdd 例如20140808
        /// </summary>
        /// <param name="tm"></param>
        /// <returns></returns>
        public static string GetDateString(DateTime tm)
        {
            return tm.ToString("yyyyMMdd");
        }
        // 日期格式 HHMMSS
        /// <summary>
        /// 時間格式：HHmmss 例如103507
        /// </summary>
        /// <param name="tm"></param>
        /// <returns></returns>
        public static string GetTimeString(DateTime tm)
        {
            return tm.ToString("HHmmss");            
        }
        // 日期格式 YYYYMMDD HH:mm:ss
        /// <summary>
        /// 日期格式 YYYYMMDD HH:mm:ss 例如20140808 10:35:07
        /// </summary>
        /// <param name="tm"></param>
        /// <returns></returns>
        public static string GetDateTimeString(DateTime tm)
        {            
            return tm.ToString("yyyyMMdd HH:mm:ss");
        }        

        // 取得目前在執行的程序中執行檔名稱集合 (用於檢查程序是否還在執行)
        /// <summary>
        /// 取得目前執行的程序
        /// </summary>
        /// <returns></returns>
        public static List<string> GetProcessSName()
        {
            List<string> lsname = new List<string>();
            Process[] processes = Process.GetProcesses();
            foreach (Process p in processes)
            {
                try
                {
                    // Reading ProcessName can throw for a process that has exited, so such entries
                    // are skipped. The names have no file extension.
                    string name = p.ProcessName;
                    lsname.Add(name);
                }
                catch (Exception)
                {
                }                
            }
            return lsname;
        }

        // 合併 path
        public static string CombinePath(string start,string ed)
        {
            string path = "";
            // The separator style depends on whether start contains resource string 7016. In that
            // case, occurrences of string 7024 in ed become backslashes, the parts are joined with
            // a backslash, and strings 7030 and 1712 are collapsed to a backslash. Otherwise
            // backslashes in ed become string 7040, the parts are joined with 7024, and strings
            // 7048 and 7040 are replaced by 7024.
            if (start.Contains(ResourceStrings.Strings.GetString(7016)))
            {
                if (ed.Contains(ResourceStrings.Strings.GetString(7024)))
                    ed = ed.Replace(ResourceStrings.Strings.GetString(7024), "\\");
                path = (start + "\\" + ed)
                    .Replace(ResourceStrings.Strings.GetString(7030), "\\")
                    .Replace(ResourceStrings.Strings.GetString(1712), "\\");
            }
            else
            {
                if (ed.Contains("\\"))
                    ed = ed.Replace("\\", ResourceStrings.Strings.GetString(7040));
                path = (start + ResourceStrings.Strings.GetString(7024) + ed)
                    .Replace(ResourceStrings.Strings.GetString(7048), ResourceStrings.Strings.GetString(7024))
                    .Replace(ResourceStrings.Strings.GetString(7040), ResourceStrings.Strings.GetString(7024));
            }
            return path;
        }

            
        /// <summary>
        /// 获取程序集版本号
        /// </summary>
        /// <param name="FileName">完整的文件名称</param>
        /// <returns></returns>
        public static string GetExeVersion(string FileName)
        {
            string exeVersion = "";
            // GetVersionInfo throws FileNotFoundException for a missing file. FileVersion is null
            // when the file carries no version information.
            System.Diagnostics.FileVersionInfo versionInfo = System.Diagnostics.FileVersionInfo.GetVersionInfo(FileName);
            exeVersion = versionInfo.FileVersion;
            return exeVersion;
        }
        // 布林 -> 是 / 否
        /// <summary>
        /// 真假 ==》是否
        /// </summary>
        /// <param name="bValue"></param>
        /// <returns></returns>
        public static string BoolToYesNo(bool bValue)
        {
            string sYesNo;
            // The yes and no texts come from resource strings 7058 and 7064.
            if (bValue == true)
            {
                sYesNo = ResourceStrings.Strings.GetString(7058);
            }
            else
            {
                sYesNo = ResourceStrings.Strings.GetString(7064);
            }
            return sYesNo;
        }
    }
}
