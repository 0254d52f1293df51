using System;
using EvvaNex.Business;

namespace EvvaNex.FtpService.Arguments
{
    // Bodies of the custom FTP verbs, sent as JSON. The names and types are those of
    // BackupStorageTask / BackupStorageExecutes, because the arguments are mapped by name.

    // GTSK
    public class GetTaskCommandArguments
    {
        public int ServerPort { get; set; }
        public string TransPassword { get; set; }
    }

    // UTSK, ETSK
    public class UpdateTaskCommandArguments
    {
        public int Id { get; set; }
        public int KeepCount { get; set; }
    }

    // ETSK
    public class ImmediaExecTaskCommandArguments
    {
        public int Id { get; set; }
    }

    // GEXC
    public class GetExecutesCommandArguments
    {
        public int Tid { get; set; }
        public DateTime LastStartTime { get; set; }
    }

    // UEST
    public class UpdateExecuteStatusCommandArguments
    {
        public int Id { get; set; }
        public ExecuteStatusOption Status { get; set; }
        public string Detail { get; set; }
        public long TransedSize { get; set; }
        public string StartTime { get; set; }
        public string FinishTime { get; set; }
    }

    // UETS
    public class UpdateExecuteTotalSizeCommandArguments
    {
        public int Id { get; set; }
        public long TotalSize { get; set; }
        public string StartTime { get; set; }
    }
}
