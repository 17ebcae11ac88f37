/*
 * Creates a DeviceCommunicationLogger for a log file path and SourceLevels threshold.
 */
namespace FX972_DeviceCommunication
{
    using System.Diagnostics;

    public sealed class LoggerGetter
    {
        public static IDeviceCommunicationLogger Get(string logFilePath, SourceLevels level)
        {
            return new DeviceCommunicationLogger(logFilePath, level);
        }
    }
}
