/*
 * Groups file, registry, font and shortcut-path helpers that other code calls directly. Saving and
 * appending files swallow every error, so callers cannot tell whether the write happened. The
 * startup helpers read and write one value under the Run key in HKEY_LOCAL_MACHINE, named by
 * AppAutoRunName. CheckAppInBootUps builds on GetAppBootUpName, which returns a path only when the
 * stored command starts with AppFullName. The shortcut helpers only build paths; they never create
 * or check the .lnk file.
 */
using System;
using Microsoft.Win32;
using NLog;
using EvvaNex.Common;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Text;
using System.Management;

namespace SELDABEX {
    /// <summary>
    /// Global处理单元
    /// </summary>
    public static partial class AppGlobals {
        /// <summary>
        /// 应用程序被设置为开机启动的应用程序时，在HKEY_LOCAL_MACHINE下对于的键值
        /// </summary>
        private static string AppAutoRunKey = "Software\\Microsoft\\Windows\\CurrentVersion\\Run";

        /// <summary>
        /// 保存文件的函数
        /// </summary>
        /// <param name="Fn">文件名</param>
        /// <param name="Bts">文件的二进制数据</param>
        public static void SaveFile(string Fn, byte[] Bts) {
            try {
                // A bare file name gives an empty directory, so nothing is created and the file
                // lands in the current working directory.
                string directory = Path.GetDirectoryName(Fn);
                if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory)) {
                    Directory.CreateDirectory(directory);
                }
                // Any failure, including a null name or a denied directory, is caught and ignored,
                // so the call returns normally either way.
                File.WriteAllBytes(Fn, Bts);
            } catch(Exception ex) {
            }
        }

        /// <summary>
        /// 追加文件
        /// </summary>
        /// <param name="Fn">文件名</param>
        /// <param name="txt">文件数据</param>
        /// <param name="encoding">编码</param>
        public static void AppendFile(string Fn, string txt, Encoding encoding = null) {
            try {
                if (encoding == null) {
                    // The encoding is looked up by name, and failures are caught below like write
                    // errors.
                    encoding = Encoding.GetEncoding("GB2312");
                }
                File.AppendAllText(Fn, txt, encoding);
            } catch {
            }
        }

        /// <summary>
        /// 去除文件路径中不支持的一些符号
        /// </summary>
        /// <param name="p"></param>
        /// <returns>返回处理后的文件路径</returns>
        public static string c_去除不支持的路径字符(string p) {
            // Both slash kinds and the colon are removed too, so this only suits a single name
            // segment, not a full path. For example, "a:b/c?.txt" becomes "abc.txt", and an input
            // made only of these characters comes back empty.
            p = p.Replace("<", "").Replace(">", "").Replace(":", "")
                .Replace("/", "").Replace("\\", "").Replace("|", "")
                .Replace("?", "").Replace("*", "").Replace("\"", "");
            return p;
        }

        /// <summary>
        ///  将当前文件添加到系统开机启动项
        /// </summary>
        /// <param name="FileName">文件的路径（绝对路径）</param>
        public static void addAppToBootUp(string FileName) {
            try {
                // Writing under HKEY_LOCAL_MACHINE usually needs administrator rights, and a
                // denied open lands in the catch, which reports the error in a message box.
                RegistryKey rk = Registry.LocalMachine.OpenSubKey(AppAutoRunKey, RegistryKeyPermissionCheck.ReadWriteSubTree);
                if (rk == null) {
                    rk = Registry.LocalMachine.OpenSubKey(AppAutoRunKey, RegistryKeyPermissionCheck.ReadWriteSubTree);
                }
                if (rk == null) {
                    return;
                }
                // The stored command is the given path plus " -autorun", so a later read has to
                // strip extra text before comparing paths.
                rk.SetValue(AppAutoRunName, FileName + " -autorun");
            } catch (Exception err) {
                MessageBox.Show("系统错误： 无法添加到启动项  " + err.Message);
            }
        }

        /// <summary>
        /// 删除开机启动项
        /// </summary>
        /// <returns>成功返回true &nbsp;&nbsp; 失败返回false</returns>
        public static bool RemovAppFromBootUp() {
            bool removed = true;

            try {
                // The key is opened writable first, and read-only only as a fallback. A value
                // cannot be deleted through a read-only key, so that path throws and the method
                // returns false.
                RegistryKey rk = Registry.LocalMachine.OpenSubKey(AppAutoRunKey, true);
                if (rk == null) {
                    rk = Registry.LocalMachine.OpenSubKey(AppAutoRunKey);
                    if (rk == null)
                        return false;
                }
                // With throwOnMissingValue set to false, a value that is already absent does not
                // throw, so the method still reports true.
                rk.DeleteValue(AppAutoRunName, false);
            } catch (Exception err) {
                removed = false;
            }

            return removed;
        }

        /// <summary>
        /// 当前应用是否已添加到开机启动项
        /// </summary>
        public static bool CheckAppInBootUps() {
            // GetAppBootUpName returns the stored command only when it starts with AppFullName, so
            // this repeats that prefix test on its result.
            string AppName = GetAppBootUpName();
            bool blHasBootUp = AppName.StartsWith(AppFullName);
            if(blHasBootUp == true) {
                return true;
            } 
            return false;
        }

        /// <summary>
        /// 获取当前应用在系统开机启动项中的注册表值
        /// </summary>
        /// <returns>如果成功返回当前应用在系统开机启动项中指向的路径，失败返回空字符串</returns>
        public static string GetAppBootUpName() {
            string sPath = null;
            string AppName = AppAutoRunName;
            try {
                RegistryKey rk = Registry.LocalMachine.OpenSubKey(AppAutoRunKey + cachedText, true);
                if (rk == null) {
                    //如果返回null表示用户没有写权限，以只读方式再打开一次
                    rk = Registry.LocalMachine.OpenSubKey(AppAutoRunKey);
                }

                // If both opens returned null, this call throws a NullReferenceException, and the
                // catch turns it into an empty string.
                string[] sNames = rk.GetValueNames();
                for (int i = 0; i < sNames.Length; i++) {
                    string name = sNames[i];
                    // The value name must match exactly, since Equals here uses an ordinal,
                    // case-sensitive comparison.
                    bool equal = name.Equals(AppName);
                    if (equal == true) {
                        //获取当前注册表键值中指向的应用程序的（绝对）路径
                        string sValue = rk.GetValue(sNames[i]).ToString().Replace(GetStringById(8976), "").Trim();
                        //如果给定了与应用程序绝对路径相同的值，则说明自启动有我们的应用程序
                        bool blHasBootUp = sValue.StartsWith(AppFullName);
                        if (blHasBootUp == true) {
                            return sValue;
                        }
                        // A matching name that points elsewhere ends the search at once with an
                        // empty string.
                        return "";
                    }
                }
                sPath = ("");
            } catch (Exception err) {
                sPath = ("");
            }
            return sPath;
        }

        /// <summary>
        /// 重置应用的字体大小
        /// </summary>
        /// <param name="fm">窗体</param>
        public static void ResetFont(Form fm) {
            // The scale is the horizontal DPI over 96. At 144 DPI it is 1.5, so a 12-point font
            // becomes 8 points. At exactly 96 DPI the form is left as it is.
            float Dpi = fm.CreateGraphics().DpiX / 96.0f;
            if((Dpi == 1.0f)) { return; }
            // Only direct children of the form are visited here. UserControls are skipped whole,
            // including everything inside them.
            foreach(Control ctrl in fm.Controls) {
                bool isUserControl = (ctrl is UserControl);
                if(isUserControl) {
                    continue;
                }
                bool isGroup = (ctrl is Panel || ctrl is GroupBox);
                if(isGroup) {
                    // The helper returns only leaf controls, so a nested Panel or GroupBox that
                    // has children is not rescaled itself, though its leaves are.
                    List<Control> all_ctrl = GetAllCotrol(ctrl);
                    foreach(Control c in all_ctrl) {
                        bool isScaled = (c is TextBox || c is ComboBox || c is GroupBox || c is Label);
                        if(isScaled) {
                            c.Font = new Font(c.Font.FontFamily, c.Font.Size / Dpi);
                        }
                    }
                }
                // A top-level GroupBox passes both checks: its leaves are scaled above, and its
                // own font is scaled here.
                bool isLabel = (ctrl is TextBox || ctrl is ComboBox || ctrl is GroupBox || ctrl is Label);
                if(isLabel) {
                    ctrl.Font = new Font(ctrl.Font.FontFamily, ctrl.Font.Size / Dpi);
                }
            }
        }

        
        /// <summary>
        /// 获取所有的控件
        /// </summary>
        /// <param name="T">控件</param>
        /// <returns>返回包含所有的控件,包括子集控件</returns>
        public static List<Control> GetAllCotrol(Control T) {
            List<Control> cs = new List<Control>();
            // Recursion goes depth-first, and only controls with no children of their own end up
            // in the list.
            foreach(Control c in T.Controls) {
                if(c.Controls.Count > 0)
                    cs.AddRange(GetAllCotrol(c));
                else
                    cs.Add(c);
            }
            return cs;
        }
        
        /// <summary>
        /// 获取桌面快捷方式的路径
        /// </summary>
        /// <param name="exePath">exe的路径 （绝对路径或相对路径）</param>
        /// <returns>成功返回快捷方式的绝对路径</returns>
        public static string GetDesktopShortcutPath(string exePath){
            string fileName = Path.GetFileName(exePath);

            // The full file name is kept with its extension, so "app.exe" gives "app.exe.lnk" on
            // the desktop.
            string path = Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + "\\" + fileName + ".lnk";

            return path;
        }

        /// <summary>
        /// 获取当前应用的桌面快捷方式的路径
        /// </summary>
        /// <returns>成功返回桌面快捷方式的绝对路径</returns>
        public static string GetDesktopShortcutPath() {
            return GetDesktopShortcutPath(AppGlobals.AppExeName);
        }
        /// <summary>
        /// 获取开始菜单当前应用的快捷方式的路径
        /// </summary>
        /// <param name="RootName">开始菜单的根文件夹</param>
        /// <param name="ChildName">开始菜单当前应用在之下的的快捷方式的名称(*.lnk)</param>
        /// <returns></returns>
        public static string GetStartMenuShortcutPath(string RootName, string ChildName) {
            // Programs is the current user's Start Menu Programs folder. If RootName or ChildName
            // is an absolute path, Path.Combine discards the parts before it.
            string sDir = Environment.GetFolderPath(Environment.SpecialFolder.Programs);
            string rootPath = Path.Combine(sDir, RootName);
            string path = Path.Combine(rootPath, ChildName);
            return path;
        }
    }
}
