/*
 * Values a modify query can report: each channel's operation status, grip ID and temperature
 * update interval, plus the measurement temperature with its channel, leak voltage and tip-earth
 * resistance, most of them kept as strings.
 */
using FX972_DeviceCommunication.CodeDefinitions;

namespace FX972_DeviceCommunication.Interface
{
    public interface IModifyResult
    {
        ChannelOperationStatusCode Channel1OperationStatus { get; set; }
        ChannelOperationStatusCode Channel2OperationStatus { get; set; }
        string Channel1GripId { get; set; }
        string Channel2GripId { get; set; }
        string Channel1TemperatureUpdateInterval { get; set; }
        string Channel2TemperatureUpdateInterval { get; set; }
        string MeasurementTemperature { get; set; }
        ChannelStatus MeasureChannel { get; set; }
        string LeakVolt { get; set; }
        string TipEarthResistance { get; set; }
    }
}
