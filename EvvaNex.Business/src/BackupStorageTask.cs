/*
 * Holds the settings and run counters of one backup task: schedule strings, server endpoint and
 * data port range, transfer password, thread count, paths, history count, status, mode and
 * statistics. Default is a static template filled once when the class's static fields are
 * initialized. Clone returns a shallow copy from MemberwiseClone, so a copy's fields can be set
 * without changing the source object. BackupSourcePath is a small companion class that carries
 * only a path type.
 */
using System;
namespace EvvaNex.Business
{
    public class BackupStorageTask : ICloneable
    {
        public int Id { get; set; }
        public int Sid { get; set; }
        public string PreExec { get; set; }
        public string ServerPath { get; set; }
        /// <summary>
        /// 逗号分隔的数字
        /// </summary>
        public string EveryMinutes { get; set; }
        /// <summary>
        /// 逗号分隔的数字
        /// </summary>
        public string Weekly { get; set; }
        /// <summary>
        /// 手动执行
        /// </summary>
        public bool Immediately { get; set; }
        /// <summary>
        /// 手动执行的代码
        /// </summary>
        public string ImmediatelyCode { get; set; }
        public UnfinishedHandlingOption UnfinishedHandling { get; set; }
        public string ServerIp { get; set; }
        public int ServerPort { get; set; }
        public int DataPortStart { get; set; }
        public int DataPortEnd { get; set; }
        public string TransPassword { get; set; }
        public int ThreadCount { get; set; }
        public string ClientPath { get; set; }
        /// <summary>
        /// 保留历史数量
        /// </summary>
        public int KeepCount { get; set; }
        public BTaskStatus Status { get; set; }
        public TransMode Mode { get; set; }
        public int RunningCount { get; set; }
        public int FailedCount { get; set; }
        public int SuccessCount { get; set; }
        public int AvgSpeed { get; set; }
        public DateTime CreateTime { get; set; }
        /// <summary>
        /// Each read builds a new instance, so a Type set on the result is not kept for the next
        /// read.
        /// </summary>
        public BackupSourcePath BackupSourcePath => new BackupSourcePath();

        public object Clone()
        {
            return this.MemberwiseClone();
        }

        /// <summary>
        /// The initializer runs only once, so TransPassword and CreateTime are fixed at that point.
        /// Every copy cloned from Default carries the same password and time until they are
        /// reassigned.
        /// </summary>
        public static BackupStorageTask Default = new BackupStorageTask()
        {
            Sid = 0,
            PreExec = string.Empty,
            ServerPath = string.Empty,
            EveryMinutes = "24",
            Weekly = string.Empty,
            Immediately = false,
            UnfinishedHandling = UnfinishedHandlingOption.ContinusBackup,
            ServerIp = string.Empty,
            ServerPort = 8542,
            DataPortStart = 8543,
            DataPortEnd = 8553,
            TransPassword = AuthHelper.GeneratePassword(),
            ThreadCount = 10,
            ClientPath = string.Empty,
            KeepCount = 5,
            Status = BTaskStatus.Waiting,
            Mode = TransMode.PULL,
            RunningCount = 0,
            FailedCount = 0,
            SuccessCount = 0,
            AvgSpeed = 0,
            CreateTime = DateTime.Now
        };
    }


    /// <summary>
    /// The type of the task's source (its folder is ClientPath, its endpoint ServerIp and ServerPort).
    /// </summary>
    public class BackupSourcePath
    {
        public PathTypeOption Type { get; set; }
    }
}
