/*
 * Provides shared helpers for writing and appending files, stripping characters from path names,
 * managing a start-up entry under the LocalMachine registry, rescaling form fonts by screen DPI
 * and building desktop shortcut paths. The start-up methods share the registry value name
 * AppAutoRunName. GetAppBootUpName returns the stored command only when it begins with
 * AppFullName, and CheckAppInBootUps depends on that result. ResetFont relies on GetAllCotrol to
 * flatten nested containers.
 */
using Microsoft.VisualBasic.Devices;
using Microsoft.Win32;
using Nancy;
using EvvaNex.Common;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Security.Principal;
using System.Text;
using System.Windows.Forms;

//功能说明：共用变量类
namespace SELDABEX
{
    public static partial class AppGlobals
    {
     //功能：在文件Fn 中保存文本
        public static void SaveFile(string Fn, string txt, System.Text.Encoding encoding = null, bool ShowErr = false)
        {
            try
            {
                // A null encoding falls back to Encoding.UTF8, and File.WriteAllText then writes a
                // UTF-8 byte order mark at the start of the file.
                if (encoding == null)
                    encoding = Encoding.UTF8;

                // GetDirectoryName returns null or empty for a root or bare name; then there is no
                // folder to create, and a bare name is written in the current folder.
                string p = Path.GetDirectoryName(Fn);
                if (!string.IsNullOrEmpty(p) && !System.IO.Directory.Exists(p))
                {
                    Directory.CreateDirectory(p);
                }
                // An existing file is overwritten. Any failure is swallowed, and the user sees it
                // only when ShowErr is true.
                File.WriteAllText(Fn, txt, encoding);
            }
            catch (Exception ex)
            {
                if (ShowErr)
                    MsgBox.ShowOk("保存文件失败", "错误原因：" + ex.Message);
            }
        }

