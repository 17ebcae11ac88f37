/*
 * Connects to an FX972 station on the given port and prints each changed model property for both
 * of its channels. MainProc runs on a worker thread until Enter is pressed.
 */
using System;
using System.Diagnostics;
using System.IO;
using FX972_DeviceCommunication;
using FX972_DeviceCommunication.NotifyPropertyChanged;

namespace StationMonitor
{
    /// <summary>
    /// Watches an FX972 station (both channels) with its library and prints every model change until Enter is pressed.
    /// </summary>
    public static class Fx972Monitor
    {
        public static void Run(string port)
        {
            var logger = LoggerGetter.Get(Path.Combine(Path.GetTempPath(), "Fx972Monitor.log"), SourceLevels.Information);
            var sensorTemperature = new SensorTemperatureNotifyPropertyChanged();
            var operationStatus = new OperationStatusResultNotifyPropertyChanged();
            var channelParameter = new ChannelParameterNotifyPropertyChanged();
            var systemParameter = new SystemParameterNotifyPropertyChanged();
            // This auto-calibration model gets no linked models, unlike the FX305 and FX805
            // monitors.
            var autoCalibration = new AutoCalibrationNotifyPropertyChanged();
            var modifyResult = new ModifyResultNotifyPropertyChanged();
            Program.Print(sensorTemperature, operationStatus, channelParameter, systemParameter, autoCalibration, modifyResult);

            using (var communicator = DeviceCommunicator.Create(logger, port, 1000))
            {
                // MainProc receives the same model instances the printer subscribed to, so its
                // property sets reach the console. After Enter, RunUntilEnter waits for Run to
                // return before the communicator is disposed.
                var mainProc = MainProc.Create(new FxCommunicator(communicator), logger, sensorTemperature, operationStatus,
                    channelParameter, systemParameter, autoCalibration, modifyResult);
                Program.RunUntilEnter(tokenSource =>
                {
                    var isPortSearch = false;
                    mainProc.Run(tokenSource, tokenSource.Token, ref isPortSearch);
                });
            }
        }
    }
}
