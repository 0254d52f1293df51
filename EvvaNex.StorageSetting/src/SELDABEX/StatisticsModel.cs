/*
 * A plain data carrier of settable properties for one statistics record, except the environment
 * details, which are fetched anew on each read.
 */
using System;

namespace SELDABEX
{
    public class StatisticsModel
    {
        public string Id { get; set; }
        public int ApplictionId { get; set; }
        public DateTime StartAppDate { get; set; }
        /// <summary>
        /// Nullable, unlike StartAppDate, so a record can exist with no close time set.
        /// </summary>
        public DateTime? CloseAppDate { get; set; }
        public DateTime OperationDate { get; set; }
        public string UserName { get; set; }
        public string UserId { get; set; }
        public int UserLevel { get; set; }
        public string InternetIp { get; set; }
        public string InternalIp { get; set; }
        public string Identification { get; set; }
        public StatisticsType Type { get; set; }
        public string De_scription { get; set; }
        public string Error { get; set; }
        /// <summary>
        /// Not stored: every read calls the probe again, so two reads may return different values.
        /// </summary>
        public string EnvironmentInfo => SystemInfo.SystemInfoProbe.GetEnvironmentInfo();
        public string AgentCode { get; set; }
        public int Atotal { get; set; }
    }
}
