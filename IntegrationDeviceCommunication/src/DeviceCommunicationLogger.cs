/*
 * Writes timestamped log lines through a TraceSource that has a single text-file listener, so the
 * level passed to the constructor decides which calls reach the file. Each public Debug, Info,
 * Warn, Error and Fatal overload maps to one TraceEventType and goes through Write. For example,
 * with SourceLevels.Warning, Warn, Error and Fatal are written, while Debug and Info are filtered
 * out. If setting up the file fails, the source keeps no listeners and every later call quietly
 * does nothing.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace IntegrationDeviceCommunication
{
    /// <summary>
    /// Appends one line per message to a log file; a directory path gets DeviceCommunication.log
    /// inside it. Messages below the level are dropped, and a failed write never reaches the caller.
    /// </summary>
    public sealed class DeviceCommunicationLogger : IDeviceCommunicationLogger
    {
        private readonly TraceSource _source;

        public DeviceCommunicationLogger(string logFilePath, SourceLevels level)
        {
            // The level given here becomes the source's switch, which TraceEvent checks before
            // passing an event to any listener.
            _source = new TraceSource(nameof(DeviceCommunicationLogger), level);
            // Removes the default listener, so events go only to the file added below and never to
            // debugger output.
            _source.Listeners.Clear();
            try
            {
                if (Directory.Exists(logFilePath))
                {
                    logFilePath = Path.Combine(logFilePath, "DeviceCommunication.log");
                }
                // Takes the parent directory of the full path and creates any missing folders in
                // it, so a path like logs/sub/a.log works even when logs does not exist yet.
                var directory = Path.GetDirectoryName(Path.GetFullPath(logFilePath));
                Directory.CreateDirectory(directory);
                _source.Listeners.Add(new TextWriterTraceListener(logFilePath));
            }
            catch (Exception)
            {
                // Without a writable file the logger writes nothing.
            }
        }

        /// <summary>
        /// Debug maps to Verbose and Fatal maps to Critical, so only SourceLevels.Verbose or All
        /// lets Debug lines through.
        /// </summary>
        public void Debug(object message) => Write(TraceEventType.Verbose, message, null);
        public void Debug(object message, Exception exception) => Write(TraceEventType.Verbose, message, exception);
        public void Info(object message) => Write(TraceEventType.Information, message, null);
        public void Info(object message, Exception exception) => Write(TraceEventType.Information, message, exception);
        public void Warn(object message) => Write(TraceEventType.Warning, message, null);
        public void Warn(object message, Exception exception) => Write(TraceEventType.Warning, message, exception);
        public void Error(object message) => Write(TraceEventType.Error, message, null);
        public void Error(object message, Exception exception) => Write(TraceEventType.Error, message, exception);
        public void Fatal(object message) => Write(TraceEventType.Critical, message, null);
        public void Fatal(object message, Exception exception) => Write(TraceEventType.Critical, message, exception);

        private void Write(TraceEventType type, object message, Exception exception)
        {
            // The lock on the shared source keeps concurrent callers' lines whole and in order.
            lock (_source)
            {
                try
                {
                    var text = exception == null ? $"{message}" : $"{message} {exception}";
                    // The timestamp uses local time with milliseconds; an exception, when given,
                    // is appended after the message through its ToString.
                    _source.TraceEvent(type, 0, $"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} {text}");
                    // Flushing after each event puts the line on disk at once, so the file stays
                    // current if the process ends abruptly.
                    _source.Flush();
                }
                catch (Exception)
                {
                    // Logging never throws into the communication code.
                }
            }
        }
    }
}
