/*
 * Collects auto-calibration readings for a view that binds to them through PropertyChanged. A
 * caller assigns ChannelParameter and ModifyResult, then calls CheckAutoCalState, which copies
 * values from those two objects into this object's properties. Each copy goes through a setter, so
 * each raises its own change notice. DisplayState, DisplayTime and Result are set only from
 * outside; CheckAutoCalState does not touch them.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using FX805_DeviceCommunication.CodeDefinitions;
using FX805_DeviceCommunication.Interface;

namespace FX805_DeviceCommunication.NotifyPropertyChanged
{
    /// <summary>
    /// Auto-calibration values for display. CheckAutoCalState sends no command: it takes the values
    /// the station has already reported to the model objects given in ChannelParameter and
    /// ModifyResult (a source left null is skipped).
    /// </summary>
    public class AutoCalibrationNotifyPropertyChanged : INotifyPropertyChanged, IAutoCalibration
    {
        #region 变量
        private AutoCalibrationProgressState _displayState;
        private string _displayTime;
        private string _result;
        /// <summary>
        /// Stays null until CheckAutoCalState runs with a non-null ChannelParameter; the int values
        /// read there convert implicitly to int?.
        /// </summary>
        private int? _measurementTemp;
        private int? _offset;
        private string _leakVolt;
        private string _tipEarthRes;
        #endregion
        #region 来源
        /// <summary>
        /// Read only when CheckAutoCalState runs, so later changes on the source objects are not
        /// copied here until the next call.
        /// </summary>
        public IChannelParameter ChannelParameter { get; set; }
        public IModifyResult ModifyResult { get; set; }
        #endregion
        #region INotifyProperty实现
        /// <summary>
        /// Like every setter in this class, this one stores the value and raises PropertyChanged
        /// even when the value is unchanged.
        /// </summary>
        public AutoCalibrationProgressState DisplayState
        {
            get
            {
                return _displayState;
            }
            set
            {
                _displayState = value;
                OnPropertyChanged();
            }
        }

        public string DisplayTime
        {
            get
            {
                return _displayTime;
            }
            set
            {
                _displayTime = value;
                OnPropertyChanged();
            }
        }

        public string Result
        {
            get
            {
                return _result;
            }
            set
            {
                _result = value;
                OnPropertyChanged();
            }
        }

        public int? MeasurementTemp
        {
            get
            {
                return _measurementTemp;
            }
            set
            {
                _measurementTemp = value;
                OnPropertyChanged();
            }
        }

        public int? Offset
        {
            get
            {
                return _offset;
            }
            set
            {
                _offset = value;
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

        public string TipEarthRes
        {
            get
            {
                return _tipEarthRes;
            }
            set
            {
                _tipEarthRes = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Takes the offset of the channel file, the tip temperature as the setting temperature less
        /// that offset, and the leak voltage and tip-earth resistance of the last change notices.
        /// </summary>
        public void CheckAutoCalState()
        {
            if (ChannelParameter != null)
            {
                // Offset is set before MeasurementTemp, so listeners get two separate notices.
                // Example: SettingTemp 350 and TempOffset 10 give Offset 10 and MeasurementTemp
                // 340; with TempOffset -5 the result is 355.
                Offset = ChannelParameter.TempOffset;
                MeasurementTemp = ChannelParameter.SettingTemp - ChannelParameter.TempOffset;
            }
            if (ModifyResult != null)
            {
                // Both values are copied as strings with no parsing, so null or malformed text
                // passes straight through.
                LeakVolt = ModifyResult.LeakVolt;
                TipEarthRes = ModifyResult.TipEarthResistance;
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName supplies the calling property's name, so setters pass no literal; with
        /// no subscriber the null-conditional call does nothing.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName]string propertyName = null) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        #endregion
    }
}
