/*
 * Logging contract for the communication code, with five severity levels from Debug to Fatal; each
 * level takes a message object and, in a second overload, the exception that goes with it.
 */
using System;

namespace FX972_DeviceCommunication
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
