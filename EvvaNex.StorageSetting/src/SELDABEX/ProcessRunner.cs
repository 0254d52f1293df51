using System.Diagnostics;

namespace SELDABEX
{
    /// <summary>
    /// 命令的输出：DoCmdByBat 读取的批处理输出、DoCmdNoWaitExit 读取的 cmd 输出
    /// </summary>
    public class RunResult
    {
        public string Output;
    }

    /// <summary>
    /// 在读取线程上收集已启动进程的输出，逐行追加，调用方在等待期间可看到已到达的文字
    /// </summary>
    public class ProcessRunner
    {
        public RunResult Result;
        public Process Proc;

        public void ReadResult()
        {
            string line;
            // Result must be set before this runs; the loop ends only when the process closes its
            // standard output.
            while ((line = Proc.StandardOutput.ReadLine()) != null)
            {
                Result.Output += line + "\r\n";
            }
        }
    }
}
