/*
 * Helpers for running cmd.exe commands, opening Explorer on files or folders, ending processes,
 * shuffling lists and reading or writing files. DoCmd and SendCommand both start a
 * hidden-or-visible cmd.exe, feed the command through redirected standard input and usually append
 * an exit line so the shell ends by itself. The two ExplorerFile overloads and ExplorerDirectory
 * only start Explorer or the shell and return without waiting. GetFile asks GetFileEncodeType for
 * an encoding when none is given, so both read the same file in turn. Most methods swallow
 * exceptions and return an empty or null result instead.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace SELDABEX
{
    public static partial class AppGlobals
    {
        /// <summary>
        /// 执行DOS命令，返回DOS命令的输出
        /// </summary>
        /// <param name="nr">命令</param>
        /// <param name="workDirectory">命令执行工作目录</param>
        /// <param name="addExit"> True=加 exit ， false=不加 exit </param>
        /// <param name="creatNoWindow">True=窗口隐藏 ， false=窗口显示</param>
        /// <param name="WaitOutPut">是否等待DOS命令执行完毕才返回</param>
        public static string DoCmd(string nr, string workDirectory = "", bool addExit = true, bool creatNoWindow = true, bool WaitOutPut = false)
        {
            // Stays empty unless WaitOutPut is true, and is also what comes back when anything
            // inside throws.
            string output = "";
            try
            {
                using (Process p = new Process()) 
                {
                    p.StartInfo.FileName = "cmd.exe";
                    if(!(workDirectory == "" || workDirectory == null))
                        p.StartInfo.WorkingDirectory = workDirectory;                        //执行命令的工作目录
                    p.StartInfo.UseShellExecute = false;                            //关闭Shell的使用
                    p.StartInfo.RedirectStandardInput = true;                       //重定向标准输入
                    p.StartInfo.RedirectStandardOutput = true;                      //重定向标准输出
                    p.StartInfo.RedirectStandardError = true;                       //重定向错误输出
                    p.StartInfo.CreateNoWindow = creatNoWindow;                     //设置是否显示窗口
                    p.Start();
                    // The appended exit line makes cmd terminate once the command finishes;
                    // without it cmd keeps waiting for more input.
                    if (addExit) nr += "\r\nexit";
                    p.StandardInput.WriteLine(nr);
                    // Setting AutoFlush to true also flushes the writer, which is what actually
                    // delivers the command line written above to cmd.
                    p.StandardInput.AutoFlush = true;
                    // Both outputs are read while cmd runs, so a command that writes more than a
                    // pipe holds does not block on them during the wait below.
                    var reading = p.StandardOutput.ReadToEndAsync();
                    p.StandardError.ReadToEndAsync();
                    // The wait happens only when exit was appended, because a cmd left without it
                    // would never exit on its own.
                    if (addExit) p.WaitForExit();
                   
                    // When WaitOutPut is false, the output is never read and the call simply
                    // pauses one second before closing the process handle.
                    if (WaitOutPut)
                    {
                        //获取cmd窗口的输出信息
                        output = reading.Result;
                    }
                    else
                    {
                        //等待1秒
                        Thread.Sleep(1000);
                    }

                    p.Close();
                }
            }
            catch (Exception e)
            {
            }
            return output;
        }

        /// <summary>
        /// Like DoCmd with exit always appended, the window always hidden and the output discarded,
        /// but it always waits for cmd to finish before returning.
        /// </summary>
        public static void SendCommand(string nr)
        {
            try
            {
                using (Process p = new Process()) {
                    p.StartInfo.FileName = "cmd.exe";               //设置图形化程序名称
                    p.StartInfo.UseShellExecute = false;            //屏蔽系统cmd
                    p.StartInfo.RedirectStandardInput = true;       //截获输入通道
                    p.StartInfo.RedirectStandardOutput = true;      //截获输出通道
                    p.StartInfo.RedirectStandardError = true;       //截获报错信息
                    p.StartInfo.CreateNoWindow = true;              //设置不显示窗口
                    p.Start();
                    p.StandardInput.WriteLine(nr + "\r\nexit");
                    p.StandardInput.AutoFlush = true;
                    // Reading stdout to the end lets cmd run through the appended exit. The text
                    // itself is discarded, and stderr is drained alongside so it cannot fill up.
                    p.StandardError.ReadToEndAsync();
                    p.StandardOutput.ReadToEnd();
                    p.WaitForExit();
                    p.Close();
                }
            }
            catch (Exception e) { };
        }
        /// <summary>
        /// 从文件夹中选中文件
        /// </summary>
        public static void ExplorerFile(List<string> files)
        {
            // Paths are joined with single spaces, and only those containing a space are quoted,
            // e.g. C:\a.txt and C:\my b.txt give /select,C:\a.txt "C:\my b.txt".
            string pathes = "";
            foreach (string file in files)
            {
                if (pathes != "") pathes += " ";
                if(file.Contains(" "))
                    pathes += "\"" + file + "\"";
                else
                    pathes += file;
            }
            string arguments = @"/select," + pathes;
            Process.Start("explorer.exe", arguments);
        }
        /// <summary>
        /// 从文件夹中选中文件
        /// </summary>
        public static void ExplorerFile(string filePath)  //ExplorerFile 打开并选中文件或文件夹，因为任何文件都是在一个文件夹之下的
        {
            // Paths that are neither an existing file nor an existing folder are ignored silently.
            if (!File.Exists(filePath) && !Directory.Exists(filePath)) return;
            if (Directory.Exists(filePath))    //此时应为：文件夹(注意，文件夹必须存在)
            {
                // A folder gets a trailing backslash and is opened with the /e switch, e.g.
                // C:\Data becomes /e,"C:\Data\".
                if (!filePath.EndsWith("\\")) filePath = filePath + "\\";
                string cmd = "/e,\"" + filePath + "\"";
                System.Diagnostics.Process.Start("explorer.exe", cmd);
                return;
            }
            // For a file, the shell item ID list built from the path is used to open its folder
            // with the file selected; a zero result skips this step silently.
            IntPtr pidlList = ILCreateFromPathW(filePath);
            if (pidlList != IntPtr.Zero)
            {
                try
                {
                    Marshal.ThrowExceptionForHR(SHOpenFolderAndSelectItems(pidlList, 0, IntPtr.Zero, 0));
                }
                finally
                {
                    // Freeing in finally releases the list even when ThrowExceptionForHR turns a
                    // failing HRESULT into an exception, which then reaches the caller.
                    ILFree(pidlList);
                }
            }
        }

        /// <summary>
        /// 打开文件夹
        /// </summary>
        public static void ExplorerDirectory(string DirPath)
        {
            if (!Directory.Exists(DirPath))
            {
                return;
            }
            // The folder path itself is handed to Process.Start with no explicit program.
            System.Diagnostics.Process.Start(DirPath);
        }

        /// <summary>
        /// 乱排
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="ListT"></param>
        /// <returns></returns>
        public static List<T> RandomSortList<T>(List<T> ListT)
        {
            // A new list is built and the input list is left unchanged; an empty input gives an
            // empty list.
            System.Random random = new System.Random();
            List<T> newList = new List<T>();
            foreach (T item in ListT)
            {
                // Each item is inserted at a random position from 0 to the current count, e.g. for
                // A, B, C: A goes at 0, B at 0 or 1, C at 0, 1 or 2, so every ordering can appear.
                newList.Insert(random.Next(newList.Count + 1), item);
            }
            return newList;
        }

        public static void KillProc(string strProcName)
        {//杀死指定进程的函数
            try
            {
                int nowProcessID = System.Diagnostics.Process.GetCurrentProcess().Id;
                Process[] procs = Process.GetProcessesByName(strProcName);
                for (int i = 0; i < procs.Length; i++)
                {
                    Process p = procs[i];
                    // The calling process is skipped, so asking to end its own name cannot end
                    // this program.
                    if (p.Id == nowProcessID) continue;
                    bool closed = p.CloseMainWindow();
                    // Kill is used only when CloseMainWindow returns false; a true result means
                    // the close request was sent, and that process is left to exit on its own.
                    if (!closed) p.Kill();
                }
            }
            catch { }
        }

        public static string GetFile(string FileName, Encoding defaultEn = null)
        {
            // A missing file gives an empty string instead of an exception.
            if (!File.Exists(FileName)) return "";
            if (defaultEn == null) defaultEn = SELDABEX.AppGlobals.GetFileEncodeType(FileName);
            return File.ReadAllText(FileName, defaultEn);
        }
        public static byte[] GetFileByte(string FileName)
        {
            byte[] Ms = null;
            try
            {
                // The file is opened for reading with FileShare.Read, so other readers are still
                // allowed while it is copied.
                FileStream fs = new FileStream(FileName, FileMode.Open, FileAccess.Read, FileShare.Read);
                MemoryStream ss = new MemoryStream();
                int byteRead = 0;  // 读取的字节数
                byte[] buffer = new Byte[10 * 1024];//缓冲区
                while (true)      // 无限循环
                {
                    byteRead = fs.Read(buffer, 0, buffer.Length);   //读文件
                    if (byteRead > 0)  //如果读取到内容
                    {
                        ss.Write(buffer, 0, byteRead);   //写缓冲到输出流
                    }
                    // Reading stops at the first chunk shorter than 10 KB, e.g. a 25 KB file reads
                    // 10, 10 and 5 KB; a file of exactly 20 KB needs a third, empty read before
                    // the loop ends.
                    if (byteRead < buffer.Length)   // 如果读取的数据少于缓冲区大小 
                    {
                        ss.Close();   // 关闭输出流
                        break;  // 跳出循环
                    }
                }
                fs.Close();   // 关闭流
                // ToArray still works on a closed MemoryStream, so it is taken after the stream
                // was closed in the loop; any exception leaves the result null.
                Ms = ss.ToArray();
            }
            catch
            {
            }
            return Ms;
        }

        public static Encoding GetFileEncodeType(string filename)
        {
            Encoding r = null;
            if (File.Exists(filename))
            {
                using (FileStream fs2 = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    BinaryReader br = new BinaryReader(fs2);
                    // Missing files and files shorter than two bytes are both treated as UTF-8.
                    var isshort = br.BaseStream.Length < 2;
                    if (isshort)
                    {
                        r = Encoding.UTF8;
                    }
                    else
                    {
                        var buff = br.ReadBytes(2);
                        // Only the first two bytes are compared: EF BB picks UTF-8, FE FF
                        // big-endian UTF-16, FF FE little-endian UTF-16, and anything else falls
                        // back to Encoding.Default.
                        if (buff[0] == 0xEF && buff[1] == 0xBB)   //UTF8
                        { //EFBB 为UTF8 文件头标
                            r = Encoding.UTF8;
                        }
                        else if (buff[0] == 0xFE && buff[1] == 0xFF)   //UnicodeBe
                        {
                            r = Encoding.BigEndianUnicode;    //BE的植入
                        }
                        else if (buff[0] == 0xFF && buff[1] == 0xFE)   //Unicode
                        {
                            r = Encoding.Unicode;    //LE的植入
                        }
                        else
                        {
                            r = Encoding.Default;
                        }
                    }
                }
            }
            else {
                r = Encoding.UTF8;
            }
            return r;
        }

        public static void SaveFile(string Fn, string txt, Encoding encoding = null, bool ShowErr = false)
        {
            try
            {
                // Without an explicit encoding the text is written with Encoding.Default, which
                // matches the fallback GetFileEncodeType uses for files without a recognised
                // marker.
                if (encoding == null) encoding = Encoding.Default;
                string fpath = System.IO.Path.GetDirectoryName(Fn);//获取文件的目录名称。
                // A bare file name such as a.txt yields an empty directory name, so no directory
                // is checked or created and the file goes to the current directory.
                bool directoryExists = fpath == "" || System.IO.Directory.Exists(fpath);//判断目录是否存在。
                if (!directoryExists)
                {
                    //不存在则创建目录。
                    System.IO.Directory.CreateDirectory(fpath);
                }
                File.WriteAllText(Fn, txt, encoding);
            }
            catch (Exception ex)
            {
                // Errors are shown in a message box only when ShowErr is true; otherwise they are
                // silently dropped.
                if (ShowErr) MsgBox.ShowOk(" 保存文件时发生了错误.", ex.Message, null, 0);
            }
        }
    }
}
