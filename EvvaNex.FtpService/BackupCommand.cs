namespace EvvaNex.FtpService
{
    // Keys of ServerConfig.Options that EvvaNexFtpServer fills for RBFtpServer.
    public static class BackupCommand
    {
        public const string PASSIVE_PORT_RANGE = "passivePortRange"; // "start,end", both inclusive
        public const string OPTION_SERVERTYPE = "serverType";
        public const string SERVERTYPE_STORAGE = "storage";
        public const string OPTION_TRANSPWD = "transPassword";
        public const string OPTION_SERVERPATH = "serverPath"; // the folder served as "/"
    }

    public static class FtpCoreResource
    {
        // The client takes the text after "200 " as the JSON result.
        public const string ExecuteOk_200 = "200 {0}";
        public const string InvalidArguments_501 = "501 Invalid arguments";
    }
}
