/*
 * Holds the station's operation, channel and last error status, its Id and version text, two
 * temperatures, the temperature unit and the heater operation time, and implements
 * IOperationStatusResult. Each property setter stores its value and then raises PropertyChanged
 * with its own name, even when the value is unchanged. The two Action<string> properties are plain
 * auto-properties that carry callbacks alongside the data.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using FX305_DeviceCommunication.CodeDefinitions;
using FX305_DeviceCommunication.Interface;

namespace FX305_DeviceCommunication.NotifyPropertyChanged
{
    /// <summary>
    /// Station state as MainProc reports it. MainProc sets SetIndividualId; the delegates raise no
    /// change notice.
    /// </summary>
    public class OperationStatusResultNotifyPropertyChanged: INotifyPropertyChanged, IOperationStatusResult
    {
        #region 变量
        /// <summary>
        /// Enum fields start at their zero value and string fields at null until a setter runs, so
        /// a listener that reads before the first update sees those defaults.
        /// </summary>
        private OperationStatusCode _operationStatus;
        private ErrorStatus _lastErrorStatus;
        private ChannelStatusCode _channelStatus;
        private string _id;
        private string _stationVersionInfo;
        private int _sensorTemperature;
        private int _settingTemperature;
        private TempUnit _tempUnit;
        private int _heaterOperationTime;
        #endregion
        #region 委托
        /// <summary>
        /// An unassigned delegate is null, so code that invokes it must check first or it throws
        /// NullReferenceException; assigning a new delegate replaces the old one rather than adding
        /// to it.
        /// </summary>
        public Action<string> SetStationVersionInfo { get; set; }
        public Action<string> SetIndividualId { get; set; }
        #endregion
        #region INotifyProperty实现
        public OperationStatusCode OperationStatus
        {
            get
            {
                return _operationStatus;
            }
            set
            {
                _operationStatus = value;
                // Raised after the field is stored, so a handler that reads OperationStatus sees
                // the new value.
                OnPropertyChanged();
            }
        }

        public ErrorStatus LastErrorStatus
        {
            get
            {
                return _lastErrorStatus;
            }
            set
            {
                _lastErrorStatus = value;
                OnPropertyChanged();
            }
        }

        public ChannelStatusCode ChannelStatus
        {
            get
            {
                return _channelStatus;
            }
            set
            {
                _channelStatus = value;
                OnPropertyChanged();
            }
        }

        public string Id
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
                OnPropertyChanged();
            }
        }

        public string StationVersionInfo
        {
            get
            {
                return _stationVersionInfo;
            }
            set
            {
                _stationVersionInfo = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// SensorTemperature and SettingTemperature are stored without any range check, so any int,
        /// including a negative one, is accepted and announced.
        /// </summary>
        public int SensorTemperature
        {
            get
            {
                return _sensorTemperature;
            }
            set
            {
                _sensorTemperature = value;
                OnPropertyChanged();
            }
        }

        public int SettingTemperature
        {
            get
            {
                return _settingTemperature;
            }
            set
            {
                _settingTemperature = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The property has the same name as its enum type; C# resolves TempUnit inside this class
        /// to the one that fits each use, so both the type and the property compile here.
        /// </summary>
        public TempUnit TempUnit
        {
            get
            {
                return _tempUnit;
            }
            set
            {
                _tempUnit = value;
                OnPropertyChanged();
            }
        }

        public int HeaterOperationTime
        {
            get
            {
                return _heaterOperationTime;
            }
            set
            {
                _heaterOperationTime = value;
                OnPropertyChanged();
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName fills in the name of the calling property, so each setter can call this
        /// with no argument and listeners receive names such as "Id". The null-conditional
        /// call does nothing when no handler is attached.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName]string propertyName = null) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        #endregion
    }
}
