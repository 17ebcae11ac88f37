/*
 * Declares a logging contract with five severity levels, each offering a message-only method and
 * an overload that also takes an exception.
 */
using System;

namespace IntegrationDeviceCommunication
{
    public interface IDeviceCommunicationLogger
    {
        /// <summary>
        /// Messages are typed as Object, so implementers decide how to turn them into text.
        /// </summary>
        void Debug(Object message);
        void Debug(Object message, Exception exception);

        void Info(Object message);
        void Info(Object message, Exception exception);

        void Warn(Object message);
        void Warn(Object message, Exception exception);

        void Error(Object message);
        void Error(Object message, Exception exception);

        void Fatal(Object message);
        void Fatal(Object message, Exception exception);
    }
}
