using System;

namespace SELDABEX
{
    /// <summary>
    /// The signed-in user's details that Send_Statistics reports (id, name, level) and the path
    /// of the program's configuration file. Nothing in this program signs a user in, so the user
    /// details stay empty until something sets them.
    /// </summary>
    public static class UserInfo
    {
        public static string UserId { get; set; } = "";

        public static string UserName { get; set; } = "";

        public static int UserLevel { get; set; }

        public static string LoadConfigPath()
        {
            return AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
        }
    }
}
