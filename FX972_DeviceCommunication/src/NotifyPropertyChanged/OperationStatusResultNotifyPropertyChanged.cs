/*
 * Stores a station status snapshot: overall OperationStatus, per-channel operation and error
 * statuses, LastErrorStatus, Id, StationVersionInfo, and per-channel grip id, temperature update
 * interval and sensor temperature. Each setter stores its value and raises PropertyChanged under
 * its own name. The grip id setters also raise it for the matching Channel1GripSensor or
 * Channel2GripSensor, which have no setter or field and are computed from the grip id on every
 * read. SetIndividualId and SetStationVersionInfo are delegate slots that stay null until assigned
 * from outside; nothing in this class invokes them.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using FX972_DeviceCommunication.CodeDefinitions;
using FX972_DeviceCommunication.Interface;

namespace FX972_DeviceCommunication.NotifyPropertyChanged
{
    /// <summary>
    /// Station and per-channel state; each grip sensor count follows its channel's grip id.
    /// </summary>
    public class OperationStatusResultNotifyPropertyChanged: INotifyPropertyChanged, IOperationStatusResult
    {
        #region 变量
        private OperationStatusCode _operationStatus;
        private ChannelOperationStatusCode _channel1OperationStatus;
        private ChannelOperationStatusCode _channel2OperationStatus;
        /// <summary>
        /// LastErrorStatus is a field of its own, apart from the two per-channel error statuses;
        /// setting any one of the three leaves the other two unchanged.
        /// </summary>
        private ErrorStatus _lastErrorStatus;
        private ErrorStatus _channel1ErrorStatus;
        private ErrorStatus _channel2ErrorStatus;
        private string _id;
        private string _stationVersionInfo;
        private string _channel1GripId;
        private string _channel2GripId;
        private string _channel1TemperatureUpdateInterval;
        private string _channel2TemperatureUpdateInterval;
        /// <summary>
        /// Sensor temperatures are ints, unlike the string fields, so they start at 0 rather than
        /// null; a reading of 0 and a value that was never set look the same.
        /// </summary>
        private int _channel1SensorTemperature;
        private int _channel2SensorTemperature;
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

        public ChannelOperationStatusCode Channel1OperationStatus
        {
            get
            {
                return _channel1OperationStatus;
            }
            set
            {
                _channel1OperationStatus = value;
                OnPropertyChanged();
            }
        }

        public ChannelOperationStatusCode Channel2OperationStatus
        {
            get
            {
                return _channel2OperationStatus;
            }
            set
            {
                _channel2OperationStatus = value;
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

        public ErrorStatus Channel1ErrorStatus
        {
            get
            {
                return _channel1ErrorStatus;
            }
            set
            {
                _channel1ErrorStatus = value;
                OnPropertyChanged();
            }
        }

        public ErrorStatus Channel2ErrorStatus
        {
            get
            {
                return _channel2ErrorStatus;
            }
            set
            {
                _channel2ErrorStatus = value;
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

        public string Channel1GripId
        {
            get
            {
                return _channel1GripId;
            }
            set
            {
                _channel1GripId = value;
                OnPropertyChanged();
                // The grip sensor count has no backing field and no setter, so without this second
                // notification a binding to Channel1GripSensor would keep showing the count for
                // the old grip id. It is raised after the field is written, so its getter already
                // returns the new count; for example, changing the id from "NO_GRIP" to any
                // non-blank id turns 0 into 1.
                OnPropertyChanged(nameof(Channel1GripSensor));
            }
        }

        public string Channel2GripId
        {
            get
            {
                return _channel2GripId;
            }
            set
            {
                _channel2GripId = value;
                OnPropertyChanged();
                // Same pairing for channel 2: the Channel2GripSensor notice follows the field
                // write, so its getter sees the new id.
                OnPropertyChanged(nameof(Channel2GripSensor));
            }
        }

        public string Channel1TemperatureUpdateInterval
        {
            get
            {
                return _channel1TemperatureUpdateInterval;
            }
            set
            {
                _channel1TemperatureUpdateInterval = value;
                OnPropertyChanged();
            }
        }

        public string Channel2TemperatureUpdateInterval
        {
            get
            {
                return _channel2TemperatureUpdateInterval;
            }
            set
            {
                _channel2TemperatureUpdateInterval = value;
                OnPropertyChanged();
            }
        }

        public int Channel1SensorTemperature
        {
            get
            {
                return _channel1SensorTemperature;
            }
            set
            {
                _channel1SensorTemperature = value;
                OnPropertyChanged();
            }
        }

        public int Channel2SensorTemperature
        {
            get
            {
                return _channel2SensorTemperature;
            }
            set
            {
                _channel2SensorTemperature = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Number of sensors the channel's grip has, derived from its grip id: 0 while the channel
        /// has no grip (no id yet, or the "NO_GRIP" placeholder), otherwise 1.
        /// </summary>
        public int Channel1GripSensor
        {
            get
            {
                // Computed from the current field on each read rather than cached, so it cannot
                // lag behind _channel1GripId.
                return GetGripSensor(_channel1GripId);
            }
        }

        public int Channel2GripSensor
        {
            get
            {
                // Applies the same rule to _channel2GripId.
                return GetGripSensor(_channel2GripId);
            }
        }

        /// <summary>
        /// Null until assigned; calling it directly before then throws NullReferenceException, so
        /// callers should assign it first or use ?.Invoke.
        /// </summary>
        public Action<string> SetIndividualId { get; set; }

        public Action<string> SetStationVersionInfo { get; set; }

        private static int GetGripSensor(string gripId)
        {
            // The placeholder test is an exact, case-sensitive match: null, "" and "   " give 0,
            // and so does "NO_GRIP", but "no_grip" or " NO_GRIP" with a leading space give 1.
            return string.IsNullOrWhiteSpace(gripId) || gripId == "NO_GRIP" ? 0 : 1;
        }
        /// <summary>
        /// With no subscribers the event is null and the null-conditional call in OnPropertyChanged
        /// does nothing; handlers run synchronously inside the setter that raised them.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName fills in the name of the calling property, so each setter can call this
        /// with no argument.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName]string propertyName = null) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        #endregion
    }
}
