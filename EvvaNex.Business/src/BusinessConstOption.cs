/*
 * Shared fixed strings for the backup side and the storage side: window titles, pipe names, run
 * names, executable names, service names and descriptions, FTP values and task status labels. Each
 * class pairs a Backup value with a Storage value, except the title, FTP and status-text classes.
 */
using NLog;
using NLog.Config;
using NLog.Targets;

namespace EvvaNex.Business
{
    public class TitleTextOption
    {
        public const string Server = @"文件备份管理端";
        public const string Client = @"文件备份客户端";
    }

    public class PipeNameOption
    {
        public const string Backup = @"EvvaNex.BackupServicePipe";
        public const string Storage = @"EvvaNex.StorageServicePipe";
    }

    public class RunNameOption
    {
        public const string Backup = @"FoldeevvaNexAgent";
        public const string Storage = @"FolderStorageAgent";
    }

    public class ServiceBinFileOption
    {
        public const string Backup = @"EvvaNex.BackupService.exe";
        public const string Storage = @"EvvaNex.StorageService.exe";
    }

    public class ServiceNameOption
    {
        /// <summary>
        /// Each service name is the matching run name with "Service" appended, so changing a run
        /// name leaves the service name out of step.
        /// </summary>
        public const string Backup = @"FoldeevvaNexAgentService";
        public const string Storage = @"FolderStorageAgentService";
    }

    public class ServiceDescriptionOption
    {
        public const string Backup = "文件夹备份服务，提供备份文件夹下载服务，供文件服务下载备份文件夹。";
        public const string Storage = "文件夹存储服务，通过应用服务器上运行的文件夹备份服务下载备份文件夹，存储到本机中。";
    }

    public class FtpConstOption
    {
        public const string TransferUserName = @"transfer";
        public const string ImmediatelyCode = @"Immediately";
    }

    public static class EvvaNexTextOption
    {
        /// <summary>
        /// The three labels follow the order of BTaskStatus (Waiting, Running, Stopped), so an
        /// index of 0 to 2 taken from that enum finds its label.
        /// </summary>
        public static string[] TaskStatusText = new string[]
        {
            "等待备份",
            "正在备份",
            "暂停备份"
        };
    }
}
