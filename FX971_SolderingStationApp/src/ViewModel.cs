using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using FX971_SolderingStationApp.Interface;
using FX971_SolderingStationApp.Properties;
using FX972_DeviceCommunication;
using FX972_DeviceCommunication.NotifyPropertyChanged;
using Wpf_SolderingStationAppIntegration;
using Wpf_SolderingStationAppIntegration.Dialogs;
using Integration = IntegrationDeviceCommunication;

namespace FX971_SolderingStationApp
{
    /// <summary>
    /// The main window's DataContext: finds the station on the serial ports, runs the station's
    /// MainProc on the chosen port and holds the model objects the window binds to.
    /// </summary>
    public class ViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Serial read and write timeout in milliseconds.
        /// </summary>
        private const int Timeout = 1000;

        private readonly IDeviceCommunicationLogger _logger;
        private readonly IApplicationSetting _setting;

        /// <summary>
        /// Owner of the dialogs; null shows them without one.
        /// </summary>
        private readonly Window _owner;

        /// <summary>
        /// The port of the chosen station; null until one is chosen.
        /// </summary>
        private string _portName;

        private CancellationTokenSource _tokenSource;
        private Task _runTask;

        /// <summary>
        /// Construct.
        /// </summary>
        /// <param name="logger">The logger.</param>
        /// <param name="setting">The settings.</param>
        /// <param name="owner">Owner of the dialogs, or null.</param>
        public ViewModel(IDeviceCommunicationLogger logger, IApplicationSetting setting, Window owner)
        {
            _logger = logger;
            _setting = setting;
            _owner = owner;
            RunWhenSelectPort = SelectPort;

            // The window shows the latest reading of each channel's first sensor.
            SensorTemperature.PropertyChanged += (sender, e) =>
            {
                OnPropertyChanged(nameof(Channel1Temperature));
                OnPropertyChanged(nameof(Channel2Temperature));
            };
        }

        #region Model objects
        public SensorTemperatureNotifyPropertyChanged SensorTemperature { get; } = new SensorTemperatureNotifyPropertyChanged();

        public OperationStatusResultNotifyPropertyChanged OperationStatus { get; } = new OperationStatusResultNotifyPropertyChanged();

        public ChannelParameterNotifyPropertyChanged ChannelParameter { get; } = new ChannelParameterNotifyPropertyChanged();

        public SystemParameterNotifyPropertyChanged SystemParameter { get; } = new SystemParameterNotifyPropertyChanged();

        public AutoCalibrationNotifyPropertyChanged AutoCalibration { get; } = new AutoCalibrationNotifyPropertyChanged();

        public ModifyResultNotifyPropertyChanged ModifyResult { get; } = new ModifyResultNotifyPropertyChanged();
        #endregion

        public string Channel1Temperature => SensorTemperature.TemperatureList?.LastOrDefault();

        public string Channel2Temperature => SensorTemperature.Channel2TemperatureList?.LastOrDefault();

        /// <summary>
        /// Searches the ports for stations and chooses the port SelectRunMode runs on.
        /// </summary>
        public Action RunWhenSelectPort { get; }

        /// <summary>
        /// Runs the station's MainProc on the chosen port on a worker thread.
        /// </summary>
        public void SelectRunMode()
        {
            // Without a chosen port there is nothing to run; the window stays empty.
            if (_portName == null)
            {
                return;
            }

            var communicator = DeviceCommunicator.Create(_logger, _portName, Timeout);
            var mainProc = MainProc.Create(new FxCommunicator(communicator), _logger, SensorTemperature, OperationStatus,
                ChannelParameter, SystemParameter, AutoCalibration, ModifyResult);
            var tokenSource = new CancellationTokenSource();
            _tokenSource = tokenSource;
            _runTask = Task.Run(() =>
            {
                // The port is chosen already, so this is no port search: the connection check retries
                // after a communication or id error, and a timeout is a disconnect that ends the run
                // as NOT_CONNECT.
                var isPortSearch = false;
                try
                {
                    mainProc.Run(tokenSource, tokenSource.Token, ref isPortSearch);
                }
                catch (Exception)
                {
                    // MainProc has logged the error, shown it in OperationStatus and cancelled the run.
                }
                finally
                {
                    communicator.Dispose();
                }
            });
        }

        /// <summary>
        /// Makes sure the file save folder exists.
        /// </summary>
        public void CheckFileSaveFolder()
        {
            Directory.CreateDirectory(DefaultPaths.FileSaveFolder);
        }

        /// <summary>
        /// Cancels the run and waits until it has released the port.
        /// </summary>
        public void StopRun()
        {
            if (_tokenSource == null)
            {
                return;
            }

            _tokenSource.Cancel();
            _runTask.Wait();
        }

        /// <summary>
        /// Searches the ports while the port search dialog is shown (its abort cancels the search),
        /// then lets the user choose among the stations found.
        /// </summary>
        private void SelectPort()
        {
            var tokenSource = new CancellationTokenSource();
            var dialog = new PortSearchDialog(tokenSource.Cancel) { Owner = _owner };
            var devices = new List<ConnectDevice>();

            // The dialog's Closing handler never lets it close, so hiding it ends ShowDialog.
            Task.Run(() => SearchPorts(devices, tokenSource))
                .ContinueWith(task => dialog.Dispatcher.BeginInvoke(new Action(dialog.Hide)));
            dialog.ShowDialog();

            if (devices.Count == 0)
            {
                MessageBox.Show(Resources.NoStationFound);
                return;
            }

            var selection = new ConnectDeviceSelectionDialog(devices) { Owner = _owner };
            if (selection.ShowDialog() == true)
            {
                _portName = selection.SelectedDevice.PortName;
            }
        }

        /// <summary>
        /// Asks each serial port which station answers on it and keeps the stations this program drives.
        /// </summary>
        /// <param name="devices">Receives the stations found.</param>
        /// <param name="tokenSource">Cancels the search.</param>
        private void SearchPorts(List<ConnectDevice> devices, CancellationTokenSource tokenSource)
        {
            // The search library has a logger type of its own; it writes beside this program's log.
            var logger = new Integration.DeviceCommunicationLogger(Path.Combine(DefaultPaths.LogDirectory, "PortSearch.log"), _setting.LogLevel);
            foreach (var portName in SerialPort.GetPortNames())
            {
                if (tokenSource.IsCancellationRequested)
                {
                    break;
                }

                try
                {
                    using (var communicator = Integration.DeviceCommunicator.Create(logger, portName, Timeout))
                    {
                        var id = Integration.MainProc.Create(new Integration.FxCommunicator(communicator), logger).Run(tokenSource, tokenSource.Token);
                        if (id != null && id.EquipmentId == Integration.CodeDefinitions.SolderingStationApp.FX972.ToString())
                        {
                            devices.Add(new ConnectDevice(id.EquipmentId, portName, id.IndividualId));
                        }
                    }
                }
                catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
                {
                    // A port that cannot be opened is skipped.
                    _logger.Warn("Cannot open " + portName, e);
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
