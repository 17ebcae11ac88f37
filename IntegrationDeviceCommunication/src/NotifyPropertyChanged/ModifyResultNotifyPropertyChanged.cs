/*
 * Holds five values as observable text properties, so a bound view or other listener learns of
 * each change. Every setter stores the new value and then raises PropertyChanged through
 * OnPropertyChanged, which takes the property name from its caller.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using IntegrationDeviceCommunication.Interface;

namespace IntegrationDeviceCommunication.NotifyPropertyChanged
{
    public class ModifyResultNotifyPropertyChanged: INotifyPropertyChanged, IModifyResult
    {
        #region 变量
        /// <summary>
        /// Backing fields stay null until their setter runs, and values are kept as text with no
        /// parsing or range check.
        /// </summary>
        private string _gripId;
        private string _temperatureUpdateInterval;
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
                // Fires on every assignment, even when the new value equals the old one, and only
                // after the field is updated, so handlers read the new value.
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
        /// The null-conditional call skips raising when no handler is attached, and
        /// CallerMemberName supplies the setter's property name, for example GripId.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName]string propertyName = null) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        #endregion
    }
}
