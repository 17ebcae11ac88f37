/*
 * Holds the latest grip and tip readings as plain strings and raises PropertyChanged when any of
 * them is set. No parsing, trimming or range check happens here, so null or malformed text is kept
 * and passed on as given. AutoCalibrationNotifyPropertyChanged.CheckAutoCalState copies LeakVolt
 * and TipEarthResistance from an IModifyResult such as this one. It copies them only when it is
 * called, not in response to these notices.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using FX805_DeviceCommunication.Interface;

namespace FX805_DeviceCommunication.NotifyPropertyChanged
{
    /// <summary>
    /// Grip, tip and measured readings, kept as the strings they were given.
    /// </summary>
    public class ModifyResultNotifyPropertyChanged : INotifyPropertyChanged, IModifyResult
    {
        #region 变量
        private string _gripId;
        /// <summary>
        /// Kept as a string like the other readings, so any number it holds must be parsed by
        /// whoever reads it.
        /// </summary>
        private string _temperatureUpdateInterval;
        private string _tipType;
        private string _tipSerialNumber;
        /// <summary>
        /// Separate from AutoCalibrationNotifyPropertyChanged.MeasurementTemp, which is computed
        /// from the channel settings rather than copied from here.
        /// </summary>
        private string _measurementTemperature;
        private string _leakVolt;
        private string _tipEarthResistance;
        #endregion
        #region INotifyProperty实现
        public string GripId
        {
            get
            {
                return _gripId;
            }
            set
            {
                _gripId = value;
                OnPropertyChanged();
            }
        }

        public string TemperatureUpdateInterval
        {
            get
            {
                return _temperatureUpdateInterval;
            }
            set
            {
                _temperatureUpdateInterval = value;
                OnPropertyChanged();
            }
        }

        public string TipType
        {
            get
            {
                return _tipType;
            }
            set
            {
                _tipType = value;
                OnPropertyChanged();
            }
        }

        public string TipSerialNumber
        {
            get
            {
                return _tipSerialNumber;
            }
            set
            {
                _tipSerialNumber = value;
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
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raised on every set, even when the value is unchanged; nothing happens when there is no
        /// subscriber.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName]string propertyName = null) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        #endregion
    }
}
