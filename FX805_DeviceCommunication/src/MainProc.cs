/*
 * Drives a device session in two phases. A connection phase polls until the device answers,
 * reports itself as FX805 and has its system and channel parameter files loaded. A steady loop
 * then polls operation status once per second and copies grip, tip, sensor temperature and
 * changed-data values into the shared status objects. The constructor hands private handlers to
 * the parameter and status objects as delegates, so writes requested through those objects run
 * here and reload the files afterwards. While such a write runs, isStatusSkip keeps the steady
 * loop idle. Errors are sorted by type: communication errors are logged and retried, while
 * repeated disconnects end the session by cancelling the token source and rethrowing.
 */
using System;
using System.Threading;
using FX805_DeviceCommunication.CodeDefinitions;
using FX805_DeviceCommunication.Exceptions;
using FX805_DeviceCommunication.Interface;
using FX805_DeviceCommunication.Results;

namespace FX805_DeviceCommunication
{
    public class MainProc : IMainProc
    {
        /// <summary>
        /// Steady state process interval.
        /// </summary>
        private const int SteadyStateProcessInterval = 1000;

        /// <summary>
        /// Adapter created in the constructor around the IFxCommunicator passed to Create, together
        /// with the logger; every device call in this class goes through it.
        /// </summary>
        private readonly IFxCommunicatorAdapter _com;
        private readonly ISensorTemperature _sensorTemperature;
        private readonly IOperationStatusResult _operationStatus;
        private readonly IDeviceCommunicationLogger _logger;
        private readonly IChannelParameter _channelParameter;
        private readonly ISystemParameter _systemParameter;
        private readonly IAutoCalibration _autoCalibration;
        private readonly IModifyResult _modifyResult;
        /// <summary>
        /// Stays false until the grip id has been read in the steady loop. Every catch block in
        /// that loop clears it, so the grip id is read again on the next successful poll.
        /// </summary>
        private bool isGripRead;
        /// <summary>
        /// The parameter write handlers set this for the length of a write; while it is true, the
        /// steady loop skips its polling.
        /// </summary>
        private bool isStatusSkip;

