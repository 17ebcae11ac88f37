/*
 * Serves as the base for reply-level failures: FormatErrorException and MainStatusErrorException
 * derive from it, so a single catch of this type handles all three.
 */
using System;
using System.Runtime.Serialization;

namespace IntegrationDeviceCommunication.Exceptions
{
    /// <summary>
    /// The station answered, but not as expected.
    /// </summary>
    [Serializable]
    public class CommunicationErrorException : Exception
    {
        public CommunicationErrorException(string message) : base(message) { }

        /// <summary>
        /// This serialization constructor rebuilds the exception from SerializationInfo, as the
        /// Serializable pattern expects.
        /// </summary>
        protected CommunicationErrorException(
            SerializationInfo info,
            StreamingContext context
        ) : base(info, context)
        {
        }
    }
}
