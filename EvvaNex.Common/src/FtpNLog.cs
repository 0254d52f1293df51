/*
 * Adapter that passes FluentFTP log entries to NLog. Verbose, Info, Warn and Error entries are all
 * written at Trace level, so FTP errors only show when Trace is enabled; any other severity is
 * dropped.
 */
using FluentFTP;

namespace EvvaNex.Common
{
    public class FtpNLog : IFtpLogger
    {
        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
        public void Log(FtpLogEntry entry)
        {
            switch (entry.Severity)
            {
                case FtpTraceLevel.Verbose:
                    logger.Trace(entry.Message);
                    break;
                case FtpTraceLevel.Info:
                    logger.Trace(entry.Message);
                    break;
                case FtpTraceLevel.Warn:
                    logger.Trace(entry.Message);
                    break;
                case FtpTraceLevel.Error:
                    logger.Trace(entry.Message);
                    break;
            }
        }
    }
}
