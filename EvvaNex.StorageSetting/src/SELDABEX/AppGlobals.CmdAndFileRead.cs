/*
 * Wraps process, shell and file chores for the rest of the program: running cmd.exe commands with
 * or without captured output, opening Explorer at files or folders, shuffling a list, killing
 * processes by name, and reading files as text or bytes. The cmd helpers start cmd.exe with
 * redirected streams, write the command to its standard input and append an exit so the shell
 * ends. GetFile uses GetFileEncodeType to pick an encoding unless the caller passes one. Several
 * methods swallow exceptions and fall back to an empty string, null or doing nothing.
 */
using Microsoft.VisualBasic;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Management;
using System.Text;

namespace SELDABEX
{
    static public partial class AppGlobals
    {


        /**
 * 执行cmd命令
 * String nr          要执行的命令
 * String workDirectory  命令所在目录，可以为空，则不改变
 * bool addExit         最后是否加exit命令
 */

        /**
         * 执行cmd命令,带返回值
         * @param nr
         * @return
         */
        public static string DoCmd(string nr, string workDirectory = "", bool addExit = true ,bool creatNoWindow=true,bool WaitOutPut=false)
        {
            // Stays empty unless WaitOutPut is true, and is also what is returned when anything in
            // the try throws.
            string sbRe = "";
            try {


                Process process;

                process = new Process();
                ProcessStartInfo startInfo = process.StartInfo;
                startInfo.FileName = "cmd.exe";
                startInfo.UseShellExecute = false;

                startInfo.RedirectStandardInput = true;//接受来自调用程序的输入信息
                startInfo.RedirectStandardOutput = true;//由调用程序获取输出信息
                startInfo.RedirectStandardError = true;//重定向标准错误输出
                startInfo.CreateNoWindow = creatNoWindow;


                // A null or empty directory leaves the working directory unset, so cmd inherits
                // the caller's.
                if (workDirectory != null && "" != workDirectory)
                {
                    startInfo.WorkingDirectory = workDirectory;
                }
                process.Start();
                // Both streams are read while cmd runs, so a full pipe cannot block it while we wait.
                var output = process.StandardOutput.ReadToEndAsync();
                // Standard error is read in the background with no handler attached to this new
                // process, so its text never reaches the result.
                process.BeginErrorReadLine();
                // With "&", exit runs whether the command succeeds or fails.
                if (addExit)
                    nr = nr + " & exit";
                // The command goes in through standard input as if typed at the prompt, so
                // commands joined with & or && run in one shell session.
                process.StandardInput.WriteLine(nr);
                process.StandardInput.AutoFlush = true;
                // Without addExit, cmd is never told to exit, so only the exiting case waits for
                // the process.
                if (addExit)
                    process.WaitForExit();
                // Output is collected only when asked; otherwise DealyTime(1000) runs before the
                // handle is closed and the result stays empty.
                if (WaitOutPut)
                    sbRe = output.Result;
                else
                    DealyTime(1000);
                // Close releases the handle but does not stop cmd, so a command started without
                // exit can keep running.
                process.Close();


            }
            catch (Exception )
            {
            }
            return sbRe;
        }


        /**
   * 执行cmd命令,不带返回值
   * @param nr
   * @return
   */
        public static void DoCmdNoOutput(string nr)
        {
            // The output is read only to drain the pipe and is not returned.
            string output;
            try
            {
                Process process = new Process();
                process.StartInfo.FileName = "cmd.exe";
                process.StartInfo.UseShellExecute = false;
                process.StartInfo.RedirectStandardInput = true;//接受来自调用程序的输入信息
                process.StartInfo.RedirectStandardOutput = true;//由调用程序获取输出信息
                process.StartInfo.RedirectStandardError = true;//重定向标准错误输出
                process.StartInfo.CreateNoWindow = true;
                process.Start();
                process.BeginErrorReadLine();
                // Exit is always appended here, so the WaitForExit below returns once the command
                // finishes.
                process.StandardInput.WriteLine(nr + " & exit");
                process.StandardInput.AutoFlush = true;
                // Reads all output before WaitForExit (and errors as they come) so a full output
                // pipe cannot block the child while we wait on it.
                output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                process.Close();
            }
            catch (Exception)
            {
            }
        }

        /**
     * 浏览文件/文件夹
     */
        public static void ExplorerFile(List<String> files)
        {
            string fileList = "";

            foreach (var file in files)
            {
                // Items are joined with " , " and only those containing a space are quoted; e.g.
                // C:\a.txt and C:\my docs give C:\a.txt , "C:\my docs".
                if (fileList != "") fileList += " , ";
                if (file.Contains(" "))
                    fileList += '"' + file + '"';
                else
                    fileList += file;
            }
            // An empty list still launches Explorer, with nothing after the select switch.
            String nr = "/e,/select," + fileList;
            System.Diagnostics.Process.Start("explorer.exe", nr);
        }
        public static void ExplorerFile(string filePath)
        {

            // A path that is neither an existing file nor an existing folder is silently ignored.
            if (!System.IO.File.Exists(filePath) && !System.IO.Directory.Exists(filePath))
            {
                return;
            }

            if (System.IO.Directory.Exists(filePath))
                {
                    // Folders get a trailing backslash before /select, e.g. C:\Data becomes
                    // C:\Data\.
                    if (!filePath.EndsWith("\\")) filePath = filePath + ("\\");
                    string args = "/select,\"" + filePath + "\"";
                    System.Diagnostics.Process.Start("explorer.exe", args);
                    return;
                }
            // Files go through the shell instead: the path becomes an item ID list, and a zero
            // pointer means the shell could not resolve it, so nothing is opened.
            IntPtr pidlList = ILCreateFromPathW(filePath);
            if (pidlList == IntPtr.Zero)
            {
                return;
            }
            try
            {
                // Open parent folder and select file
                SHOpenFolderAndSelectItems(pidlList, 0, IntPtr.Zero, 0);
            }
            finally
            {
                // Make sure we clean up after ourselves
                ILFree(pidlList);
            }
        }

