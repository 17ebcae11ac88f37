using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using FX305_DeviceCommunication.Interface;

namespace FX305_DeviceCommunication.NotifyPropertyChanged
{
    /// <summary>
    /// The readings are kept as the strings the station sent; MainProc keeps the previous values
    /// when a reply carries none.
    /// </summary>
    public class SensorTemperatureNotifyPropertyChanged: INotifyPropertyChanged, ISensorTemperature
    {
        #region 变量
        private List<string> _temperatureList;
        private string _displayTemperature;
        #endregion
        #region INotifyProperty实现
        public List<string> TemperatureList
        {
            get
            {
                return _temperatureList;
            }
            set
            {
                _temperatureList = value;
                OnPropertyChanged();
            }
        }

        public string DisplayTemperature
        {
            get
            {
                return _displayTemperature;
            }
            set
            {
                _displayTemperature = value;
                OnPropertyChanged();
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName fills in the name of the calling property, so each setter can call this
        /// with no argument and listeners receive names such as "DisplayTemperature". The null-conditional
        /// call does nothing when no handler is attached.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName]string propertyName = null) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        #endregion
    }
}
