/*
 * Typed command set for the station. Each method sends one request and wraps the reply in a result
 * object, with StatusResult used for writes that only report status. Channel, sensor and preset
 * numbers are passed as strings. GetSensorTemperature has two overloads, both taking a flag that
 * marks the first response of a read.
 */
using FX972_DeviceCommunication.CodeDefinitions;
using FX972_DeviceCommunication.Results;

namespace FX972_DeviceCommunication.Interface
{
    public interface IFxCommunicator
    {
        StatusResult CheckStatus();
        OperationStatusResult GetOperationStatus();
        IdResult GetId();
        StatusResult PutId(string id);
        ChannelOperationStatusResult GetChannelOperationStatus(string channelNum);
        GripIdResult GetGripId(string channelNum);
        SensorTemperatureResult GetSensorTemperature(string sensorNum, SensorTemperatureGetMode mode, bool isFirstResponse);
        SensorTemperatureResult GetSensorTemperature(bool isFirstResponse);
        OperationPresetResult GetOperationPreset(string channelNum);
        StatusResult PutOperationPreset(string channelNum, string presetNum);
        /// <summary>
        /// The file type decides which device file is read; PutFile takes the same code for
        /// writing.
        /// </summary>
        FileResult GetFile(FileTypeCode fileType);
        /// <summary>
        /// fileSize is the whole file's length with the first block and 0 with every later block.
        /// </summary>
        StatusResult PutFile(string fileData, FileTypeCode fileType, int fileSize);
        /// <summary>
        /// The three measurement reads return temperature, leak voltage and tip-earth resistance as
        /// separate result types.
        /// </summary>
        MeasurementTemperatureResult GetMeasurementTemperature();
        LeakVoltResult GetLeakVolt();
        TipEarthResistanceResult GetTipEarthResistance();
        ModifyResult GetModify();
        ErrorStatusResult GetErrorStatus();
    }
}
