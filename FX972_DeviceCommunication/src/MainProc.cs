/*
 * Drives communication with a device whose equipment ID must read "FX972", in two phases. A
 * connection phase pauses one second and then reads the operation status, device ID, system
 * parameter file and channel parameter file, repeating until all four succeed. A steady loop then
 * polls the device after a one-second pause per pass, reading the operation status, modify data,
 * channel states, grip IDs and sensor temperatures, and copies the results into shared status,
 * parameter and result objects. The constructor hands this instance's Put, Read and Write methods
 * to the parameter objects as delegates. While most of those run, isStatusSkip is raised and the
 * steady loop skips its polling. Per-channel grip and sensor flags decide when a channel error may
 * go back to NONE, and a second disconnect with no full pass in between cancels the token source
 * and ends the loop.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using FX972_DeviceCommunication.CodeDefinitions;
using FX972_DeviceCommunication.Exceptions;
using FX972_DeviceCommunication.Interface;
using FX972_DeviceCommunication.Results;

namespace FX972_DeviceCommunication
{
    /// <summary>
    /// The FX972 communication main process, including connection check and normal mode read process.
    /// </summary>
    public class MainProc : IMainProc
    {
        /// <summary>
        /// Steadies the state process interval.
        /// </summary>
        private const int SteadyStateProcessInterval = 1000;

        /// <summary>
        /// An object that communicates with the FX972.
        /// </summary>
        private readonly IFxCommunicatorAdapter _com;

        /// <summary>
        /// An object that stores temperature data.
        /// </summary>
        private readonly ISensorTemperature _sensorTemperature;

        /// <summary>
        /// An object that stores operation system operation status.
        /// </summary>
        private readonly IOperationStatusResult _operationStatus;

        /// <summary>
        /// The logger interface.
        /// </summary>
        private readonly IDeviceCommunicationLogger _logger;

        /// <summary>
        /// An object that stores channel parameter information.
        /// </summary>
        private readonly IChannelParameter _channelParameter;

        /// <summary>
        /// An object that stores system parameter information.
        /// </summary>
        private readonly ISystemParameter _systemParameter;

        /// <summary>
        /// An object that stores auto calibration information.
        /// </summary>
        private readonly IAutoCalibration _autoCalibration;

        /// <summary>
        /// An object that stores modify result.
        /// </summary>
        private readonly IModifyResult _modifyResult;

        /// <summary>
        /// Get status once only when started.
        /// </summary>
        private bool isAlreadyFirstRead;

        /// <summary>
        /// A flag for excluding asynchronous commands.
        /// </summary>
        private bool isStatusSkip;

        /// <summary>
        /// A flag for initialize channel status.
        /// </summary>
        private bool isChannelStatInit;

        /// <summary>
        /// The flag raised at Channel 1 grip error occured.
        /// </summary>
        private bool _channel1GripErrorOccureFlag;

        /// <summary>
        /// The flag raised at Channel 2 grip error occured.
        /// </summary>
        private bool _channel2GripErrorOccureFlag;

        /// <summary>
        /// The flag raised at Channel 1 sensor error occured.
        /// </summary>
        private bool _channel1SensorErrorOccureFlag;

        /// <summary>
        /// The flag raised at Channel 2 sensor error occured.
        /// </summary>
        private bool _channel2SensorErrorOccureFlag;

        /// <summary>
        /// Creates the specified communicate.
        /// </summary>
        /// <param name="com">The com.</param>
        /// <param name="logger">The logger.</param>
        /// <param name="sensorTemperature">The sensor temperature.</param>
        /// <param name="operationStatus">The operation status.</param>
        /// <param name="channelParameter">The channel Information.</param>
        /// <param name="systemParameter">The system parameter information.</param>
        /// <param name="autoCalibration">The auto calibration.</param>
        /// <param name="modifyResult">The modify result.</param>
        /// <returns>MainProc object.</returns>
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
            // Factory over the private constructor: the same objects are passed on, with the
            // logger moved to the front to match the constructor's parameter order, so callers
            // outside the class can only obtain an instance here.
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
        /// Initializes a new instance of the <see cref="MainProc"/> class.
        /// </summary>
        /// <param name="logger">Object for handling log.</param>
        /// <param name="com">The com.</param>
        /// <param name="sensorTemperature">The sensor temperature.</param>
        /// <param name="operationStatus">The operation status.</param>
        /// <param name="channelParameter">The channel information.</param>
        /// <param name="systemParameter">The system parameter.</param>
        /// <param name="autoCalibration">The auto calibration.</param>
        /// <param name="modifyResult">The modify result.</param>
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
            // The shared status, parameter, temperature and result objects are kept by reference;
            // the steady loop and the callbacks below write into them, so whoever passed them in
            // sees the updates.
            _logger = logger;
            _sensorTemperature = sensorTemperature;
            _operationStatus = operationStatus;
            // The raw communicator is wrapped in an adapter built with the same logger, and every
            // device request in this class, including those made through FileResultConverter, goes
            // through this wrapped object.
            _com = FxCommunicatorAdapter.Create(com, logger);
            _channelParameter = channelParameter;
            _systemParameter = systemParameter;
            _autoCalibration = autoCalibration;
            _modifyResult = modifyResult;

            // From here on the status and parameter objects hold delegates to this instance's
            // private methods, so setting an ID, preset, parameter file, temperature, offset,
            // switch, active channel or temperature mode through them runs the device writes
            // defined in this class.
            _operationStatus.SetIndividualId = this.PutIndividualID;

            _channelParameter.SetPreset = this.PutOperationPreset;
            _channelParameter.SetChannelParameter = this.PutChannelParameterFile;
            _channelParameter.SetSettingTemp = this.PutSettingTemp;
            _channelParameter.SetTempOffset = this.PutTempOffset;
            _channelParameter.SetChannelSwitch = this.PutChannelSwitch;

            // Read and write delegates convert between file text and the parameter object; of
            // these, only the non-Save write variants raise isStatusSkip while they run.
            _channelParameter.ReadParameterFile = this.ReadChannelParameterFile;
            _channelParameter.WriteParameterFile = this.WriteChannelParameterFile;
            _channelParameter.WriteParameterSaveFile = this.WriteChannelParameterSaveFile;

            // Each system-side setter re-reads the system and then the channel parameter file
            // after its write, because the channel conversion takes its temperature unit from
            // _systemParameter.
            _systemParameter.SetSystemParameter = this.PutSystemParameterFile;
            _systemParameter.SetActiveChannel = this.PutActiveChannel;
            _systemParameter.ReadParameterFile = this.ReadSystemParameterFile;
            _systemParameter.WriteParameterFile = this.WriteSystemParameterFile;
            _systemParameter.WriteParameterSaveFile = this.WriteSystemParameterSaveFile;
            _systemParameter.SetTempMode = this.PutSystemParameterFileForTempmode;
        }

        /// <summary>
        /// Run main process.
        /// </summary>
        /// <param name="tokenSource">The token source.</param>
        /// <param name="cancelToken">The cancel token.</param>
        /// <param name="isPortSearch">if set to <c>true</c> [is port search].</param>
        public void Run(CancellationTokenSource tokenSource, CancellationToken cancelToken, ref bool isPortSearch)
        {
            // Check connection
            this.GetConnectionInformation(tokenSource, cancelToken, ref isPortSearch);

            // isPortSearch is cleared only after a full successful connection check, so it is
            // still true here when a port-search attempt failed or when cancellation was seen
            // before any success; the steady loop is then skipped. If it was false and
            // cancellation stopped the check, the loop is entered but returns after its first
            // one-second pause.
            if (isPortSearch)
            {
                return;
            }

            // Normal communication loop
            this.SteadyStateProcessLoop(tokenSource, cancelToken);
        }

        /// <summary>
        /// Gets the connection information.
        /// </summary>
        /// <param name="tokenSource">The token source.</param>
        /// <param name="cancelToken">The cancel token.</param>
        /// <param name="isPortSearch">if set to <c>true</c> [is port search].</param>
        public void GetConnectionInformation(CancellationTokenSource tokenSource, CancellationToken cancelToken, ref bool isPortSearch)
        {
            // Retries the whole check until it passes. The system file is read before the channel
            // file because SetChannelParameterFile uses the temperature unit held in
            // _systemParameter.
            while (true)
            {
                // The pause comes before every attempt, including the first, so even a working
                // device is first checked one second after the call.
                Thread.Sleep(SteadyStateProcessInterval);

                // Cancellation is only seen between attempts; an attempt already started runs to
                // its end or to its exception.
                if (cancelToken.IsCancellationRequested)
                {
                    return;
                }

                // If any step throws, the rest of the attempt is abandoned, and the next attempt
                // starts again from the operation status.
                try
                {
                    // Acquire a device operation status.
                    _com.GetOperationStatus();

                    // Check EquipmentID
                    this.CheckDeviceId();

                    // set and get system parameter file
                    this.SetSystemParameterFile();

                    // set and get channel 1, 2 parameter file
                    this.SetChannelParameterFile();

                    // Reached only when all four steps returned without throwing; this is the one
                    // place the caller's port-search flag is cleared.
                    isPortSearch = false;
                    break;
                }
                catch (Exception e) when (e is DeviceIdCheckErrorException || e is CommunicationErrorException || e is DisconnectException)
                {
                    // Expected device errors are logged at error level; whether the loop retries
                    // depends on the port-search flag and the exception type below.
                    _logger.Error(e);
                    // During a port search a failed attempt ends the search at once: the token
                    // source is cancelled and the method returns with isPortSearch still true, so
                    // Run does not start the steady loop.
                    if (isPortSearch)
                    {
                        tokenSource.Cancel();
                        break;
                    }

                    // A sub-status error carries a channel and an error status, which are copied
                    // into the shared status so the failing channel is visible while the check
                    // keeps retrying. A channel value not listed in the switch changes nothing.
                    if (e is SubStatusErrorException exception)
                    {
                        switch (exception.ChannelStatus)
                        {
                            case ChannelStatus.CH1:
                                _operationStatus.Channel1ErrorStatus = exception.ErrorStatus;
                                break;
                            case ChannelStatus.CH2:
                                _operationStatus.Channel2ErrorStatus = exception.ErrorStatus;
                                break;
                            // All records the error on both channels and as the overall error; the
                            // single-channel cases leave the overall error untouched.
                            case ChannelStatus.All:
                                _operationStatus.Channel1ErrorStatus = exception.ErrorStatus;
                                _operationStatus.Channel2ErrorStatus = exception.ErrorStatus;
                                _operationStatus.LastErrorStatus = exception.ErrorStatus;
                                break;
                        }
                    }

                    // A disconnect is not retried: the overall status becomes NOT_CONNECT, the
                    // token source is cancelled and the exception goes back to the caller. The
                    // other listed errors fall through, and the loop tries again after the next
                    // pause.
                    if (e is DisconnectException)
                    {
                        _operationStatus.LastErrorStatus = ErrorStatus.NOT_CONNECT;
                        tokenSource.Cancel();
                        throw;
                    }
                }
                catch (Exception e)
                {
                    // Any other exception type is logged as fatal, cancels the token source and
                    // propagates, ending the connection phase whatever isPortSearch holds.
                    _logger.Fatal(e);
                    tokenSource.Cancel();
                    throw;
                }
            }
        }

        /// <summary>
        /// Normal communication loop.
        /// </summary>
        /// <param name="tokenSource">The token source.</param>
        /// <param name="cancelToken">The cancel token.</param>
        private void SteadyStateProcessLoop(CancellationTokenSource tokenSource, CancellationToken cancelToken)
        {
            // Counts disconnects since the last fully successful pass. It is reset only at the end
            // of a pass that got through every step, so a disconnect, then a communication error,
            // then another disconnect still reaches 2.
            var connectionLostCount = 0;
            while (true)
            {
                // Each pass pauses for one second and then checks cancellation, so a stop takes
                // effect within about a second plus whatever part of a pass is still running.
                Thread.Sleep(SteadyStateProcessInterval);

                if (cancelToken.IsCancellationRequested)
                {
                    return;
                }

                try
                {
                    // While a Put or Write callback holds isStatusSkip raised, the pass is skipped
                    // entirely; continue still goes back through the pause, so polling resumes
                    // about a second after the flag drops.
                    if (isStatusSkip)
                    {
                        continue;
                    }

                    // After the initial channel read, the local channel switches are reconciled
                    // with the stored status before polling. A switch that is off forces the
                    // status to OFF and drops both the grip and the sensor flag, so that channel's
                    // error can be cleared at the end of the pass.
                    if (isChannelStatInit && !_channelParameter.Channel1Sw
                                         && _operationStatus.Channel1OperationStatus != ChannelOperationStatusCode.OFF)
                    {
                        _operationStatus.Channel1OperationStatus = ChannelOperationStatusCode.OFF;
                        _channel1GripErrorOccureFlag = false;
                        _channel1SensorErrorOccureFlag = false;
                    }

                    // A switch that is on while the status is still OFF sets RUN locally; a device
                    // read later in the pass, on a modify event or an active-channel change, can
                    // overwrite it.
                    if (isChannelStatInit && _channelParameter.Channel1Sw
                                         && _operationStatus.Channel1OperationStatus == ChannelOperationStatusCode.OFF)
                    {
                        _operationStatus.Channel1OperationStatus = ChannelOperationStatusCode.RUN;
                    }

                    // Channel 2 is reconciled the same way, using Channel2Sw and the channel 2
                    // flags.
                    if (isChannelStatInit && !_channelParameter.Channel2Sw
                                                 && _operationStatus.Channel2OperationStatus != ChannelOperationStatusCode.OFF)
                    {
                        _operationStatus.Channel2OperationStatus = ChannelOperationStatusCode.OFF;
                        _channel2GripErrorOccureFlag = false;
                        _channel2SensorErrorOccureFlag = false;
                    }

                    if (isChannelStatInit && _channelParameter.Channel2Sw
                                         && _operationStatus.Channel2OperationStatus == ChannelOperationStatusCode.OFF)
                    {
                        _operationStatus.Channel2OperationStatus = ChannelOperationStatusCode.RUN;
                    }

                    // Acquire a device operation status.
                    OperationStatusResult operationStatus = _com.GetOperationStatus();
                    // Only the overall operation status of the reply is copied to the shared
                    // status here; the reply object itself is also kept to test for a
                    // modification.
                    _operationStatus.OperationStatus = operationStatus.OperationStatus;

                    // Stays null unless modify data is fetched in this pass; the device ID check
                    // further down uses that to avoid reading the ID twice.
                    ModifyResult modifyResult = null;

                    // Acquire modify-data in case of measurement is finished or modification is occured.
                    if (_operationStatus.OperationStatus == OperationStatusCode.MEAS_COMP ||
                        operationStatus.IsModifyOccured())
                    {
                        // Modify data is fetched when the measurement has completed or the reply
                        // reports a modification. It is acted on at once, before the channel and
                        // grip reads below, and depending on its kind it may read channel states,
                        // grip IDs, parameter files or a measurement.
                        modifyResult = _com.GetModify();
                        this.WhenModifyUpdateFile(modifyResult);
                    }

                    //Acquire a channel operation status once only when started.
                    if (!isChannelStatInit)
                    {
                        // Runs once per instance, because isChannelStatInit is set true below and
                        // never set back. Both channel statuses are read from the device, and a
                        // channel reported OFF is marked inactive.
                        ChannelOperationStatusResult ch1ChannelOperationResult = _com.GetChannelOperationStatus("01");
                        _operationStatus.Channel1OperationStatus = ch1ChannelOperationResult.OperationStatus;

                        ChannelOperationStatusResult ch2ChannelOperationResult = _com.GetChannelOperationStatus("02");
                        _operationStatus.Channel2OperationStatus = ch2ChannelOperationResult.OperationStatus;

                        if (_operationStatus.Channel1OperationStatus == ChannelOperationStatusCode.OFF)
                        {
                            _systemParameter.IsActiveChannel1 = false;
                        }

                        if (_operationStatus.Channel2OperationStatus == ChannelOperationStatusCode.OFF)
                        {
                            _systemParameter.IsActiveChannel2 = false;
                        }

                        // From now on the switch reconciliation at the top of each pass is active.
                        isChannelStatInit = true;
                    }

                    //Acquire a channel operation status when active channel changed
                    if (_systemParameter.IsActiveChannelChanged)
                    {
                        // When IsActiveChannelChanged is set, both channel statuses are read again
                        // with the same rule that OFF means inactive. The flag is then cleared, so
                        // each change triggers one re-read.
                        ChannelOperationStatusResult ch1ChannelOperationResult = _com.GetChannelOperationStatus("01");
                        _operationStatus.Channel1OperationStatus = ch1ChannelOperationResult.OperationStatus;

                        ChannelOperationStatusResult ch2ChannelOperationResult = _com.GetChannelOperationStatus("02");
                        _operationStatus.Channel2OperationStatus = ch2ChannelOperationResult.OperationStatus;

                        if (_operationStatus.Channel1OperationStatus == ChannelOperationStatusCode.OFF)
                        {
                            _systemParameter.IsActiveChannel1 = false;
                        }

                        if (_operationStatus.Channel2OperationStatus == ChannelOperationStatusCode.OFF)
                        {
                            _systemParameter.IsActiveChannel2 = false;
                        }

                        _systemParameter.IsActiveChannelChanged = false;
                    }

                    // Acquire grip ID and temperature map  once only when started.
                    if (!isAlreadyFirstRead)
                    {
                        //Acquire grip ID when Channel 1 On
                        if (_operationStatus.Channel1OperationStatus != ChannelOperationStatusCode.NO_GRIP)
                        {
                            // Grip IDs are read only for channels not reported as NO_GRIP. A
                            // channel without a grip gets a GRIP error and a raised grip flag
                            // instead, which keeps its error from being reset at the end of the
                            // pass.
                            this.SetGripId(ChannelStatus.CH1);
                            _channel1GripErrorOccureFlag = false;
                        }
                        else
                        {
                            _operationStatus.Channel1ErrorStatus = ErrorStatus.GRIP;
                            _channel1GripErrorOccureFlag = true;
                        }

                        //Acquire grip ID when Channel 2 On
                        if (_operationStatus.Channel2OperationStatus != ChannelOperationStatusCode.NO_GRIP)
                        {
                            // Channel 2 gets the same grip check with its own error status and
                            // flag.
                            this.SetGripId(ChannelStatus.CH2);
                            _channel2GripErrorOccureFlag = false;
                        }
                        else
                        {
                            _operationStatus.Channel2ErrorStatus = ErrorStatus.GRIP;
                            _channel2GripErrorOccureFlag = true;
                        }

                        // Reads all sensor temperatures once with isStatusSkip raised for the
                        // read; the stored temperature lists are filled by SetSensorTemperature
                        // later in the pass.
                        this.GetAllSensorTemperature();

                        // Set only after both grip branches and the temperature read completed.
                        // The disconnect and general catches, and the communication-error catch
                        // when an overall error remains, set it back, so the block runs again on
                        // the next pass.
                        isAlreadyFirstRead = true;
                    }

                    // Check EquipmentID
                    if (modifyResult == null || !modifyResult.IsID())
                    {
                        // Skipped when this pass's modify data was an ID change, because
                        // WhenModifyUpdateFile has already read and checked the ID in that case.
                        this.CheckDeviceId();
                    }

                    // Acquire sensor temperature
                    this.SetSensorTemperature();

                    // Reached only if every step above succeeded. The overall error is reset, but
                    // a channel error is reset only while neither its grip flag nor its sensor
                    // flag is raised. Example: channel 1 with no grip keeps GRIP until a later
                    // status read with a grip present clears _channel1GripErrorOccureFlag.
                    _operationStatus.LastErrorStatus = ErrorStatus.NONE;
                    if (!_channel1GripErrorOccureFlag && !_channel1SensorErrorOccureFlag)
                    {
                        _operationStatus.Channel1ErrorStatus = ErrorStatus.NONE;
                    }

                    if (!_channel2GripErrorOccureFlag && !_channel2SensorErrorOccureFlag)
                    {
                        _operationStatus.Channel2ErrorStatus = ErrorStatus.NONE;
                    }

                    // The only reset of the disconnect counter, after a full pass.
                    connectionLostCount = 0;
                }
                catch (Exception e) when (e is CommunicationErrorException)
                {
                    // Communication errors are logged and the loop goes on; only sub-status errors
                    // change the stored error state here.
                    _logger.Error(e);
                    if (e is SubStatusErrorException exception)
                    {
                        // The device's error becomes the overall error and is recorded for its
                        // channel. A reply without error details leaves the overall error NONE.
                        _operationStatus.LastErrorStatus = exception.ErrorStatus;
                        // For CH1 and CH2 the channel error is set and the channel status adjusted
                        // to match it. The inner switches map GRIP, SENSOR and H_SHORT; any other
                        // error value only updates the channel error.
                        if (_operationStatus.LastErrorStatus != ErrorStatus.NONE)
                        {
                            switch (exception.ChannelStatus)
                            {
                                case ChannelStatus.CH1:
                                    // A SENSOR error on a channel that is already NO_GRIP is
                                    // recorded as GRIP instead; other errors are copied as they
                                    // are. Example: channel 1 in NO_GRIP receiving SENSOR ends
                                    // with Channel1ErrorStatus GRIP and stays NO_GRIP.
                                    if (exception.ErrorStatus == ErrorStatus.SENSOR &&
                                        _operationStatus.Channel1OperationStatus == ChannelOperationStatusCode.NO_GRIP)
                                    {
                                        _operationStatus.Channel1ErrorStatus = ErrorStatus.GRIP;
                                    }
                                    else
                                    {
                                        _operationStatus.Channel1ErrorStatus = exception.ErrorStatus;
                                    }
                                    switch (_operationStatus.Channel1ErrorStatus)
                                    {
                                        // GRIP forces the channel to NO_GRIP and replaces its grip
                                        // ID with the text NO_GRIP, as SetChannelStatus does when
                                        // the device itself reports no grip.
                                        case ErrorStatus.GRIP:
                                            _operationStatus.Channel1OperationStatus =
                                                ChannelOperationStatusCode.NO_GRIP;
                                            _operationStatus.Channel1GripId = "NO_GRIP";
                                            break;
                                        // SENSOR moves the channel status to NO_TIP.
                                        case ErrorStatus.SENSOR:
                                            _operationStatus.Channel1OperationStatus =
                                                ChannelOperationStatusCode.NO_TIP;
                                            break;
                                        // H_SHORT resets the overall error to NONE, so this error
                                        // alone does not make the next pass re-read grip IDs and
                                        // temperatures; the channel keeps H_SHORT as its error.
                                        case ErrorStatus.H_SHORT:
                                            if (_operationStatus.Channel2ErrorStatus == ErrorStatus.NONE)
                                            {
                                                _operationStatus.Channel2ErrorStatus = ErrorStatus.NONE;
                                            }
                                            _operationStatus.LastErrorStatus = ErrorStatus.NONE;
                                            break;
                                    }
                                    break;
                                case ChannelStatus.CH2:
                                    // Channel 2 uses the same mapping: SENSOR without a grip
                                    // becomes GRIP, GRIP sets NO_GRIP, SENSOR sets NO_TIP and
                                    // H_SHORT clears the overall error.
                                    if (exception.ErrorStatus == ErrorStatus.SENSOR &&
                                        _operationStatus.Channel2OperationStatus == ChannelOperationStatusCode.NO_GRIP)
                                    {
                                        _operationStatus.Channel2ErrorStatus = ErrorStatus.GRIP;
                                    }
                                    else
                                    {
                                        _operationStatus.Channel2ErrorStatus = exception.ErrorStatus;
                                    }
                                    switch (_operationStatus.Channel2ErrorStatus)
                                    {
                                        case ErrorStatus.GRIP:
                                            _operationStatus.Channel2OperationStatus =
                                                ChannelOperationStatusCode.NO_GRIP;
                                            _operationStatus.Channel2GripId = "NO_GRIP";
                                            break;
                                        case ErrorStatus.SENSOR:
                                            _operationStatus.Channel2OperationStatus =
                                                ChannelOperationStatusCode.NO_TIP;
                                            break;
                                        case ErrorStatus.H_SHORT:
                                            if (_operationStatus.Channel1ErrorStatus == ErrorStatus.NONE)
                                            {
                                                _operationStatus.Channel1ErrorStatus = ErrorStatus.NONE;
                                            }
                                            _operationStatus.LastErrorStatus = ErrorStatus.NONE;
                                            break;
                                    }
                                    break;
                                // All sets both channel errors and the overall error, without
                                // changing either channel status.
                                case ChannelStatus.All:
                                    _operationStatus.Channel1ErrorStatus = exception.ErrorStatus;
                                    _operationStatus.Channel2ErrorStatus = exception.ErrorStatus;
                                    _operationStatus.LastErrorStatus = exception.ErrorStatus;
                                    break;
                            }
                        }
                        else
                        {
                            _operationStatus.LastErrorStatus = ErrorStatus.NONE;
                        }
                    }

                    // For a communication error that is not a sub-status error, LastErrorStatus
                    // keeps its earlier value, so the re-read happens only if that value is not
                    // NONE.
                    if (_operationStatus.LastErrorStatus != ErrorStatus.NONE)
                    {
                        // Revert the flag to re-acquire the grip ID and temperature map.
                        isAlreadyFirstRead = false;
                    }
                }
                catch (Exception e) when (e is DisconnectException)
                {
                    // A disconnect always forces grip IDs and temperatures to be read again on the
                    // next pass that gets that far.
                    isAlreadyFirstRead = false;

                    // The first disconnect is neither logged nor reported. The second with no full
                    // pass in between logs the error, marks the overall error and both channel
                    // errors NOT_CONNECT, cancels the token source and rethrows. Example:
                    // disconnect, success, disconnect counts 1, 0, 1, and the loop continues.
                    connectionLostCount = connectionLostCount + 1;
                    if (connectionLostCount >= 2)
                    {
                        _logger.Error(e);
                        _operationStatus.LastErrorStatus = ErrorStatus.NOT_CONNECT;
                        _operationStatus.Channel1ErrorStatus = ErrorStatus.NOT_CONNECT;
                        _operationStatus.Channel2ErrorStatus = ErrorStatus.NOT_CONNECT;

                        tokenSource.Cancel();
                        throw;
                    }
                }
                catch (Exception e)
                {
                    // Any other exception is logged as fatal but, unlike in the connection phase,
                    // does not stop the loop; the next pass repeats the first-read block.
                    isAlreadyFirstRead = false;

                    _logger.Fatal(e);
                }
            }
        }

        /// <summary>
        /// When modify update the file.
        /// </summary>
        /// <param name="modifyResult">The modify result.</param>
        private void WhenModifyUpdateFile(ModifyResult modifyResult)
        {
            // Handles one modify kind per call. The checks run in the order ID, channel state,
            // grip type, file, measurement temperature, leak voltage, tip earth resistance, and
            // the first that matches returns, so later kinds are not looked at.
            if (modifyResult.IsID())
            {
                // Acquire ID information for communication test.
                IdResult result = this.CheckDeviceId();
                // The ID result just read is reused to set both active-channel flags, so they
                // follow the device's active channel without a second GetId request.
                this.SetActiveChannel(result);

                // Auto calibration is rechecked after the ID and the active-channel flags have
                // been updated.
                _autoCalibration.CheckAutoCalState();
                return;
            }

            if (modifyResult.IsChannelState())
            {
                // Only channel numbers "01" and "02" are handled; any other number leaves the
                // status untouched and still returns.
                switch (modifyResult.ChannelNumber)
                {
                    case "01":
                        // Reads channel 1's status into both the modify result and the shared
                        // status. That call also clears the grip flag when a grip is present and
                        // marks an OFF channel inactive.
                        this.SetChannelStatus(ChannelStatus.CH1);

                        // No grip raises the GRIP error and the grip flag, which holds the error
                        // across passes until a later status read with a grip present clears it.
                        if (_operationStatus.Channel1OperationStatus == ChannelOperationStatusCode.NO_GRIP)
                        {
                            _operationStatus.Channel1ErrorStatus = ErrorStatus.GRIP;
                            _channel1GripErrorOccureFlag = true;
                        }

                        // The local switch follows the device: OFF turns Channel1Sw off and drops
                        // the grip flag, and any other status turns it on. With the switch in
                        // step, the reconciliation at the start of the next pass leaves the device
                        // status as it is.
                        if (_operationStatus.Channel1OperationStatus == ChannelOperationStatusCode.OFF)
                        {
                            _channelParameter.Channel1Sw = false;

                            // Grip error clear
                            _channel1GripErrorOccureFlag = false;
                        }
                        else
                        {
                            _channelParameter.Channel1Sw = true;
                        }

                        break;
                    case "02":
                        // Channel 2 follows the same steps with its own switch, error status and
                        // grip flag.
                        this.SetChannelStatus(ChannelStatus.CH2);

                        if (_operationStatus.Channel2OperationStatus == ChannelOperationStatusCode.NO_GRIP)
                        {
                            _operationStatus.Channel2ErrorStatus = ErrorStatus.GRIP;
                            _channel2GripErrorOccureFlag = true;
                        }

                        if (_operationStatus.Channel2OperationStatus == ChannelOperationStatusCode.OFF)
                        {
                            _channelParameter.Channel2Sw = false;

                            // Grip error clear
                            _channel2GripErrorOccureFlag = false;
                        }
                        else
                        {
                            _channelParameter.Channel2Sw = true;
                        }

                        break;
                }

                return;
            }

            if (modifyResult.IsGripType())
            {
                // A grip-type change re-reads the grip ID of the named channel and rechecks auto
                // calibration; an unknown channel number skips both.
                switch (modifyResult.ChannelNumber)
                {
                    case "01":
                        this.SetGripId(ChannelStatus.CH1);
                        _autoCalibration.CheckAutoCalState();
                        break;
                    case "02":
                        this.SetGripId(ChannelStatus.CH2);
                        _autoCalibration.CheckAutoCalState();
                        break;
                }

                // The equipment ID and the active-channel flags are refreshed after a grip-type
                // change, whatever channel number it named.
                IdResult result = this.CheckDeviceId();
                this.SetActiveChannel(result);

                return;
            }

            if (modifyResult.IsFile())
            {
                // Only the system (Sys) or channel (Chn) file type is re-read; for any other type
                // nothing is read, but auto calibration is still rechecked.
                if (modifyResult.FileTypeCode == FileTypeCode.Sys)
                {
                    this.SetSystemParameterFile();
                }
                else if (modifyResult.FileTypeCode == FileTypeCode.Chn)
                {
                    this.SetChannelParameterFile();
                }

                _autoCalibration.CheckAutoCalState();
                return;
            }

            if (modifyResult.IsMeasTemp())
            {
                // Each of the three measurement kinds copies the device's measuring channel and
                // value into the shared modify result. All of them write MeasureChannel, so it
                // holds the channel of the most recent measurement fetched.
                MeasurementTemperatureResult result = _com.GetMeasurementTemperature();
                _modifyResult.MeasureChannel = result.MeasureChannel;
                _modifyResult.MeasurementTemperature = result.MeasurementTemperature;
                return;
            }

            if (modifyResult.IsLeakVolt())
            {
                LeakVoltResult result = _com.GetLeakVolt();
                _modifyResult.MeasureChannel = result.MeasureChannel;
                _modifyResult.LeakVolt = result.LeakVolt;
                return;
            }

            if (modifyResult.IsTipEarthRes())
            {
                TipEarthResistanceResult result = _com.GetTipEarthResistance();
                _modifyResult.MeasureChannel = result.MeasureChannel;
                _modifyResult.TipEarthResistance = result.TipEarthResistance;
            }
        }

        /// <summary>
        /// Checks the device identifier.
        /// </summary>
        /// <returns>IdResult object.</returns>
        private IdResult CheckDeviceId()
        {
            // Reads the ID and logs the equipment ID, then throws DeviceIdCheckErrorException
            // unless it equals "FX972" exactly (case-sensitive); in that case nothing in the
            // shared status is changed.
            IdResult result = _com.GetId();

            _logger.Info("EquipmentId:" + result.EquipmentId);
            if (!result.EquipmentId.Equals("FX972"))
            {
                throw new DeviceIdCheckErrorException("EquipmentId:" + result.EquipmentId);
            }

            // The individual ID and the version text are stored only after the equipment check has
            // passed.
            _operationStatus.Id = result.IndividualId;
            _operationStatus.StationVersionInfo = result.VersionInformation;

            // ActiveChannel is stored exactly as the device reports it; values other than "00",
            // "01" or "02" set no flags.
            _systemParameter.ActiveChannel = result.ActiveChannel;
            // Active channel "00" means both channels. The flags are only ever set to true here
            // and never cleared, unlike SetActiveChannel; a channel that is OFF stays inactive.
            if ((_systemParameter.ActiveChannel == "00" || _systemParameter.ActiveChannel == "01")
                && _operationStatus.Channel1OperationStatus != ChannelOperationStatusCode.OFF)
            {
                _systemParameter.IsActiveChannel1 = true;
            }
            if ((_systemParameter.ActiveChannel == "00" || _systemParameter.ActiveChannel == "02")
                && _operationStatus.Channel2OperationStatus != ChannelOperationStatusCode.OFF)
            {
                _systemParameter.IsActiveChannel2 = true;
            }
            // SelectChannel is copied without any check.
            _systemParameter.SelectChannel = result.SelectChannel;

            // The result is returned so that WhenModifyUpdateFile can pass it to SetActiveChannel
            // without asking the device again.
            return result;
        }

        /// <summary>
        /// Puts the individual identifier.
        /// </summary>
        /// <param name="individualId">The individual identifier.</param>
        private void PutIndividualID(string individualId)
        {
            // The new individual ID is written and then read back through CheckDeviceId, so the
            // shared status shows what the device now reports. A wrong equipment ID on read-back
            // throws after the write has already happened.
            _com.PutId(individualId);
            this.CheckDeviceId();
        }

        /// <summary>
        /// Sets the active channel.
        /// </summary>
        /// <param name="idResult">The identifier result.</param>
        private void SetActiveChannel(IdResult idResult = null)
        {
            // When no result is given, the ID is fetched here without the equipment check that
            // CheckDeviceId performs.
            var result = idResult ?? _com.GetId();

            _systemParameter.ActiveChannel = result.ActiveChannel;
            // Unlike CheckDeviceId, this sets the flags both ways and ignores the channel
            // operation status. Example: "02" makes channel 1 inactive and channel 2 active. Any
            // other value leaves both flags as they were.
            switch (result.ActiveChannel)
            {
                case "01":
                    _systemParameter.IsActiveChannel1 = true;
                    _systemParameter.IsActiveChannel2 = false;
                    break;
                case "02":
                    _systemParameter.IsActiveChannel1 = false;
                    _systemParameter.IsActiveChannel2 = true;
                    break;
                case "00":
                    _systemParameter.IsActiveChannel1 = true;
                    _systemParameter.IsActiveChannel2 = true;
                    break;
            }
        }

        /// <summary>
        /// Sets the channel status.
        /// </summary>
        /// <param name="ch">The ch.</param>
        private void SetChannelStatus(ChannelStatus ch)
        {
            // All reads both channels, while CH1 or CH2 reads only that one. The same status is
            // written to the modify result and to the shared status.
            if (ch == ChannelStatus.CH1 || ch == ChannelStatus.All)
            {
                // Acquire Channel 1 operation status
                ChannelOperationStatusResult channelOperationStatus = _com.GetChannelOperationStatus("01");
                _modifyResult.Channel1OperationStatus = channelOperationStatus.OperationStatus;
                _operationStatus.Channel1OperationStatus = channelOperationStatus.OperationStatus;

                // With no grip, the grip ID shows NO_GRIP and the update interval is emptied. With
                // a grip, the grip flag is cleared. The GRIP error itself is set by
                // WhenModifyUpdateFile.
                if (channelOperationStatus.OperationStatus == ChannelOperationStatusCode.NO_GRIP)
                {
                    _operationStatus.Channel1GripId = "NO_GRIP";
                    _operationStatus.Channel1TemperatureUpdateInterval = "";
                }
                else
                {
                    _channel1GripErrorOccureFlag = false;
                }

                // An OFF channel is marked inactive here; a channel that is no longer OFF is not
                // made active again by this method.
                if (_operationStatus.Channel1OperationStatus == ChannelOperationStatusCode.OFF)
                {
                    _systemParameter.IsActiveChannel1 = false;
                }
            }

            if (ch == ChannelStatus.CH2 || ch == ChannelStatus.All)
            {
                // Acquire Channel 2 operation status
                ChannelOperationStatusResult channelOperationStatus = _com.GetChannelOperationStatus("02");
                _modifyResult.Channel2OperationStatus = channelOperationStatus.OperationStatus;
                _operationStatus.Channel2OperationStatus = channelOperationStatus.OperationStatus;

                if (channelOperationStatus.OperationStatus == ChannelOperationStatusCode.NO_GRIP)
                {
                    _operationStatus.Channel2GripId = "NO_GRIP";
                    _operationStatus.Channel2TemperatureUpdateInterval = "";
                }
                else
                {
                    _channel2GripErrorOccureFlag = false;
                }

                if (_operationStatus.Channel2OperationStatus == ChannelOperationStatusCode.OFF)
                {
                    _systemParameter.IsActiveChannel2 = false;
                }
            }
        }

        /// <summary>
        /// Sets the grip ID.
        /// </summary>
        /// <param name="ch">The ch.</param>
        private void SetGripId(ChannelStatus ch)
        {
            // The grip ID is stored in the modify result with a dash after its first two
            // characters, and the same formatted ID goes into the shared status. Example: "AB1234"
            // becomes "AB-1234". An ID shorter than two characters makes Insert throw
            // ArgumentOutOfRangeException.
            if (ch == ChannelStatus.CH1 || ch == ChannelStatus.All)
            {
                // Acquire Channel 1 grip id
                GripIdResult gripIdResult1 = _com.GetGripId("01");
                _modifyResult.Channel1GripId = gripIdResult1.GripId.Insert(2, "-");
                _modifyResult.Channel1TemperatureUpdateInterval = gripIdResult1.TemperatureUpdateInterval;
                _operationStatus.Channel1GripId = _modifyResult.Channel1GripId;
                _operationStatus.Channel1TemperatureUpdateInterval = gripIdResult1.TemperatureUpdateInterval;
            }

            // Channel 2 is read only for CH2 or All and is formatted the same way.
            if (ch == ChannelStatus.CH2 || ch == ChannelStatus.All)
            {
                // Acquire Channel 2 grip id
                GripIdResult gripIdResult2 = _com.GetGripId("02");
                _modifyResult.Channel2GripId = gripIdResult2.GripId.Insert(2, "-");
                _modifyResult.Channel2TemperatureUpdateInterval = gripIdResult2.TemperatureUpdateInterval;
                _operationStatus.Channel2GripId = _modifyResult.Channel2GripId;
                _operationStatus.Channel2TemperatureUpdateInterval = gripIdResult2.TemperatureUpdateInterval;
            }
        }

        /// <summary>
        /// Gets all sensor temperature.
        /// </summary>
        /// <returns>List of sensor number and temperature data.</returns>
        private List<Tuple<string, string>> GetAllSensorTemperature()
        {
            // isStatusSkip is raised for the duration of the read and lowered in finally, so it
            // drops even when the read throws.
            try
            {
                isStatusSkip = true;
                return _com.GetAllSensorTemperature();
            }
            finally
            {
                isStatusSkip = false;
            }
        }

        /// <summary>
        /// Set the sensor temperature.
        /// </summary>
        private void SetSensorTemperature()
        {
            // An empty reply returns early, so the stored lists and both sensor flags keep the
            // values from the last non-empty read.
            var resultList = this.GetAllSensorTemperature();

            if (resultList.Count == 0)
            {
                return;
            }

            // The four lists are filled by sensor number and later checked against the grip sensor
            // count of channel 1 ("01", "02") or channel 2 ("03", "04"). Empty readings and other
            // numbers are dropped, and each list keeps the order of the reply.
            var temperatureList = new List<string>();
            var sensor2TemperatureList = new List<string>();
            var channel2TemperatureList = new List<string>();
            var sensor2Channel2TemperatureList = new List<string>();

            foreach (Tuple<string, string> result in resultList)
            {
                var strTemperature = result.Item2;

                if (string.IsNullOrEmpty(strTemperature))
                {
                    continue;
                }

                switch (result.Item1)
                {
                    case "01":
                        temperatureList.Add(strTemperature);
                        break;
                    case "02":
                        sensor2TemperatureList.Add(strTemperature);
                        break;
                    case "03":
                        channel2TemperatureList.Add(strTemperature);
                        break;
                    case "04":
                        sensor2Channel2TemperatureList.Add(strTemperature);
                        break;
                }
            }

            // New list instances replace the previous ones on the shared object rather than being
            // added to them.
            _sensorTemperature.TemperatureList = temperatureList;
            _sensorTemperature.Sensor2TempList = sensor2TemperatureList;
            _sensorTemperature.Channel2TemperatureList = channel2TemperatureList;
            _sensorTemperature.Sensor2Channel2TemperatureList = sensor2Channel2TemperatureList;

            // A channel counts as in sensor error when its last reading for a monitored sensor
            // starts with 'B'. Sensor 1 is checked whenever the grip sensor count is not 0, sensor
            // 2 only when it is 2. A monitored sensor without a reading is no error.
            var isChannel1Error = ((_operationStatus.Channel1GripSensor != 0 && temperatureList.Count > 0 &&
                                   temperatureList[temperatureList.Count - 1][0] == 'B') ||
                        (_operationStatus.Channel1GripSensor == 2 && sensor2TemperatureList.Count > 0 &&
                         sensor2TemperatureList[sensor2TemperatureList.Count - 1][0] == 'B'));

            var isChannel2Error = ((_operationStatus.Channel2GripSensor != 0 && channel2TemperatureList.Count > 0 &&
                         channel2TemperatureList[channel2TemperatureList.Count - 1][0] == 'B') ||
                        (_operationStatus.Channel2GripSensor == 2 && sensor2Channel2TemperatureList.Count > 0 &&
                         sensor2Channel2TemperatureList[sensor2Channel2TemperatureList.Count - 1][0] == 'B'));

            // A detected sensor error sets SENSOR and raises the flag. When no error is found only
            // the flag drops; the SENSOR status goes back to NONE at the end of a full pass if the
            // grip flag is down too. Example: channel 2 with grip sensor count 1 whose last "03"
            // reading starts with 'B' gets SENSOR.
            if (isChannel1Error)
            {
                _operationStatus.Channel1ErrorStatus = ErrorStatus.SENSOR;
                _channel1SensorErrorOccureFlag = true;
            }
            else
            {
                _channel1SensorErrorOccureFlag = false;
            }

            if (isChannel2Error)
            {
                _operationStatus.Channel2ErrorStatus = ErrorStatus.SENSOR;
                _channel2SensorErrorOccureFlag = true;
            }
            else
            {
                _channel2SensorErrorOccureFlag = false;
            }
        }

        /// <summary>
        /// Put preset.
        /// </summary>
        /// <param name="channelNumber">The channel number. Channel 1 = 1, Channel 2 = 2</param>
        /// <param name="presetNumber">The preset number.</param>
        private void PutOperationPreset(string channelNumber, string presetNumber)
        {
            // The preset is written for the given channel, and the channel parameter file is then
            // re-read so the channel parameter object reflects it.
            _com.PutOperationPreset(channelNumber, presetNumber);
            this.SetChannelParameterFile();
        }

        /// <summary>
        /// Set process parameter file acquired from the device in FileResultConverter class.
        /// </summary>
        private void SetSystemParameterFile()
        {
            // Reading and conversion are left to FileResultConverter, which fills _systemParameter
            // by way of _com.
            FileResultConverter.FileResultSystemParameterConver(_com, _systemParameter);
        }

        /// <summary>
        /// Put system parameter file.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <exception cref="Exception">Exception.</exception>
        private void PutSystemParameterFile(ISystemParameter parameter)
        {
            // isStatusSkip is raised before the write and lowered on both the success and the
            // failure path, so the steady loop skips polling during the write and both re-reads.
            try
            {
                isStatusSkip = true;

                // The system file is re-read before the channel file so the channel conversion
                // uses the temperature unit now held by _systemParameter.
                FileResultConverter.PutSystemParameterFile(_com, parameter);
                this.SetSystemParameterFile();
                this.SetChannelParameterFile();
            }
            catch (Exception exception)
            {
                isStatusSkip = false;
                throw exception;
            }

            isStatusSkip = false;
        }

        /// <summary>
        /// Puts the active channel.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        private void PutActiveChannel(ISystemParameter parameter)
        {
            // Same sequence as the system file write: write the active channel, then re-read the
            // system and channel files while polling is skipped.
            try
            {
                isStatusSkip = true;

                FileResultConverter.PutActiveChannel(_com, parameter);
                this.SetSystemParameterFile();
                this.SetChannelParameterFile();
            }
            catch (Exception exception)
            {
                isStatusSkip = false;
                throw exception;
            }

            isStatusSkip = false;
        }

        /// <summary>
        /// Put system parameter file for temperature mode.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        private void PutSystemParameterFileForTempmode(ISystemParameter parameter)
        {
            // The temperature-mode write uses the same order, so the channel conversion runs with
            // the TempUnit that _systemParameter holds after its re-read.
            try
            {
                isStatusSkip = true;
                FileResultConverter.PutSystemParameterFileForTempmode(_com, parameter);
                this.SetSystemParameterFile();
                this.SetChannelParameterFile();
            }
            catch (Exception exception)
            {
                isStatusSkip = false;
                throw exception;
            }

            isStatusSkip = false;
        }

        /// <summary>
        /// Read system parameter file.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <param name="fileData">The file data.</param>
        private void ReadSystemParameterFile(ISystemParameter parameter, string fileData)
        {
            // Parses file text into the given object without any device request; the third
            // argument is passed as false, as in the system write.
            FileResultConverter.ReadSystemParameterFile(parameter, fileData, false);
        }

        /// <summary>
        /// Write system parameter file.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <param name="fileData">The file data.</param>
        /// <returns>CSV file data.</returns>
        private string WriteSystemParameterFile(ISystemParameter parameter, string fileData)
        {
            // Polling is skipped only while the conversion runs. The result is returned after the
            // flag drops, and a failure lowers the flag before rethrowing.
            try
            {
                isStatusSkip = true;
                string result = FileResultConverter.WriteSystemParameterFile(parameter, fileData, false);
                isStatusSkip = false;

                return result;
            }
            catch (Exception exception)
            {
                isStatusSkip = false;
                throw exception;
            }
        }

        /// <summary>
        /// Write system parameter backup file.
        /// </summary>
        /// <param name="parameter">The data.</param>
        /// <param name="fileData">The file data.</param>
        /// <returns>CSV file data.</returns>
        private string WriteSystemParameterSaveFile(ISystemParameter parameter, string fileData)
        {
            try
            {
                // The save-file conversion runs without raising isStatusSkip, and failures
                // propagate to the caller.
                return FileResultConverter.WriteSystemParameterSaveFile(parameter, fileData);
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        /// <summary>
        /// Set process parameter file acquired from the device in FileResultConverter class.
        /// </summary>
        private void SetChannelParameterFile()
        {
            // The channel object's TempUnit is set from the system parameters before conversion
            // and the same unit is passed in. Called before the system file has been read, this
            // uses whatever unit _systemParameter held at that point.
            _channelParameter.TempUnit = _systemParameter.TempUnit;
            FileResultConverter.FileResultChannelParameterConver(
                _com,
                _channelParameter,
                _systemParameter.TempUnit);
        }

        /// <summary>
        /// Put channel parameter file.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <exception cref="Exception">CommunicationErrorException.</exception>
        private void PutChannelParameterFile(IChannelParameter parameter)
        {
            // Writes the channel file and re-reads only the channel file; the system file is left
            // as it is.
            try
            {
                isStatusSkip = true;

                FileResultConverter.PutChannelParameterFile(_com, parameter);
                this.SetChannelParameterFile();
            }
            catch (Exception exception)
            {
                isStatusSkip = false;
                throw exception;
            }

            isStatusSkip = false;
        }

        /// <summary>
        /// Put setting temp.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        private void PutSettingTemp(IChannelParameter parameter)
        {
            // The setting temperature is written and the channel file re-read while polling is
            // skipped, and the flag drops on both paths.
            try
            {
                isStatusSkip = true;

                FileResultConverter.PutSettingTemp(_com, parameter);
                SetChannelParameterFile();
            }
            catch (Exception exception)
            {
                isStatusSkip = false;
                throw exception;
            }

            isStatusSkip = false;
        }

        /// <summary>
        /// Put temp offset.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        private void PutTempOffset(IChannelParameter parameter)
        {
            // The temperature offset is written and the channel file re-read in the same way, with
            // the flag lowered whether or not the write succeeds.
            try
            {
                isStatusSkip = true;

                FileResultConverter.PutTempOffset(_com, parameter);
                SetChannelParameterFile();
            }
            catch (Exception exception)
            {
                isStatusSkip = false;
                throw exception;
            }

            isStatusSkip = false;
        }

        /// <summary>
        /// Puts the channel switch.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <param name="channel">The channel.</param>
        private void PutChannelSwitch(IChannelParameter parameter, ChannelStatus channel)
        {
            // Writes the switch for the given channel and re-reads both files. A switch that is
            // now off marks its channel inactive, while a switch that is on does not make it
            // active; only CheckDeviceId or SetActiveChannel set a channel active.
            try
            {
                isStatusSkip = true;

                FileResultConverter.PutChannelSwitch(_com, parameter, channel);
                this.SetSystemParameterFile();
                this.SetChannelParameterFile();

                // The switches are taken from the parameter argument, so the values the caller
                // passed in decide which channels are marked inactive.
                if (!parameter.Channel1Sw)
                {
                    _systemParameter.IsActiveChannel1 = false;
                }

                if (!parameter.Channel2Sw)
                {
                    _systemParameter.IsActiveChannel2 = false;
                }
            }
            catch (Exception exception)
            {
                isStatusSkip = false;
                throw exception;
            }

            isStatusSkip = false;
        }

        /// <summary>
        /// Read channel parameter file.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <param name="fileData">The file data.</param>
        private void ReadChannelParameterFile(IChannelParameter parameter, string fileData)
        {
            // Parses channel file text into the given object using the current system temperature
            // unit, without any device request.
            FileResultConverter.ReadChannelParameterFile(parameter, fileData, _systemParameter.TempUnit);
        }

        /// <summary>
        /// Write channel parameter file.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <param name="fileData">The file data.</param>
        /// <returns>CSV file data.</returns>
        private string WriteChannelParameterFile(IChannelParameter parameter, string fileData)
        {
            // Writing the channel file skips polling only during the conversion and lowers the
            // flag before returning or rethrowing.
            try
            {
                isStatusSkip = true;

                string result = FileResultConverter.WriteChannelParameterFile(parameter, fileData);

                isStatusSkip = false;

                return result;
            }
            catch (Exception exception)
            {
                isStatusSkip = false;
                throw exception;
            }
        }

        /// <summary>
        /// Write channel parameter backup file.
        /// </summary>
        /// <param name="parameter">The data.</param>
        /// <param name="fileData">The file data.</param>
        /// <returns>CSV file data.</returns>
        private string WriteChannelParameterSaveFile(IChannelParameter parameter, string fileData)
        {
            try
            {
                // As with the system save file, this conversion runs without touching
                // isStatusSkip.
                return FileResultConverter.WriteChannelParameterSaveFile(parameter, fileData);
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }
    }
}
