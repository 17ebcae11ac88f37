/*
 * Drives a device session in two phases. First, Run retries the connection sequence once a second
 * until the controller reports the expected equipment ID and the parameter, preset, channel and
 * heater data have all loaded. Then it polls operation status, modifications, heater time, sensor
 * temperatures and channel status once a second until cancellation. Results go into the shared
 * status, temperature, parameter and modify objects passed to Create, and the constructor gives
 * those objects callbacks that write IDs, presets and parameter files back through this session.
 * While a parameter write runs, the isStatusSkip flag pauses polling; a disconnect marks
 * NOT_CONNECT, cancels the token source and rethrows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using FX305_DeviceCommunication.CodeDefinitions;
using FX305_DeviceCommunication.Exceptions;
using FX305_DeviceCommunication.Interface;
using FX305_DeviceCommunication.Results;

namespace FX305_DeviceCommunication
{
    public class MainProc : IMainProc
    {
        //動作状態取得、温度取得、修飾取得
        private const int SteadyStateProcessInterval = 1000;
        /// <summary>
        /// Adapter built in the constructor around the given communicator and logger; every device
        /// call in this class goes through it.
        /// </summary>
        readonly IFxCommunicatorAdapter _com;
        readonly ISensorTemperature _sensorTemperature;
        readonly IOperationStatusResult _operationStatus;
        readonly IDeviceCommunicationLogger _logger;
        readonly IChannelParameter _channelParameter;
        readonly ISystemParameter _systemParameter;
        readonly IAutoCalibration _autoCalibration;
        readonly IModifyResult _modifyResult;
        /// <summary>
        /// Set while a parameter put or write is running. The polling loop skips its device calls
        /// whenever it is true, and each setter clears it on both success and failure.
        /// </summary>
        bool isStatusSkip;

        public static MainProc Create(IFxCommunicator com, IDeviceCommunicationLogger logger, ISensorTemperature sensorTemperature, IOperationStatusResult operationStatus, IChannelParameter channelParameter, ISystemParameter systemParameter, IAutoCalibration autoCalibration, IModifyResult modifyResult)
        {
            return new MainProc(logger, com, sensorTemperature, operationStatus, channelParameter, systemParameter, autoCalibration, modifyResult);
        }

        MainProc(IDeviceCommunicationLogger logger
                            , IFxCommunicator com
                            , ISensorTemperature sensorTemperature
                            , IOperationStatusResult operationStatus
                            , IChannelParameter channelParameter
                            , ISystemParameter systemParameter
                            , IAutoCalibration autoCalibration
                            , IModifyResult modifyResult)
        {
            _logger = logger;
            _sensorTemperature = sensorTemperature;
            _operationStatus = operationStatus;
            _com = FxCommunicatorAdapter.Create(com, logger);
            _channelParameter = channelParameter;
            _systemParameter = systemParameter;
            _autoCalibration = autoCalibration;
            _modifyResult = modifyResult;
            // Wires the shared objects to this class's methods, so code holding those objects can
            // write the ID, preset and parameter files through this session.
            _operationStatus.SetIndividualId = PutIndividualID;
            _channelParameter.SetPreset = PutOperationPreset;
            _channelParameter.SetChannelParameter = PutChannelParameterFile;
            _channelParameter.ReadParameterFile = ReadChannelParameterFile;
            _channelParameter.WriteParameterFile = WriteChannelParameterFile;
            _channelParameter.WriteParameterSaveFile = WriteChannelParameterSaveFile;
            _systemParameter.SetSystemParameter = PutSystemParameterFile;
            _systemParameter.ReadParameterFile = ReadSystemParameterFile;
            _systemParameter.WriteParameterFile = WriteSystemParameterFile;
            _systemParameter.WriteParameterSaveFile = WriteSystemParameterSaveFile;
            _systemParameter.SetTempMode = PutSystemParameterFileForTempmode;
        }

        public void Run(CancellationTokenSource tokenSource,CancellationToken cancelToken, ref bool isPortSearch)
        {
            GetConnectionInformation(tokenSource, cancelToken, ref isPortSearch);
            // isPortSearch is only set to false once the connection sequence succeeds. If it is
            // still true here, the sequence was abandoned and the polling loop is not entered.
            if (isPortSearch)
            {
                //ポートサーチ実行中にジョブを終了する
                return;
            }

            //結線済みのコントローラの動作状態、温度、修飾を取得するメインループへ入る
            SteadyStateProcessLoop(tokenSource, cancelToken);
        }

        /// <summary>
        /// Retries the connection sequence once a second until it succeeds, cancellation is
        /// requested, or an error ends it.
        /// </summary>
        public void GetConnectionInformation(CancellationTokenSource tokenSource, CancellationToken cancelToken, ref bool isPortSearch)
        {
            while (true)
            {
                // The sleep comes before the cancellation check, so every attempt, including the
                // first, waits one interval.
                Thread.Sleep(SteadyStateProcessInterval);
                
                //コントローラが結線されていない状態でのキャンセルによる抜け来る処理
                if (cancelToken.IsCancellationRequested)
                {
                    return;
                }

                try
                {
                    // The status result is discarded here; the call only has to succeed. The order
                    // matters: the ID check runs before any parameter reads, and the system file
                    // is loaded before the channel file because the channel file is converted
                    // using the system temperature unit.
                    _com.GetOperationStatus();
                    CheckDeviceId();
                    SetSystemParameterFile();
                    SetChannelParameterFile();
                    _com.GetOperationPreset();
                    SetChannelStatus();
                    SetHeaterOperationTime();
                    isPortSearch = false;
                }
                catch (Exception e) when (e is DeviceIdCheckErrorException ||e is CommunicationErrorException || e is DisconnectException)
                {
                    _logger.Error(e);
                    // During a port search, any listed failure ends the search for this port: the
                    // token source is cancelled and isPortSearch stays true, so Run returns
                    // without polling.
                    if (isPortSearch)
                    {
                        tokenSource.Cancel();
                        break;
                    }

                    // SubStatusErrorException is a CommunicationErrorException, which
                    // is why it can reach this filter.
                    if (e is SubStatusErrorException ssee) _operationStatus.LastErrorStatus = ssee.ErrorStatus;

                    // Outside a port search a disconnect is final: the status shows NOT_CONNECT,
                    // the token source is cancelled and the exception propagates. The other listed
                    // errors are retried on the next pass.
                    if (e is DisconnectException)
                    {
                        _operationStatus.LastErrorStatus = ErrorStatus.NOT_CONNECT;
                        tokenSource.Cancel();
                        throw;
                    }
                    continue;
                }
                catch (Exception e)
                {
                    // Any other exception is logged as fatal, cancels the session and propagates.
                    _logger.Fatal(e);
                    tokenSource.Cancel();
                    throw;
                }
                // Reached only after the whole connection sequence has succeeded.
                break;
            }
        }

        /// <summary> 動作状態を取得する。 </summary>
        /// <param name="tokenSource">キャンセルトークン</param>
        /// <param name="cancelToken">キャンセルトークン(メイン用)</param>
        void SteadyStateProcessLoop(CancellationTokenSource tokenSource, CancellationToken cancelToken)
        {
            // Counts consecutive disconnects. A fully successful pass resets it, but communication
            // errors leave it unchanged, so disconnect, communication error, disconnect still
            // reaches 2.
            var exceptionCount = 0;

            while (true)
            {
                Thread.Sleep(SteadyStateProcessInterval);
                //コントローラとの結線ができているときのキャンセルによる抜ける処理
                if (cancelToken.IsCancellationRequested)
                {
                    return;
                }

                try
                {
                    // continue skips the polling, but the next pass still sleeps and checks
                    // cancellation, so a cancel is honoured while a parameter write holds the
                    // flag.
                    if (isStatusSkip) continue;
                    var status = _com.GetOperationStatus();
                    _operationStatus.OperationStatus = status.OperationStatus;
                    ModifyResult modifyResult = null;
                    // The modify record is fetched only when the status reports measurement
                    // completion or a modification; otherwise no modify request is sent.
                    if (_operationStatus.OperationStatus == OperationStatusCode.MEAS_COMP || status.IsModifyOccured())
                    {
                        modifyResult = _com.GetModify();
                        WhenModifyUpdateFile(modifyResult);
                    }
                    SetHeaterOperationTime();
                    SetSensorTemperature();
                    SetDisplaySensorTemperature();
                    SetChannelStatus();
                    // The error status is reset to NONE only after every call in the pass has
                    // succeeded.
                    _operationStatus.LastErrorStatus = ErrorStatus.NONE;
                    exceptionCount = 0;
                }
                catch(Exception e) when (e is CommunicationErrorException)
                {
                    _logger.Error(e);
                    // A sub-status error publishes its specific error status. Other communication
                    // errors leave the last error in place, and polling continues.
                    if (e is SubStatusErrorException ssee) _operationStatus.LastErrorStatus = ssee.ErrorStatus;
                    continue;
                }
                catch (Exception e) when (e is DisconnectException)
                {
                    exceptionCount++;
                    // The first disconnect is tolerated and retried. A second one in a row (count
                    // 1, then 2) sets NOT_CONNECT, cancels the token source and rethrows, which
                    // ends the loop.
                    if (exceptionCount >= 2)
                    {
                        _logger.Error(e);
                        _operationStatus.LastErrorStatus = ErrorStatus.NOT_CONNECT;
                        tokenSource.Cancel();
                        throw;
                    }
                    continue;
                }
                catch (Exception e)
                {
                    // Other exceptions are logged as fatal, but the loop keeps polling.
                    _logger.Fatal(e);
                }
            }
        }

        /// <summary>
        /// Only the first matching kind is handled, checked in this order: grip, file, measurement
        /// temperature, leak voltage, tip-earth resistance. Any other kind does nothing.
        /// </summary>
        void WhenModifyUpdateFile(ModifyResult modifyResult)
        {
            //すべての修飾解除前に実行する処理
            if (modifyResult.IsGripType())
            {
                SetGripId();
                _autoCalibration.CheckAutoCalState();
            }
            else if (modifyResult.IsFile())
            {
                // A system file change reloads only the system parameters here, whereas
                // PutSystemParameterFile also reloads the channel file. File types other than Sys
                // and Chn reload nothing but still recheck auto calibration.
                if(modifyResult.FileTypeCode == FileTypeCode.Sys)
                {
                    SetSystemParameterFile();
                }
                else if(modifyResult.FileTypeCode == FileTypeCode.Chn)
                {
                    SetChannelParameterFile();
                }
                _autoCalibration.CheckAutoCalState();
            }
            else if (modifyResult.IsMeasTemp())
            {
                var result = _com.GetMeasurementTemperature();
                _modifyResult.MeasurementTemperature = result.MeasurementTemperature;
            }
            else if (modifyResult.IsLeakVolt())
            {
                var result = _com.GetLeakVolt();
                _modifyResult.LeakVolt = result.LeakVolt;
            }
            else if (modifyResult.IsTipEarthRes())
            {
                var result = _com.GetTipEarthResistance();
                _modifyResult.TipEarthResistance = result.TipEarthResistance;
            }
        }

        /// <summary>
        /// Throws DeviceIdCheckErrorException unless the equipment ID is exactly "FX305" (ordinal,
        /// case-sensitive), so the individual ID and version are stored only for a matching device.
        /// </summary>
        void CheckDeviceId()
        {
            var result = _com.GetId();
            _logger.Info($"EquipmentId:{result.EquipmentId}");
            if (!result.EquipmentId.Equals("FX305"))
            {
                throw new DeviceIdCheckErrorException($"EquipmentId:{result.EquipmentId}");
            }
            _operationStatus.Id = result.IndividualId;
            _operationStatus.StationVersionInfo = result.VersionInformation;
        }

        /// <summary>
        /// Writes the ID, then reads it back through CheckDeviceId so the shared status reflects
        /// what the device now reports.
        /// </summary>
        void PutIndividualID(string individualId)
        {
            _com.PutId(individualId);
            CheckDeviceId();
        }

        /// <summary>
        /// Reads the operation status, stores it together with the given error status, and returns
        /// the raw result.
        /// </summary>
        OperationStatusResult SetOperationStatus(ErrorStatus error)
        {
            var status = _com.GetOperationStatus();
            _operationStatus.OperationStatus = status.OperationStatus;
            _operationStatus.LastErrorStatus = error;
            return status;
        }

        void SetGripId()
        {
            var gripIdResult = _com.GetGripId();
            _modifyResult.GripId = gripIdResult.GripId;
            _modifyResult.TemperatureUpdateInterval = gripIdResult.TemperatureUpdateInterval;
        }

        void SetChannelStatus()
        {
            var result = _com.GetChannelStatus();
            _operationStatus.ChannelStatus = result.ChannelStatus;
        }

        void SetHeaterOperationTime()
        {
            var result = _com.GetHeaterOprTime();
            _operationStatus.HeaterOperationTime = result.HeaterOprTime;
        }

        void SetSensorTemperature()
        {
            var temperatureResponse = _com.GetSensorTemperature(SensorTemperatureGetMode.List);
            List<string> temperaturelist = temperatureResponse.SensorTemperatureList;
            // An empty list keeps the previously published list instead of clearing it.
            if (temperaturelist.Count == 0)
            {
                return;
            }

            _sensorTemperature.TemperatureList = temperaturelist;
        }

        void SetDisplaySensorTemperature()
        {
            var temperatureResponse = _com.GetSensorTemperature(SensorTemperatureGetMode.Single);
            List<string> tempDisplay = temperatureResponse.SensorTemperatureList;
            // The display temperature is updated only when exactly one value comes back; otherwise
            // the previous value stays.
            if (tempDisplay.Count != 1)
            {
                return;
            }

            _sensorTemperature.DisplayTemperature = tempDisplay[0];
        }

        void PutOperationPreset(string presetNumber)
        {
            // After a preset change, the channel parameters are reloaded so the shared copy and
            // the setting temperature follow the device.
            _com.PutOperationPreset(presetNumber);
            SetChannelParameterFile();
        }

        void SetSystemParameterFile()
        {
            FileResultConverter.FileResultSystemParameterConver(_com, _systemParameter);
            // Sets the maximum setting temperature from the pot size and the unit. "50" or "PLT"
            // give 530 C or 990 F, "75" gives 500 or 940, and "100" gives 450 or 850. Any unit
            // other than C takes the second value, and an unlisted size leaves the maximum
            // unchanged.
            switch (_systemParameter.SolderPotSizeParam)
            {
                case "50":
                case "PLT":
                    if (_systemParameter.TempUnit == TempUnit.C) _channelParameter.SettingTempMax = 530;
                    else _channelParameter.SettingTempMax = 990;
                    break;
                case "75":
                    if (_systemParameter.TempUnit == TempUnit.C) _channelParameter.SettingTempMax = 500;
                    else _channelParameter.SettingTempMax = 940;
                    break;
                case "100":
                    if (_systemParameter.TempUnit == TempUnit.C) _channelParameter.SettingTempMax = 450;
                    else _channelParameter.SettingTempMax = 850;
                    break;
            }
        }

        void PutSystemParameterFile(ISystemParameter parameter)
        {
            try
            {
                // Polling pauses for the put and both reloads. The channel file is reloaded after
                // the system file because it depends on the system temperature unit.
                isStatusSkip = true;
                FileResultConverter.PutSystemParameterFile(_com, parameter);
                SetSystemParameterFile();
                SetChannelParameterFile();
            }
            catch (Exception e)
            {
                // The flag is also cleared on failure, so polling cannot stay suspended.
                isStatusSkip = false;
                throw e;
            }
            isStatusSkip = false;
        }

        void PutSystemParameterFileForTempmode(ISystemParameter parameter)
        {
            try
            {
                // Same sequence as PutSystemParameterFile, but the file goes through the
                // temperature-mode put.
                isStatusSkip = true;
                FileResultConverter.PutSystemParameterFileForTempmode(_com, parameter);
                SetSystemParameterFile();
                SetChannelParameterFile();
            }
            catch (Exception e)
            {
                isStatusSkip = false;
                throw e;
            }
            isStatusSkip = false;
        }

        void ReadSystemParameterFile(ISystemParameter parameter, string fileData)
        {
            // No communicator is passed here, unlike the Put methods.
            FileResultConverter.ReadSystemParameterFile(parameter, fileData, false);
        }

        string WriteSystemParameterFile(ISystemParameter parameter, string fileData)
        {
            try
            {
                isStatusSkip = true;
                // Polling is paused while the file text is produced; the flag is cleared before
                // returning or rethrowing.
                var result = FileResultConverter.WriteSystemParameterFile(parameter, fileData, false);
                isStatusSkip = false;
                return result;
            }
            catch (Exception e)
            {
                isStatusSkip = false;
                throw e;
            }
        }

        string WriteSystemParameterSaveFile(ISystemParameter parameter, string fileData)
        {
            try
            {
                return FileResultConverter.WriteSystemParameterSaveFile(parameter, fileData);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        void SetChannelParameterFile()
        {
            // The unit is copied first so the channel parameters and the conversion below both use
            // the system unit. The resulting setting temperature and unit are then mirrored into
            // the shared status.
            _channelParameter.TempUnit = _systemParameter.TempUnit;
            FileResultConverter.FileResultChannelParameterConver(_com, _channelParameter, _systemParameter.TempUnit);
            _operationStatus.SettingTemperature = _channelParameter.SettingTemp;
            _operationStatus.TempUnit = _systemParameter.TempUnit;
        }

        void PutChannelParameterFile(IChannelParameter parameter)
        {
            try
            {
                isStatusSkip = true;
                FileResultConverter.PutChannelParameterFile(_com, parameter);
                SetChannelParameterFile();
            }
            catch (Exception e)
            {
                isStatusSkip = false;
                throw e;
            }
            isStatusSkip = false;
        }

        void ReadChannelParameterFile(IChannelParameter parameter, string fileData)
        {
            // The channel file text is interpreted in the current system temperature unit.
            FileResultConverter.ReadChannelParameterFile(parameter, fileData, _systemParameter.TempUnit);
        }

        string WriteChannelParameterFile(IChannelParameter parameter, string fileData)
        {
            try
            {
                isStatusSkip = true;
                var result = FileResultConverter.WriteChannelParameterFile(parameter, fileData);
                isStatusSkip = false;
                return result;
            }
            catch (Exception e)
            {
                isStatusSkip = false;
                throw e;
            }
        }

        string WriteChannelParameterSaveFile(IChannelParameter parameter, string fileData)
        {
            try
            {
                return FileResultConverter.WriteChannelParameterSaveFile(parameter, fileData);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
