using System;
using System.Diagnostics;

namespace FX805_DeviceCommunication
{
    /// <summary>
    /// This class provides loggers to exchange the channel log or conceal the log.
    /// </summary>
    public sealed class LoggerGetter
    {
        /// <summary>
        /// Gets the all loggers (It depend on SourceLevels argument and xml configured by logger library).
        /// </summary>
        public static IDeviceCommunicationLogger Get(String logFilePath, SourceLevels level)
        {
            return new DeviceCommunicationLogger(logFilePath, level);
        }
    }
}
