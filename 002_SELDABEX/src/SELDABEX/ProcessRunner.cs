using System.Diagnostics;

namespace SELDABEX
{
    /// <summary>
    /// 命令的输出：DoCmdByBat 读取的批处理输出
    /// </summary>
    public class RunResult
    {
        public string Output;
    }

    /// <summary>
    /// DoCmdNoWaitExit 读取的 cmd 输出
    /// </summary>
    public class OutputBuffer : RunResult
    {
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
            while ((line = Proc.StandardOutput.ReadLine()) != null)
            {
                Result.Output += line + "\r\n";
            }
        }
    }

    /// <summary>
    /// DoCmdNoWaitExit 的读取器：同 ProcessRunner，输出写入 Buffer
    /// </summary>
    public class ExitWatcher : ProcessRunner
    {
        public OutputBuffer Buffer
        {
            get { return (OutputBuffer)Result; }
            set { Result = value; }
        }
    }
}
