using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using FX305_DeviceCommunication.CodeDefinitions;
using FX305_DeviceCommunication.Interface;

namespace FX305_DeviceCommunication.NotifyPropertyChanged
{
    /// <summary>
    /// Auto-calibration progress. CheckAutoCalState sends no command: it takes the values the station
    /// has already reported to the other model objects given in OperationStatus, ChannelParameter and
    /// ModifyResult (a source left null is skipped).
    /// </summary>
    public class AutoCalibrationNotifyPropertyChanged: INotifyPropertyChanged, IAutoCalibration
    {
        #region 变量
        private AutoCalibrationProgressState _displayState;
        private string _displayTime;
        private string _result;
        private int? _measurementTemp;
        private int? _offset;
        private string _leakVolt;
        private string _tipEarthRes;
        #endregion
        #region 来源
        public IOperationStatusResult OperationStatus { get; set; }
        public IChannelParameter ChannelParameter { get; set; }
        public IModifyResult ModifyResult { get; set; }
        #endregion
        #region INotifyProperty实现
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
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName fills in the name of the calling property, so each setter can call this
        /// with no argument and listeners receive names such as "DisplayState". The null-conditional
        /// call does nothing when no handler is attached.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName]string propertyName = null) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        #endregion

        /// <summary>
        /// Takes the measured temperature, leak voltage and tip-earth resistance of the last change
        /// notices, the offset of the channel file, and the state from the channel status: the leak
        /// and resistance steps and the end of calibration as the station reports them, otherwise
        /// waiting for a measured temperature until one has arrived and judging it after.
        /// </summary>
        public void CheckAutoCalState()
        {
            if (ModifyResult != null)
            {
                MeasurementTemp = int.TryParse(ModifyResult.MeasurementTemperature, out var temp) ? temp : (int?)null;
                LeakVolt = ModifyResult.LeakVolt;
                TipEarthRes = ModifyResult.TipEarthResistance;
            }
            if (ChannelParameter != null)
            {
                Offset = ChannelParameter.TempOffset;
            }

            switch (OperationStatus?.ChannelStatus)
            {
                case ChannelStatusCode.LEAK_VOLT:
                    DisplayState = AutoCalibrationProgressState.LeakVoltReceiving;
                    break;
                case ChannelStatusCode.TIP_EARTH_RES:
                    DisplayState = AutoCalibrationProgressState.TipEarthResReceiving;
                    break;
                case ChannelStatusCode.AUTO_CAL_COMP:
                    DisplayState = AutoCalibrationProgressState.LastJudgmentDisplay;
                    break;
                default:
                    DisplayState = MeasurementTemp == null ? AutoCalibrationProgressState.TempReceiving : AutoCalibrationProgressState.FirstJudgmentDisplay;
                    break;
            }
            DisplayTime = DateTime.Now.ToString("HH:mm:ss");
        }
    }
}
