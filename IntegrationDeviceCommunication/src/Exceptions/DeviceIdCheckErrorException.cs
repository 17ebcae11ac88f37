using System;
using System.Runtime.Serialization;

namespace IntegrationDeviceCommunication.Exceptions
{
    /// <summary>
    /// The station on the port is not the expected model.
    /// </summary>
    [Serializable]
    public class DeviceIdCheckErrorException : Exception
    {
        public DeviceIdCheckErrorException(string message) : base(message) { }

        protected DeviceIdCheckErrorException(
            SerializationInfo info,
            StreamingContext context
        ) : base(info, context)
        {
        }
    }
}
