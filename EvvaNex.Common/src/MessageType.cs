/*
 * Names of the requests sent to the background service. NamedPipeHelper puts the name before a
 * colon and the JSON payload, so a GetExec request for task 12 is sent as "GetExec:12".
 */
namespace EvvaNex.Common
{
    public class MessageType
    {
        public const string Notify = "Notify";
        public const string Status = "Status";
        public const string GetLogs = "GetLogs";
        public const string AddTask = "AddTask";
        public const string DelTask = "DelTask";
        public const string UpdTask = "UpdTask";
        public const string UpdTStu = "UpdTStu";
        public const string GetTask = "GetTask";
        public const string GetStau = "GetStau";
        public const string UpdEStu = "UpdEStu";
        public const string GetExec = "GetExec";
        public const string DelExec = "DelExec";
        public const string GetEstu = "GetEstu";
        public const string Immedia = "Immedia";
    }
}