        /// <summary>
        /// Create main processing class from parameters.
        /// </summary>
        /// <param name="com">Equipment controller.</param>
        /// <param name="logger">Logger.</param>
        /// <param name="sensorTemperature">Sensor temperature.</param>
        /// <param name="operationStatus">Operation status.</param>
        /// <param name="channelParameter">Channel information.</param>
        /// <param name="systemParameter">System parameter.</param>
        /// <param name="autoCalibration">Automatic calibration.</param>
        /// <param name="modifyResult">Modify result.</param>
        /// <returns>Main processing class.</returns>
        public static MainProc Create(
            IFxCommunicator com,
            IDeviceCommunicationLogger logger,
            ISensorTemperature sensorTemperature,
            IOperationStatusResult operationStatus,
            IChannelParameter channelParameter,
            ISystemParameter systemParameter,
            IAutoCalibration autoCalibration,
            IModifyResult modifyResult)
        {
            // The argument order differs from the constructor's, which takes the logger first; the
            // values are passed through unchanged.
            return new MainProc(
                logger,
                com,
                sensorTemperature,
                operationStatus,
                channelParameter,
                systemParameter,
                autoCalibration,
                modifyResult);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="logger">Logger.</param>
        /// <param name="com">Equipment controller.</param>
        /// <param name="sensorTemperature">Sensor temperature.</param>
        /// <param name="operationStatus">Operation status.</param>
        /// <param name="channelParameter">Channel parameter.</param>
        /// <param name="systemParameter">System parameter.</param>
        /// <param name="autoCalibration">Automatic calibration.</param>
        /// <param name="modifyResult">Modify result.</param>
        private MainProc(
            IDeviceCommunicationLogger logger,
            IFxCommunicator com,
            ISensorTemperature sensorTemperature,
            IOperationStatusResult operationStatus,
            IChannelParameter channelParameter,
            ISystemParameter systemParameter,
            IAutoCalibration autoCalibration,
            IModifyResult modifyResult)
        {
            this._logger = logger;
            this._sensorTemperature = sensorTemperature;
            this._operationStatus = operationStatus;
            this._com = FxCommunicatorAdapter.Create(com, logger);
            this._channelParameter = channelParameter;
            this._systemParameter = systemParameter;
            this._autoCalibration = autoCalibration;
            this._modifyResult = modifyResult;
            // From here on, the status and parameter objects hold delegates to this instance's
            // private handlers. An id, power mode, preset or parameter change requested through
            // them runs the device writes and reloads defined below.
            _operationStatus.SetIndividualId = PutIndividualID;
            _operationStatus.SetPowerMode = ChangePowerMode;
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

        /// <summary>
        /// Runs the connection phase, then the steady loop unless the connection phase ended with
        /// isPortSearch still true. With isPortSearch true on entry, success clears it and
        /// continues into the loop. An identification, communication or disconnect failure instead
        /// cancels the token source and returns.
        /// </summary>
        public void Run(CancellationTokenSource tokenSource, CancellationToken cancelToken, ref bool isPortSearch)
        {
            GetConnectionInformation(tokenSource, cancelToken, ref isPortSearch);
            if(isPortSearch)
            {
                return;
            }

            SteadyStateProcessLoop(tokenSource, cancelToken);
        }

        public void GetConnectionInformation(CancellationTokenSource tokenSource, CancellationToken cancelToken, ref bool isPortSearch)
        {
            while(true)
            {
                // Waits one interval (1000 ms) before every attempt, including the first, and
                // honours cancellation before touching the device.
                Thread.Sleep(SteadyStateProcessInterval);
                if(cancelToken.IsCancellationRequested)
                {
                    return;
                }

                try
                {
                    // Order matters here: the system parameter file is loaded before the channel
                    // file because SetChannelParameterFile reads _systemParameter.TempUnit.
                    _com.GetOperationStatus();
                    CheckDeviceId();
                    SetSystemParameterFile();
                    SetChannelParameterFile();
                    // The result is discarded. Any exception the read raises is handled exactly
                    // like those from the earlier steps.
                    _com.GetOperationPreset(); //for error state
                    isPortSearch = false;
                    break;
                }
                catch(Exception e) when(e is DeviceIdCheckErrorException || e is CommunicationErrorException || e is DisconnectException)
                {
                    _logger.Error(e);

                    // In port-search mode any of these errors ends the phase at once. The token
                    // source is cancelled and isPortSearch stays true, so Run skips the steady
                    // loop.
                    if(isPortSearch)
                    {
                        tokenSource.Cancel();
                        break;
                    }

                    if(e is SubStatusErrorException sub)
                    {
                        _operationStatus.LastErrorStatus = sub.ErrorStatus;
                    }

                    // Outside port search a disconnect is final: the status becomes NOT_CONNECT,
                    // the token source is cancelled and the exception propagates. Identification
                    // and communication errors instead reach continue and retry after the next
                    // interval.
                    if(e is DisconnectException)
                    {
                        _operationStatus.LastErrorStatus = ErrorStatus.NOT_CONNECT;

                        tokenSource.Cancel();
                        throw;
                    }

                    continue;
                }
                catch(Exception e)
                {
                    // Any other exception type is treated as fatal in both modes and ends the
                    // phase by rethrowing.
                    _logger.Fatal(e);
                    tokenSource.Cancel();
                    throw;
                }
            }
        }

        /// <summary>
        /// Polls once per interval until cancelled. A full pass reads operation status and reads
        /// the grip id once per connection. It fetches changed data when a measurement has
        /// completed or the device flags a modification, then refreshes sensor temperatures and tip
        /// information. It finally clears LastErrorStatus and the disconnect counter.
        /// </summary>
        private void SteadyStateProcessLoop(CancellationTokenSource tokenSource, CancellationToken cancelToken)
        {
            var disconnectRetry = 0;
            while(true)
            {
                Thread.Sleep(SteadyStateProcessInterval);
                if(cancelToken.IsCancellationRequested)
                {
                    return;
                }

                try
                {
                    // The continue still goes back through the sleep and cancellation check, so a
                    // long parameter write stalls polling in one-second steps without ending the
                    // loop.
                    if(isStatusSkip)
                    {
                        continue;
                    }

                    // The status is stored before any other step, so consumers see the current
                    // operation state even if a later step throws.
                    var response = _com.GetOperationStatus();
                    _operationStatus.OperationStatus = response.OperationStatus;

                    if(!isGripRead)
                    {
                        SetGripId();
                        isGripRead = true;
                    }

                    ModifyResult modifyResult = null;
                    // A MEAS_COMP status or the modify flag in the status reply triggers a
                    // GetModify read; otherwise no changed data is fetched this pass.
                    if(_operationStatus.OperationStatus == OperationStatusCode.MEAS_COMP
                        || response.IsModifyOccured())
                    {
                        modifyResult = _com.GetModify();
                        WhenModifyUpdateFile(modifyResult);
                    }

                    // Sensor temperatures and tip information are read on every pass that gets
                    // this far, whatever the modify flags say.
                    SetSensorTemperature();
                    SetTipInformation();

                    // This line is reached only when every step above has succeeded, so a single
                    // clean pass clears a previously recorded error.
                    _operationStatus.LastErrorStatus = ErrorStatus.NONE;
                    disconnectRetry = 0;
                }
                catch(Exception e) when(e is CommunicationErrorException)
                {
                    _logger.Error(e);
                    if(e is SubStatusErrorException sub)
                    {
                        _operationStatus.LastErrorStatus = sub.ErrorStatus;
                    }

                    // Communication errors keep the loop running and leave disconnectRetry
                    // unchanged. Disconnects separated only by communication errors therefore
                    // still add up toward the limit.
                    isGripRead = false;
                    //Do not end the loop
                }
                catch(Exception e) when(e is DisconnectException)
                {
                    isGripRead = false;
                    disconnectRetry++;
                    // A first disconnect is retried silently. A second disconnect without a full
                    // pass in between (counter 1, then 2) is logged, marks NOT_CONNECT, cancels
                    // the token source and rethrows.
                    if(disconnectRetry < 2)
                    {
                        continue;
                    }

                    _logger.Error(e);
                    _operationStatus.LastErrorStatus = ErrorStatus.NOT_CONNECT;
                    tokenSource.Cancel();
                    throw;
                    //Finish the loop
                }
                catch(Exception e)
                {
                    // Other exceptions are logged as fatal, but the loop keeps polling.
                    isGripRead = false;
                    _logger.Fatal(e);// ex)important status error, etc.
                    //Do not end the loop
                }
            }
        }

        /// <summary>
        /// Auto calibration file type definition
        /// </summary>
        private void WhenModifyUpdateFile(ModifyResult modifyResult)
        {
            // Grip type
            if(modifyResult.IsGripType())
            {
                // The checks run in priority order and most branches return. A grip change
                // re-reads the grip id, rechecks auto calibration and stops there, so other flags
                // in the same result are not handled in this pass.
                SetGripId();
                _autoCalibration.CheckAutoCalState();
                return;
            }

            // Tip information
            if(modifyResult.IsTipInfo())
            {
                // The tip branch has no return, so a file, measurement temperature, leak voltage
                // or earth resistance change reported with it is still processed below.
                var result = _com.GetTipInformation();
                _modifyResult.TipType = result.TipType;
                _modifyResult.TipSerialNumber = result.TipSerialNumber;
            }

            // File
            if(modifyResult.IsFile())
            {
                //Update systemParameter/channelParameter/Calibration File
                if(modifyResult.FileTypeCode == FileTypeCode.Sys)
                {
                    // Only the Sys and Chn file types reload parameters here; any other file type
                    // only triggers the auto calibration check below.
                    SetSystemParameterFile();
                }
                else if(modifyResult.FileTypeCode == FileTypeCode.Chn)
                {
                    SetChannelParameterFile();
                }

                _autoCalibration.CheckAutoCalState();
                return;
            }

            // Measurement Temp
            if(modifyResult.IsMeasTemp())
            {
                // Reached only when neither a grip change nor a file change was reported.
                var result = _com.GetMeasurementTemperature();
                _modifyResult.MeasurementTemperature = result.MeasurementTemperature;
                return;
            }

            // Measurement Tip Leak Voltage
            if(modifyResult.IsLeakVolt())
            {
                var result = _com.GetLeakVolt();
                _modifyResult.LeakVolt = result.LeakVolt;
                return;
            }

            // Measurement Tip Earth Resistance
            if(modifyResult.IsTipEarthRes())
            {
                var result = _com.GetTipEarthResistance();
                _modifyResult.TipEarthResistance = result.TipEarthResistance;
            }
        }

        /// <summary>
        /// Reads the identification. An EquipmentId other than exactly "FX805" (ordinal,
        /// case-sensitive comparison) throws DeviceIdCheckErrorException, which the connection
        /// phase logs and retries. Only on a match are the individual id and version copied into
        /// the status object.
        /// </summary>
        private void CheckDeviceId()
        {
            var response = _com.GetId();
            _logger.Info("EquipmentId:" + response.EquipmentId);
            if(!response.EquipmentId.Equals("FX805"))
            {
                throw new DeviceIdCheckErrorException("EquipmentId:" + response.EquipmentId);
            }

            _operationStatus.Id = response.IndividualId;
            _operationStatus.StationVersionInfo = response.VersionInformation;
        }

        private void PutIndividualID(string individualId)
        {
            // Reads the identification back after writing, so the status object shows the id the
            // device now reports.
            _com.PutId(individualId);
            CheckDeviceId();
        }

        private void ChangePowerMode(PowerMode mode)
        {
            // Copies the power mode held in _systemParameter into the status object.
            _operationStatus.PowerMode = _systemParameter.PowerMode;
        }

        private OperationStatusResult SetOperationStatus(ErrorStatus error)
        {
            // Refreshes OperationStatus from a new status read, records the given error status and
            // returns the raw reply.
            var response = _com.GetOperationStatus();
            _operationStatus.OperationStatus = response.OperationStatus;
            _operationStatus.LastErrorStatus = error;

            return response;
        }

        private void SetGripId()
        {
            var response = _com.GetGripId();
            _modifyResult.GripId = response.GripId;
            _modifyResult.TemperatureUpdateInterval = response.TemperatureUpdateInterval;
        }

        private void SetTipInformation()
        {
            var response = _com.GetTipInformation();
            _modifyResult.TipType = response.TipType;
            _modifyResult.TipSerialNumber = response.TipSerialNumber;
        }

        private void SetSensorTemperature()
        {
            var response = _com.GetSensorTemperature(SensorTemperatureGetMode.List);
            var temperatureList = response.SensorTemperatureList;

            // An empty list leaves the previously stored temperatures in place instead of clearing
            // them.
            if(temperatureList.Count == 0)
            {
                return;
            }

            _sensorTemperature.TemperatureList = temperatureList;
        }

        private void PutOperationPreset(string presetNumber)
        {
            _com.PutOperationPreset(presetNumber);
            // After a preset change the channel parameter file is read from the device again.
            SetChannelParameterFile();
        }

        private void SetSystemParameterFile()
        {
            // Converts the system parameter file read through the adapter into _systemParameter,
            // then mirrors its power mode into the status object.
            FileResultConverter.FileResultSystemParameterConver(_com, _systemParameter);
            _operationStatus.PowerMode = _systemParameter.PowerMode;
        }

        private void PutSystemParameterFile(ISystemParameter parameter)
        {
            try
            {
                // Set before the write and cleared on both the success and the failure path, so
                // the steady loop resumes polling however the write ends. After writing, both
                // files are reloaded, system first, since the channel load uses its temperature
                // unit.
                isStatusSkip = true;
                FileResultConverter.PutSystemParameterFile(_com, parameter);
                SetSystemParameterFile();
                SetChannelParameterFile();
            }
            catch(Exception e)
            {
                isStatusSkip = false;
                throw e;
            }

            isStatusSkip = false;
        }

        private void PutSystemParameterFileForTempmode(ISystemParameter parameter)
        {
            try
            {
                // Same skip-and-reload pattern as PutSystemParameterFile, using the
                // temperature-mode write.
                isStatusSkip = true;
                FileResultConverter.PutSystemParameterFileForTempmode(_com, parameter);
                SetSystemParameterFile();
                SetChannelParameterFile();
            }
            catch(Exception e)
            {
                isStatusSkip = false;
                throw e;
            }

            isStatusSkip = false;
        }

        private void ReadSystemParameterFile(ISystemParameter parameter, string fileData)
        {
            FileResultConverter.ReadSystemParameterFile(parameter, fileData, false);
        }

        private string WriteSystemParameterFile(ISystemParameter parameter, string fileData)
        {
            try
            {
                // Polling pauses during the conversion; the flag is cleared before returning and
                // again in the catch block.
                isStatusSkip = true;
                var result = FileResultConverter.WriteSystemParameterFile(parameter, fileData, false);
                isStatusSkip = false;
                return result;
            }
            catch(Exception e)
            {
                isStatusSkip = false;
                throw e;
            }
        }

        private string WriteSystemParameterSaveFile(ISystemParameter parameter, string fileData)
        {
            try
            {
                // Unlike WriteSystemParameterFile, this path leaves isStatusSkip untouched.
                return FileResultConverter.WriteSystemParameterSaveFile(parameter, fileData);
            }
            catch(Exception e)
            {
                throw e;
            }
        }

        private void SetChannelParameterFile()
        {
            // The channel object takes its temperature unit from the system parameters before the
            // file is converted, so the system file must have been loaded first for the unit to be
            // current.
            _channelParameter.TempUnit = _systemParameter.TempUnit;
            FileResultConverter.FileResultChannelParameterConver(
                _com,
                _channelParameter,
                _systemParameter.TempUnit);
        }

        private void PutChannelParameterFile(IChannelParameter parameter)
        {
            try
            {
                // Same skip pattern as the system handlers, but only the channel file is reloaded
                // after the write.
                isStatusSkip = true;
                FileResultConverter.PutChannelParameterFile(_com, parameter);
                SetChannelParameterFile();
            }
            catch(Exception e)
            {
                isStatusSkip = false;
                throw e;
            }

            isStatusSkip = false;

        }

        private void ReadChannelParameterFile(IChannelParameter parameter, string fileData)
        {
            // Interprets the data using the temperature unit currently held in _systemParameter.
            FileResultConverter.ReadChannelParameterFile(parameter, fileData, _systemParameter.TempUnit);
        }

        private string WriteChannelParameterFile(IChannelParameter parameter, string fileData)
        {
            try
            {
                // Polling pauses during the conversion; the flag is cleared on both the return and
                // the catch path.
                isStatusSkip = true;
                var result = FileResultConverter.WriteChannelParameterFile(parameter, fileData);
                isStatusSkip = false;
                return result;
            }
            catch(Exception e)
            {
                isStatusSkip = false;
                throw e;
            }
        }

        private string WriteChannelParameterSaveFile(IChannelParameter parameter, string fileData)
        {
            try
            {
                // As in WriteSystemParameterSaveFile, isStatusSkip is not set here.
                return FileResultConverter.WriteChannelParameterSaveFile(parameter, fileData);
            }
            catch(Exception e)
            {
                throw e;
            }
        }
    }
}
