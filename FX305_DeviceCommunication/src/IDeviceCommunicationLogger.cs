/*
 * Declares the logging contract for the device-communication code, with five severity levels that
 * each take any object as the message.
 */
using System;

namespace FX305_DeviceCommunication
{
    public interface IDeviceCommunicationLogger
    {
        void Debug(object message);
        /// <summary>
        /// Each level has an overload that also takes an exception, so a caught failure can be
        /// logged with its message.
        /// </summary>
        void Debug(object message, System.Exception exception);
        void Info(object message);
        void Info(object message, System.Exception exception);
        void Warn(object message);
        void Warn(object message, System.Exception exception);
        void Error(object message);
        void Error(object message, System.Exception exception);
        void Fatal(object message);
        void Fatal(object message, System.Exception exception);
    }
}