        public static void ExplorerDirectory(string DirPath)
        {
            // Missing folders are ignored; an existing one is handed straight to Process.Start as
            // the thing to start.
            if (Directory.Exists(DirPath))
            {
                System.Diagnostics.Process.Start(DirPath);
            }

        }

        /// <summary>
        /// 打乱List的顺序
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="ListT"></param>
        public static List<T> RandomSortList<T>(List<T> ListT)
        {
            // Each call makes its own Random; the input list is left untouched and a new list is
            // returned.
            Random random = new Random();
            List<T> newList = new List<T>();
            foreach (T item in ListT)
            {
                // Each item is inserted at a random index from 0 to the current count inclusive;
                // e.g. for A, B, C: B lands before or after A, then C takes one of three slots,
                // giving six possible orders.
                newList.Insert(random.Next(newList.Count + 1), item);
            }

            return newList;
        }

        public static void KillProc(string strProcName)
        {
            // The try wraps the whole loop, so an exception from one matching process ends the
            // pass and later matches are not checked.
            try
            {
                // The caller's own process is skipped so a name matching this program does not end
                // it.
                int intCurrProcID=System.Diagnostics.Process.GetCurrentProcess().Id;
                Process[] proc = Process.GetProcessesByName(strProcName);
                for (int i = 0; i < proc.Length; i++) {

                    Process p = proc[i];

                        if (p.Id == intCurrProcID)
                        {
                            continue;
                        }
                    if (!p.HasExited)
                        p.Kill();
                }
            }
            catch(Exception) { }
            return;
        }


        /// <summary>
        /// 返回文件的文本内容
        /// </summary>
        /// <param name="FileName">文件名称</param>
        /// <param name="defaultEn">默认编码</param>
        /// <returns></returns>
        public static string GetFile(string FileName, Encoding defaultEn = null)
        {
            Encoding reEn;
            string Text;

            // A missing file gives an empty string rather than an exception; read errors from
            // ReadAllText still propagate.
            if (File.Exists(FileName))
            {
                if (defaultEn == null)
                {
                    // With no encoding given, the first two bytes decide; e.g. a file starting FF
                    // FE is read as Encoding.Unicode, UTF-16 little-endian.
                    reEn = GetFileEncodeType(FileName);
                }
                else         
                    reEn = defaultEn;
                Text = File.ReadAllText(FileName, reEn);

            }
            else
            {
                Text = "";
            }
            return Text;

        }

        /// <summary>
        /// 返回文件的二进制
        /// </summary>
        /// <param name="FileName"></param>
        /// <returns></returns>
        public static byte[] GetFileByte(string FileName)
        {

            MemoryStream m ;
            byte[] buff = null;

                try
                {
                    // Opened read-only with FileShare.Read; any exception, such as a missing file,
                    // makes the method return null.
                    using (FileStream fs = new FileStream(FileName,  FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        buff = new byte[10 * 1024] ;
                        int BytesRead = 0;
                        using (m = new MemoryStream())
                        {
                            // The loop ends at end of stream or after the first read shorter than
                            // the buffer; e.g. 25,000 bytes read as 10240, 10240, then 4520 and
                            // stop.
                            while ((BytesRead = fs.Read(buff, 0, buff.Length)) > 0)
                            {
                               
                                m.Write(buff, 0, BytesRead);
                                if (BytesRead < buff.Length)
                                {
                                    break;
                                }

                            }
                            fs.Close();
                            byte []re= m.ToArray();
                            m.Close();
                            return re;
                        }
                    }
                }
                catch
                {
                    ;
                }
            return null;

        }


     

        /// <summary>
        /// 返回文件的编码类型
        /// </summary>
        /// <param name="filename">文件名称</param>
        /// <returns></returns>
        public static Encoding GetFileEncodeType(string filename)
        {
           
            FileStream fs = null;

            Encoding re;
            if (!File.Exists(filename))
            {
                re = Encoding.Default;
            }
            else
            {
               
                try
                {
                    using (fs = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read))
                    using (var br = new BinaryReader(fs))
                    {
                        byte[] bom;
                        // Files under two bytes cannot hold a byte order mark and get
                        // Encoding.Default, as do missing files.
                        if (br.BaseStream.Length < 2)
                        {
                            re = Encoding.Default;
                        }
                        else
                        {
                            bom = br.ReadBytes(2);
                            // FF FE marks UTF-16 LE, FE FF UTF-16 BE, and EF BB the start of the
                            // UTF-8 mark; only two bytes are compared.
                            if (bom[0] == 0xff && bom[1] == 0xfe)
                            {
                                re = Encoding.Unicode;
                            }
                            else if (bom[0] == 0xfe && bom[1] == 0xff)
                            {
                                re = Encoding.BigEndianUnicode;
                            }
                            else if (bom[0] == 0xef && bom[1] == 0xbb)
                            {
                                re = Encoding.UTF8;
                            }
                            else
                            {
                                // Any other leading bytes are read as UTF-8 too, so only UTF-16
                                // marks, short files and missing files give a non-UTF-8 result.
                                re = Encoding.GetEncoding("utf-8");
                            }
                        }
                    }
                }
                finally
                {
                    if (fs != null)
                        fs.Close();
                }
                
            }
            return re;
        }
    }
}
