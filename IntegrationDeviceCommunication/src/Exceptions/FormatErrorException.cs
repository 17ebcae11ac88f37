using System;
using System.Runtime.Serialization;

namespace IntegrationDeviceCommunication.Exceptions
{
    /// <summary>
    /// A reply frame with a wrong reply code, framing or BCC.
    /// </summary>
    [Serializable]
    public class FormatErrorException : CommunicationErrorException
    {
        public FormatErrorException() : base("Reply frame format error") { }

        protected FormatErrorException(
            SerializationInfo info,
            StreamingContext context
        ) : base(info, context)
        {
        }
    }
}
