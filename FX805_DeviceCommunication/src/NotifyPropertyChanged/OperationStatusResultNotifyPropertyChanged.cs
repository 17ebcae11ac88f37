/*
 * Holds the station's reported status and raises PropertyChanged whenever any part of it is set.
 * The status covers the operation state, the last error, the identity, the version text, the power
 * mode and the sensor temperature. Nothing here talks to the station: the three Set delegates
 * carry changes out and stay null until assigned. Reading a property returns only what was last
 * stored in it.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using FX805_DeviceCommunication.CodeDefinitions;
using FX805_DeviceCommunication.Interface;

namespace FX805_DeviceCommunication.NotifyPropertyChanged
{
    /// <summary>
    /// Station state, last error, identity and power mode; the setter delegates are handed in by
    /// MainProc.
    /// </summary>
    public class OperationStatusResultNotifyPropertyChanged : INotifyPropertyChanged, IOperationStatusResult
    {
        #region 变量
        private OperationStatusCode _operationStatus;
        private ErrorStatus _lastErrorStatus;
        private string _id;
        private string _stationVersionInfo;
        /// <summary>
        /// Separate from SystemParameterNotifyPropertyChanged.PowerMode; setting one does not
        /// change the other.
        /// </summary>
        private PowerMode _powerMode;
        /// <summary>
        /// Stored as a bare int; this class holds no TempUnit to say which scale the number is in.
        /// </summary>
        private int _sensorTemperature;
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

        public PowerMode PowerMode
        {
            get
            {
                return _powerMode;
            }
            set
            {
                _powerMode = value;
                OnPropertyChanged();
            }
        }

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

        /// <summary>
        /// Invoking an unassigned delegate throws NullReferenceException, so callers need a null
        /// check or the ?. form.
        /// </summary>
        public Action<string> SetIndividualId { get; set; }

        public Action<string> SetStationVersionInfo { get; set; }

        public Action<PowerMode> SetPowerMode { get; set; }
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Notices fire even when the new value equals the old one.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName]string propertyName = null) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        #endregion
    }
}
