/*
 * Factory that returns a new DeviceCommunicationLogger for the given log file path and source
 * level.
 */
using System.Diagnostics;

namespace FX305_DeviceCommunication
{
    public sealed class LoggerGetter
    {
        public static IDeviceCommunicationLogger Get(string logFilePath,SourceLevels level)
        {
            return new DeviceCommunicationLogger(logFilePath, level);
        }
    }
}
