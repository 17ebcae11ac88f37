/*
 * Connects to an FX805 station on the given port and runs the station's main loop on a worker
 * thread until Enter is pressed. Every model property whose value changes is printed to the
 * console.
 */
using System;
using System.Diagnostics;
using System.IO;
using FX805_DeviceCommunication;
using FX805_DeviceCommunication.NotifyPropertyChanged;

namespace StationMonitor
{
    /// <summary>
    /// Watches an FX805 station with its library and prints every model change until Enter is pressed.
    /// </summary>
    public static class Fx805Monitor
    {
        public static void Run(string port)
        {
            var logger = LoggerGetter.Get(Path.Combine(Path.GetTempPath(), "Fx805Monitor.log"), SourceLevels.Information);
            var sensorTemperature = new SensorTemperatureNotifyPropertyChanged();
            var operationStatus = new OperationStatusResultNotifyPropertyChanged();
            var channelParameter = new ChannelParameterNotifyPropertyChanged();
            var systemParameter = new SystemParameterNotifyPropertyChanged();
            var modifyResult = new ModifyResultNotifyPropertyChanged();
            // Auto-calibration is linked to the channel parameter and modify result models only;
            // the operation status model is not given to it here.
            var autoCalibration = new AutoCalibrationNotifyPropertyChanged { ChannelParameter = channelParameter, ModifyResult = modifyResult };
            Program.Print(sensorTemperature, operationStatus, channelParameter, systemParameter, autoCalibration, modifyResult);

            // The communicator is disposed only after RunUntilEnter has waited for the worker to
            // finish, so MainProc is not left running on a closed port.
            using (var communicator = DeviceCommunicator.Create(logger, port, 1000))
            {
                var mainProc = MainProc.Create(new FxCommunicator(communicator), logger, sensorTemperature, operationStatus,
                    channelParameter, systemParameter, autoCalibration, modifyResult);
                // Enter cancels the token passed to Run, and RunUntilEnter then waits for Run to
                // return and prints the message of any failure.
                Program.RunUntilEnter(tokenSource =>
                {
                    var isPortSearch = false;
                    mainProc.Run(tokenSource, tokenSource.Token, ref isPortSearch);
                });
            }
        }
    }
}
