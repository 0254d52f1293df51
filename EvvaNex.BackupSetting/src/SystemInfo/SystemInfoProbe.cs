using System;

namespace SystemInfo
{
    /// <summary>
    /// Describes the machine the program runs on, for the statistics sent with StatisticsModel.
    /// </summary>
    public static class SystemInfoProbe
    {
        public static string GetEnvironmentInfo()
        {
            return string.Format("OS={0};64Bit={1};CLR={2};CPU={3};Machine={4}",
                Environment.OSVersion, Environment.Is64BitOperatingSystem, Environment.Version,
                Environment.ProcessorCount, Environment.MachineName);
        }
    }
}