        /// <summary>
        /// 功能：在文件Fn 中保存数据
        /// </summary>
        /// <param name="Fn"></param>
        /// <param name="Bts"></param>
        public static void SaveFile(string Fn, byte[] Bts)
        {
            // Every exception, including one from a null Bts, is silently ignored, so the caller
            // cannot tell whether the write happened.
            try
            {
                string p = Path.GetDirectoryName(Fn);
                if (!string.IsNullOrEmpty(p) && !Directory.Exists(p))
                {
                    Directory.CreateDirectory(p);
                }
                File.WriteAllBytes(Fn, Bts);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 在文件Fn 的尾部添加文本
        /// </summary>
        /// <param name="Fn"></param>
        /// <param name="txt"></param>
        /// <param name="encoding"></param>
        public static void AppendFile(string Fn, string txt, System.Text.Encoding encoding = null)
        {
            try
            {
                if (encoding == null)
                    encoding = Encoding.UTF8;
                // AppendAllText creates the file if it is missing. Unlike SaveFile, no folder is
                // created here, so a missing directory makes the call fail silently.
                File.AppendAllText(Fn, txt, encoding);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Removes each of nine characters wherever it appears, so "a/b:c*?.txt" becomes "abc.txt".
        /// A null argument throws NullReferenceException, because nothing here catches it.
        /// </summary>
        public static string c_去除不支持的路径字符(string p)
        {
            p = p.Replace("/", "");
            p = p.Replace("?", "");
            p = p.Replace("\\", "");
            p = p.Replace(":", "");
            p = p.Replace("*", "");
            p = p.Replace("\"", "");
            p = p.Replace("<", "");
            p = p.Replace(">", "");
            p = p.Replace("|", "");
            return p;
        }

        /// <summary>
        /// 增加指定的程序到开机启动项
        /// </summary>
        /// <param name="FileName">文件路径</param>
        public static void addAppToBootUp(string FileName)
        {
            try
            {
                // Writing under LocalMachine normally needs administrator rights. A denied open
                // throws, and the message box in the catch reports it.
                RegistryKey key = Registry.LocalMachine.OpenSubKey(ResourceStrings.Strings.GetString(7422), RegistryKeyPermissionCheck.ReadWriteSubTree);
                if (key == null)
                    key = Registry.LocalMachine.OpenSubKey(ResourceStrings.Strings.GetString(7422), RegistryKeyPermissionCheck.ReadWriteSubTree);
                if (key == null)
                    return;
                // The stored command is FileName plus a resource suffix. GetAppBootUpName later
                // strips a resource string from the value it reads before comparing.
                key.SetValue(AppAutoRunName, FileName + ResourceStrings.Strings.GetString(7516));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ResourceStrings.Strings.GetString(7532) + ex.Message);
            }
        }

        /// <summary>
        /// 从开机启动项中移除程序
        /// </summary>
        /// <returns>true移除成功，false移除失败</returns>
        public static bool RemovAppFromBootUp()
        {
            string valueName = AppAutoRunName;
            try
            {
                RegistryKey key = Registry.LocalMachine.OpenSubKey(ResourceStrings.Strings.GetString(7556), true);
                if (key == null)
                    key = Registry.LocalMachine.OpenSubKey(ResourceStrings.Strings.GetString(7422), true);
                // DeleteValue is called with throwOnMissingValue false, so an absent entry still
                // returns true. Any exception, including one from a null key, returns false.
                key.DeleteValue(valueName, false);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 判断程序是否已经设置开机启动
        /// </summary>
        /// <returns>true已经设置，false未设置</returns>
        public static bool CheckAppInBootUps()
        {
            string bootUpName = GetAppBootUpName();
            // GetAppBootUpName returns "" on every miss, so this check is true only when a
            // matching entry exists.
            if (bootUpName.StartsWith(AppFullName))
                return true;
            return false;
        }

        public static string GetAppBootUpName()
        {
            string runName = AppAutoRunName;
            try
            {
                // The key built with bootUpKeySuffix is opened first. If it is null, a second key
                // is opened read-only.
                RegistryKey key = Registry.LocalMachine.OpenSubKey(ResourceStrings.Strings.GetString(7556) + bootUpKeySuffix, true);
                if (key == null)
                    key = Registry.LocalMachine.OpenSubKey(ResourceStrings.Strings.GetString(7422));

                foreach (string valueName in key.GetValueNames())
                {
                    // The match is the exact, case-sensitive string comparison on the value name,
                    // and the scan stops at the first hit.
                    if (valueName == runName)
                    {
                        // Every occurrence of the resource string is removed and the result is
                        // trimmed. A value that does not start with AppFullName yields "", so an
                        // entry pointing at another executable counts as not set.
                        string value = key.GetValue(valueName).ToString().Replace(ResourceStrings.Strings.GetString(7652), "").Trim();
                        if (value.StartsWith(AppFullName))
                            return value;
                        return "";
                    }
                }
                return "";
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// 重新设置窗体及其控件的字体大小
        /// </summary>
        /// <param name="fm">要设置的窗体</param>
        public static void ResetFont(Form fm)
        {
            //得到窗体的分辨率大小   
            //如果窗体分辨率大小为96，说明没有变，
            //如果不对则说明分辨率变了，计算变化后的比例，然后根据比例设置控件的大小
            float x; 
            // Fonts are divided by the DPI ratio. At 144 DPI, x is 1.5, so a 12-point label drops
            // to 8 points. At 96 DPI nothing changes.
            x = fm.CreateGraphics().DpiX / 96;
            if (x != 1)
            foreach (Control control in fm.Controls)
            {
                // UserControls are skipped together with all of their children.
                if (control is UserControl)
                    continue;

                if (control is Panel || control is GroupBox)
                {
                    // Only the leaves returned by GetAllCotrol are rescaled here. The top-level
                    // Panel or GroupBox itself is handled by the check below.
                    foreach (var item in GetAllCotrol(control))
                    {
                        //只修改以下控件的字体大小
                        if (item is ComboBox || item is TextBox || item is GroupBox || item is Label)
                            item.Font = new Font(item.Font.FontFamily, item.Font.Size / x);
                    }
                }

                if (control is ComboBox || control is TextBox || control is GroupBox || control is Label)
                    control.Font = new Font(control.Font.FontFamily, control.Font.Size / x);
            }
        }


        /// <summary>
        /// Recursively collects only controls that have no children, leaving out the containers. A
        /// Panel holding a GroupBox with two Labels yields just the two Labels.
        /// </summary>
        public static List<Control> GetAllCotrol(Control T)
        {
            List<Control> controls = new List<Control>();
            foreach (Control item in T.Controls)
            {
                if (item.Controls.Count > 0)
                    controls.AddRange(GetAllCotrol(item));
                else
                    controls.Add(item);
            }
            return controls;

        }

        public static string GetDesktopShortcutPath(string exePath)
        {
            // Only builds a path to a .lnk named after the executable on the current user's
            // desktop; no shortcut is created.
            string appName = Path.GetFileNameWithoutExtension(exePath);
            string desktopPath = System.Environment.GetFolderPath(Environment.SpecialFolder.Desktop); // 获取桌面路径  
            string shortcutPath = Path.Combine(desktopPath, appName + ".lnk"); // 创建快捷方式的完整路径  

            return shortcutPath;
        }
        public static string GetDesktopShortcutPath()
        {
            // Uses AppExeName and a .url extension instead of an argument path and .lnk.
            string appName = AppExeName;
            string desktopPath = System.Environment.GetFolderPath(Environment.SpecialFolder.Desktop); // 获取桌面路径  
            string shortcutPath = Path.Combine(desktopPath, appName + ".url"); // 创建快捷方式的完整路径  

            return shortcutPath;
        }

    }
}
