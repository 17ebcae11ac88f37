using System;
using System.Runtime.Serialization;

namespace FX972_DeviceCommunication.Exceptions
{
    /// <summary>
    /// The station stopped answering: timeout, I/O or a closed port.
    /// </summary>
    [Serializable]
    public class DisconnectException : Exception
    {
        public DisconnectException(string message) : base(message) { }

        protected DisconnectException(
            SerializationInfo info,
            StreamingContext context
        ) : base(info, context)
        {
        }
    }
}
