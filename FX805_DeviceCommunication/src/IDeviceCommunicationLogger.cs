/*
 * Logging sink for device communication with five severity levels, Debug through Fatal; each level
 * has an overload taking only an object message and one that also takes an exception.
 */
using System;

namespace FX805_DeviceCommunication
{
    public interface IDeviceCommunicationLogger
    {
        void Debug(object message);
        void Debug(object message, Exception exception);

        void Info(object message);
        void Info(object message, Exception exception);

        void Warn(object message);
        void Warn(object message, Exception exception);
        
        void Error(object message);
        void Error(object message, Exception exception);

        void Fatal(object message);
        void Fatal(object message, Exception exception);
    }
}
