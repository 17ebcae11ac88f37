/*
 * Snapshot of the station's operation status: the overall state, each channel's operation and
 * error status, the last error, station ID and version, grip data, update intervals and sensor
 * temperatures. SetIndividualId and SetStationVersionInfo are delegates assigned from outside,
 * used to pass the ID and version string on.
 */
using FX972_DeviceCommunication.CodeDefinitions;
using System;


namespace FX972_DeviceCommunication.Interface
{
    public interface IOperationStatusResult
    {
        OperationStatusCode OperationStatus { get; set; }
        ChannelOperationStatusCode Channel1OperationStatus { get; set; }
        ChannelOperationStatusCode Channel2OperationStatus { get; set; }
        ErrorStatus LastErrorStatus { get; set; }
        ErrorStatus Channel1ErrorStatus { get; set; }
        ErrorStatus Channel2ErrorStatus { get; set; }
        // 本体I/DそのままIDを受信するとエラーが発生するため
        // IDはstringとして受け取って、自分で変換してください。
        string Id { get; set; }
        string StationVersionInfo { get; set; }
        string Channel1GripId { get; set; }
        string Channel2GripId { get; set; }

        /// <summary>
        /// Grip sensor values are get-only here, so callers of the interface cannot set them.
        /// </summary>
        int Channel1GripSensor { get; }
        int Channel2GripSensor { get; }

        string Channel1TemperatureUpdateInterval { get; set; }
        string Channel2TemperatureUpdateInterval { get; set; }

        int Channel1SensorTemperature { get; set; }
        int Channel2SensorTemperature { get; set; }
        Action<string> SetIndividualId { get; set; }
        Action<string> SetStationVersionInfo { get; set; }
    }
}
