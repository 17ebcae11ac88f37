using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using FX805_DeviceCommunication;
using FX805_DeviceCommunication.CodeDefinitions;
using FX805_DeviceCommunication.NotifyPropertyChanged;
using Xunit;

namespace SolderingStation.Tests.FX805
{
    /// <summary>
    /// The library joined as a program joins it: DeviceCommunicator on one end of a serial line,
    /// the stand-in station on the other, the model objects and MainProc.Run on a worker thread.
    /// </summary>
    internal sealed class Fx805Session : IDisposable
    {
        public readonly StationLine Line;
        public readonly SensorTemperatureNotifyPropertyChanged Sensor = new SensorTemperatureNotifyPropertyChanged();
        public readonly OperationStatusResultNotifyPropertyChanged Status = new OperationStatusResultNotifyPropertyChanged();
        public readonly ChannelParameterNotifyPropertyChanged ChannelParameter = new ChannelParameterNotifyPropertyChanged();
        public readonly SystemParameterNotifyPropertyChanged SystemParameter = new SystemParameterNotifyPropertyChanged();
        public readonly ModifyResultNotifyPropertyChanged Modify = new ModifyResultNotifyPropertyChanged();
        public readonly AutoCalibrationNotifyPropertyChanged AutoCalibration;
        public readonly CancellationTokenSource TokenSource = new CancellationTokenSource();
        public readonly Task Running;
        public bool IsPortSearch;
        private readonly DeviceCommunicator _communicator;

        /// <summary>One log file for every session: the errors MainProc logs help when a test fails.</summary>
        private static readonly DeviceCommunicationLogger Logger =
            new DeviceCommunicationLogger(Path.Combine(Path.GetTempPath(), "fx805-tests.log"), SourceLevels.Warning);

        public Fx805Session(string model = "FX805", bool isPortSearch = false)
        {
            Line = new StationLine(model);
            _communicator = DeviceCommunicator.Create(Logger, Line.HostPort, 1000);
            AutoCalibration = new AutoCalibrationNotifyPropertyChanged { ChannelParameter = ChannelParameter, ModifyResult = Modify };
            var mainProc = MainProc.Create(new FxCommunicator(_communicator), Logger, Sensor, Status, ChannelParameter, SystemParameter, AutoCalibration, Modify);
            IsPortSearch = isPortSearch;
            Running = Task.Run(() => mainProc.Run(TokenSource, TokenSource.Token, ref IsPortSearch));
        }

        /// <summary>
        /// Waits until the handshake has filled the models and the first poll has ended: a good poll
        /// sets LastErrorStatus to NONE last, after the temperatures and the tip. Beside a build this
        /// takes up to 10 s, so the wait is as long as the FX305 session's.
        /// </summary>
        public Fx805Session Connected()
        {
            StationLine.WaitFor(() => Status.LastErrorStatus == ErrorStatus.NONE, 20);
            return this;
        }

        public void Dispose() => Line.Stop(TokenSource, Running, _communicator);
    }
}
