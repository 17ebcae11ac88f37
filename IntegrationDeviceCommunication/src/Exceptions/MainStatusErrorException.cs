/*
 * Raised by MainProc when a reply's main status is not StatusCode.OK. Being a
 * CommunicationErrorException, it is logged there, and the search moves on to the next port.
 */
using System;
using System.Runtime.Serialization;

namespace IntegrationDeviceCommunication.Exceptions
{
    [Serializable]
    public class MainStatusErrorException : CommunicationErrorException
    {
        /// <param name="message">エラーメッセージ</param>
        public MainStatusErrorException(string message) : base(message) { }

        protected MainStatusErrorException(
            SerializationInfo info,
            StreamingContext context
        ) : base(info, context)
        {
        }
    }
}
