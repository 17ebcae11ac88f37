/*
 * Stores the values from one modify result for both channels: per-channel operation status, grip
 * id and temperature update interval, plus MeasurementTemperature, MeasureChannel, LeakVolt and
 * TipEarthResistance. Every setter stores its value and then raises PropertyChanged under its own
 * property name, so bound views refresh one property at a time. No setter compares the old and new
 * values, so assigning the same value again still raises the event.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using FX972_DeviceCommunication.CodeDefinitions;
using FX972_DeviceCommunication.Interface;

namespace FX972_DeviceCommunication.NotifyPropertyChanged
{
    /// <summary>
    /// The values a change notice brought, kept as given, with no parsing or range checks.
    /// </summary>
    public class ModifyResultNotifyPropertyChanged: INotifyPropertyChanged, IModifyResult
    {
        #region 变量
        /// <summary>
        /// Until a setter runs, the two status fields and _measureChannel hold their enum's zero
        /// value and every string field is null, so readers of a fresh instance must allow for null
        /// strings.
        /// </summary>
        private ChannelOperationStatusCode _channel1OperationStatus;
        private ChannelOperationStatusCode _channel2OperationStatus;
        private string _channel1GripId;
        private string _channel2GripId;
        private string _channel1TemperatureUpdateInterval;
        private string _channel2TemperatureUpdateInterval;
        /// <summary>
        /// The measured values are strings, so any numeric comparison or formatting falls to the
        /// reader, and an empty or non-numeric string is stored and announced like any other.
        /// </summary>
        private string _measurementTemperature;
        private ChannelStatus _measureChannel;
        private string _leakVolt;
        private string _tipEarthResistance;
        #endregion
        #region INotifyProperty实现
        public ChannelOperationStatusCode Channel1OperationStatus
        {
            get
            {
                return _channel1OperationStatus;
            }
            set
            {
                _channel1OperationStatus = value;
                // The field is written before the event is raised, so a handler that reads
                // Channel1OperationStatus during the notification already sees the new value;
                // every other setter here keeps the same order.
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

        public string MeasurementTemperature
        {
            get
            {
                return _measurementTemperature;
            }
            set
            {
                _measurementTemperature = value;
                OnPropertyChanged();
            }
        }

        public ChannelStatus MeasureChannel
        {
            get
            {
                return _measureChannel;
            }
            set
            {
                _measureChannel = value;
                OnPropertyChanged();
            }
        }

        public string LeakVolt
        {
            get
            {
                return _leakVolt;
            }
            set
            {
                _leakVolt = value;
                OnPropertyChanged();
            }
        }

        public string TipEarthResistance
        {
            get
            {
                return _tipEarthResistance;
            }
            set
            {
                _tipEarthResistance = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// This stays null until someone subscribes, and OnPropertyChanged uses a null-conditional
        /// call, so raising it with no subscribers does nothing; handlers run synchronously on the
        /// thread that called the setter.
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
