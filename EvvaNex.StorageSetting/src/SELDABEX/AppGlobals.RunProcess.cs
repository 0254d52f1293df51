/*
 * Runs external commands and checks the installed .NET Framework version in the registry. The
 * command runners start cmd.exe, a batch file or a given program with redirected streams and no
 * window. The two runners that return text give a ProcessRunner a shared RunResult and a Process,
 * start its ReadResult on a separate thread, then poll that thread every 20 ms before returning
 * RunResult.Output. The temp-file DoCmdByBat writes the command text to a uniquely named batch
 * file, runs it through the second overload, then deletes it. Exceptions around each Start are
 * caught: DoCmdA and DoProcess discard them, while the others return the exception message.
 */
using System;
using System.Text;
using System.Security.Principal;
using Microsoft.Win32;
using System.IO;
using System.Diagnostics;
using System.Web;
using System.Threading;
using System.Windows.Forms;
using NLog;

namespace SELDABEX
{
    // 公共
    public static partial class AppGlobals
    {
        /// <summary>
        /// 字符串转bool
        /// </summary>
        public static bool BoolFromString(string YesNo)
        {
            // Only the exact text "真" gives true; null, empty or any other text gives false.
            if (YesNo == "真")
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 是否安装net framewold version
        /// </summary>
        public static bool GetDotNetVersion(string version)
        {
            // The search starts at "4.5.2" as a floor, so a requested version below it, such as
            // "4.0", returns true even when no registry value is read.
            string MaxVersion = "4.5.2";
            // An empty machine name opens the local HKLM hive; the NDP key must exist, or ndpKey
            // is null and GetSubKeyNames throws.
            using (RegistryKey ndpKey = RegistryKey.OpenRemoteBaseKey(RegistryHive.LocalMachine, "").OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\"))
            {
                string[] versionNames = ndpKey.GetSubKeyNames();
                for (int i = 0; i < versionNames.Length; i++)
                {
                    var name = versionNames[i];
                    // Only subkeys whose names start with "V" are treated as version entries; all
                    // others are skipped.
                    if (!name.StartsWith("V"))
                    {
                        continue;
                    }
                    var versionKey = ndpKey.OpenSubKey(name);
                    // Reads the value named by a resource string, defaulting to "" when it is
                    // absent.
                    var ver = (string)versionKey.GetValue(ResourceStrings.Strings.GetString(7166), "");
                    // Versions compare as text, character by character: "4.7" beats "4.5.2"
                    // because '7' sorts after '5' at the third character.
                    if (string.Compare(ver, MaxVersion) > 0)
                    {
                        MaxVersion = ver;
                    }
                    // A version key with its own value needs nothing more; only keys without one
                    // are searched through their child keys.
                    if (ver != "")
                    {
                        continue;
                    }
                    string[] childVers = versionKey.GetSubKeyNames();
                    for (int j = 0; j < childVers.Length; j++)
                    {
                        var childKey = versionKey.OpenSubKey(childVers[j]);
                        ver = (string)childKey.GetValue(ResourceStrings.Strings.GetString(7166), "");
                        if (string.Compare(ver, MaxVersion) > 0)
                        {
                            MaxVersion = ver;
                        }
                    }
                }
            }
            // The test is strictly greater, so a highest found text equal to the requested version
            // gives false.
            return string.Compare(MaxVersion, version) > 0;
        }
        /// <summary>
        /// 执行cmd命令，不显示CMD
        /// </summary>
        public static void DoCmdA(string nr)
        {
            try
            {
                // The process is started without waiting for it, reading its output or disposing
                // it; any error while starting or writing is swallowed.
                var proc = new Process();
                //重定向标准输入、输出流
                proc.StartInfo.RedirectStandardInput = true;
                proc.StartInfo.RedirectStandardOutput = true;
                proc.StartInfo.UseShellExecute = false;
                proc.StartInfo.CreateNoWindow = true;
                proc.StartInfo.FileName = "cmd.exe";
                proc.Start();
                proc.StandardInput.WriteLine(nr);
            }
            catch { }
        }
        /// <summary>
        /// 通过临时批处理文件执行命令
        /// </summary>
        public static string DoCmdByBat(string nr, string workDirectory, bool creatNoWindow = true)
        {
            string rslt = "";
            // DateTime.Now.Ticks makes the file name differ between calls made at different
            // moments.
            var batFullFn = Path.Combine(workDirectory, "tmp.DoCmdByBat." + DateTime.Now.Ticks + ".bat");
            rslt = DoCmdByBat(nr, workDirectory, batFullFn, creatNoWindow);
            // Short pause before the batch file is deleted; a failed delete leaves the file behind
            // without any report.
            Thread.Sleep(100);
            try
            {
                File.Delete(batFullFn);
            }
            catch
            {
            }
            return rslt;
        }
        /// <summary>
        /// 通过批处理文件执行命令
        /// </summary>
        public static string DoCmdByBat(string nr, string workDirectory, string BatFn, bool creatNoWindow = true)
        {
            string rslt = "";
            RunResult result = new RunResult();
            result.Output = "";
            // With an empty BatFn nothing is written and FileName stays empty, so Start throws and
            // the exception message becomes the returned text.
            if (BatFn != "")
            {
                // The batch text is saved in the encoding named by a resource string; this write
                // is outside the try, so its errors reach the caller.
                SaveFile(BatFn, nr, Encoding.GetEncoding(ResourceStrings.Strings.GetString(6610)), false);
            }
            // Without a working directory the batch is not run, and a fixed resource message is
            // returned instead.
            if (workDirectory == "")
            {
                rslt = ResourceStrings.Strings.GetString(7196);
                return rslt;
            }
            try
            {
                var runner = new ProcessRunner();
                runner.Result = result;
                runner.Proc = new Process();
                runner.Proc.StartInfo.FileName = BatFn;
                runner.Proc.StartInfo.UseShellExecute = false;
                runner.Proc.StartInfo.RedirectStandardInput = true;
                runner.Proc.StartInfo.RedirectStandardOutput = true;
                runner.Proc.StartInfo.RedirectStandardError = true;
                runner.Proc.StartInfo.CreateNoWindow = creatNoWindow;
                bool useWorkDirectory = workDirectory != "";
                if (useWorkDirectory)
                {
                    runner.Proc.StartInfo.WorkingDirectory = workDirectory;
                }
                runner.Proc.Start();
                // Errors are drained and input is closed, so the batch can neither block on a full
                // error pipe nor wait for input that never comes.
                runner.Proc.BeginErrorReadLine();
                runner.Proc.StandardInput.Close();
                // After a 200 ms start delay, output is read until the batch ends, so the whole
                // output is returned and the caller may delete the batch file afterwards.
                Thread.Sleep(200);
                var trd = new Thread(new ThreadStart(runner.ReadResult));
                trd.Start();
                // There is no timeout here: the call blocks for as long as the reader thread runs.
                for (;;)
                {
                    Thread.Sleep(20);
                    if (!trd.IsAlive)
                    {
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                result.Output = e.Message;
                AddLog(result.Output, true);
            }
            // result is shared with the reader thread, so Output holds whatever that thread
            // gathered before it ended.
            rslt = result.Output;
            return rslt;
        }
        /// <summary>
        /// 执行cmd.exe程序，不等待一分钟到退出
        /// </summary>
        public static string DoCmdNoWaitExit(string nr, string workDirectory = "", bool addExit = true, bool creatNoWindow = true)
        {
            string rslt = "";
            RunResult buffer = new RunResult();
            buffer.Output = "";
            try
            {
                var watcher = new ProcessRunner();
                watcher.Result = buffer;
                watcher.Proc = new Process();
                watcher.Proc.StartInfo.FileName = "cmd.exe";
                watcher.Proc.StartInfo.UseShellExecute = false;
                watcher.Proc.StartInfo.RedirectStandardInput = true;
                watcher.Proc.StartInfo.RedirectStandardOutput = true;
                watcher.Proc.StartInfo.RedirectStandardError = true;
                watcher.Proc.StartInfo.CreateNoWindow = creatNoWindow;
                bool useWorkDirectory = workDirectory != "";
                if (useWorkDirectory)
                {
                    watcher.Proc.StartInfo.WorkingDirectory = workDirectory;
                }
                watcher.Proc.Start();
                watcher.Proc.BeginErrorReadLine();
                // AutoFlush sends each write to cmd at once, so the commands are already queued
                // before the reader starts.
                watcher.Proc.StandardInput.AutoFlush = true;
                // The trailing exit makes cmd end after the commands, which closes its output so
                // the reader can finish.
                if (addExit) { nr += "\r\nexit\r\n"; }
                watcher.Proc.StandardInput.WriteLine(nr);
                Thread.Sleep(100);
                var trd = new Thread(new ThreadStart(watcher.ReadResult));
                trd.Start();
                // With the trailing exit the wait lasts until cmd's output ends. Without it cmd
                // does not end, so the wait is bounded at about 200 ms, after which the reader
                // thread is aborted if still running.
                for (int i = 0; i < 10 || addExit; i++)
                {
                    Thread.Sleep(20);
                    if (!trd.IsAlive)
                    {
                        break;
                    }
                }
                if (trd.IsAlive)
                {
                    trd.Abort();
                }
            }
            catch (Exception e)
            {
                // The exception message goes after any output gathered so far, behind a
                // resource-string prefix.
                buffer.Output += ResourceStrings.Strings.GetString(3056) + e.Message;
            }
            rslt = buffer.Output;
            return rslt;
        }
        /// <summary>
        /// 向“应用程序完整地址”传入一个字符串
        /// </summary>
        public static string DoProcess(string AppFullName, string args)
        {
            string rslt = "";
            try
            {
                Process proc = new Process();
                proc.StartInfo.FileName = AppFullName;
                proc.StartInfo.UseShellExecute = false;
                proc.StartInfo.RedirectStandardInput = true;
                proc.StartInfo.RedirectStandardOutput = true;
                proc.StartInfo.RedirectStandardError = true;
                proc.StartInfo.CreateNoWindow = true;
                try
                {
                    // An invalid path makes this throw; the error is ignored and the working
                    // directory is left unset.
                    proc.StartInfo.WorkingDirectory = Path.GetDirectoryName(AppFullName);
                }
                catch
                {
                }
                proc.StartInfo.Arguments = args;
                // Start does not wait; output and errors are redirected but not read by this
                // method, and rslt comes back as the empty text it started with.
                proc.Start();
            }
            catch (Exception)
            {
            }
            return rslt;
        }
    }
}
