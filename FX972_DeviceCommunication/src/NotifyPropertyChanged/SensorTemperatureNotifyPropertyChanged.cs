using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using FX972_DeviceCommunication.Interface;

namespace FX972_DeviceCommunication.NotifyPropertyChanged
{
    /// <summary>
    /// Holds the last temperature lists of both channels' sensors as the station sent them; each
    /// list is replaced whole on every read.
    /// </summary>
    public class SensorTemperatureNotifyPropertyChanged: INotifyPropertyChanged, ISensorTemperature
    {
        #region 变量
        private List<string> _temperatureList;
        private List<string> _sensor2TempList;
        private List<string> _channel2TemperatureList;
        private List<string> _sensor2Channel2TemperatureList;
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

        public List<string> Sensor2TempList
        {
            get
            {
                return _sensor2TempList;
            }
            set
            {
                _sensor2TempList = value;
                OnPropertyChanged();
            }
        }

        public List<string> Channel2TemperatureList
        {
            get
            {
                return _channel2TemperatureList;
            }
            set
            {
                _channel2TemperatureList = value;
                OnPropertyChanged();
            }
        }

        public List<string> Sensor2Channel2TemperatureList
        {
            get
            {
                return _sensor2Channel2TemperatureList;
            }
            set
            {
                _sensor2Channel2TemperatureList = value;
                OnPropertyChanged();
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName fills in the name of the calling property, so each setter can call this
        /// with no argument.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName]string propertyName = null) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        #endregion
    }
}
