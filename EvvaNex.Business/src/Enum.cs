/*
 * Enumerations for task scheduling, execution and download progress, FTP item kinds, transfer
 * direction, path kind and log target.
 */
namespace EvvaNex.Business
{
    public enum ExecutionType
    {
        // 循环
        Recurring,
        // 立即
        Immediate
    }

    public enum UnfinishedHandlingOption
    {
        // 继续备份
        ContinusBackup,
        // 暂停备份并提示
        PauseAndPrompt
    }

    public enum FtpItemTypeOption
    {
        Path,
        File,
        Link
    }

    /// <summary>
    /// Keep these three values in the same order as EvvaNexTextOption.TaskStatusText.
    /// </summary>
    public enum BTaskStatus
    {
        Waiting,
        Running,
        Stopped
    }

    /// <summary>
    /// Waiting is declared last, so its underlying value is 4, not 0.
    /// </summary>
    public enum ExecuteStatusOption
    {
        Running,
        Finish,
        Pause,
        Failed,
        Waiting
    }

    public enum ProgressStatusOption
    {
        Ready,
        Downloading,
        Downloaded,
        Failed
    }

    public enum TransMode
    {
        PULL,
        PUSH
    }

    public enum PathTypeOption
    {
        Directory
    }

    public enum NLogType
    {
        SerLogs
    }
}
