/*
 * Keeps the sensor temperature list as a bindable property that starts as an empty list rather
 * than null, so it can be iterated before the first update.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using FX805_DeviceCommunication.Interface;

namespace FX805_DeviceCommunication.NotifyPropertyChanged
{
    /// <summary>
    /// Holds the sensor temperature list the poll last read, as the strings the station sent.
    /// </summary>
    public class SensorTemperatureNotifyPropertyChanged : INotifyPropertyChanged, ISensorTemperature
    {
        #region 变量
        private List<string> _temperatureList = new List<string>();
        #endregion
        #region INotifyProperty实现
        public List<string> TemperatureList
        {
            get
            {
                return _temperatureList;
            }
            // Only replacing the whole list raises PropertyChanged; Add, Remove or Clear on the
            // current list raise nothing. A null value is accepted and stored.
            set
            {
                _temperatureList = value;
                OnPropertyChanged();
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged([CallerMemberName]string propertyName = null) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        #endregion
    }
}
