/*
 * Result of a channel operation status query: the operation code and sensor temperature of each
 * channel, plus the last error status reported.
 */
using FX972_DeviceCommunication.CodeDefinitions;

namespace FX972_DeviceCommunication.Interface
{
    public interface IChannelOperationStatusResult
    {
        ChannelOperationStatusCode Channel1OperationStatus { get; set; }
        ChannelOperationStatusCode Channel2OperationStatus { get; set; }
        ErrorStatus LastErrorStatus { get; set; }
        int Channel1SensorTemperature { get; set; }
        int Channel2SensorTemperature { get; set; }
    }
}
