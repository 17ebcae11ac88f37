/*
 * Holds the auto-calibration values the station reports and raises PropertyChanged on every
 * assignment, even when the value is unchanged. The measured temperature and offset are nullable,
 * and the leak voltage and tip earth resistance are strings, so a value not yet received is null
 * or empty. CheckAutoCalState derives the progress state from these fields alone.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using FX972_DeviceCommunication.CodeDefinitions;
using FX972_DeviceCommunication.Interface;

namespace FX972_DeviceCommunication.NotifyPropertyChanged
{
    /// <summary>
    /// Auto-calibration progress and results; the results stay null or empty until their step is
    /// reached.
    /// </summary>
    public class AutoCalibrationNotifyPropertyChanged: INotifyPropertyChanged, IAutoCalibration
    {
        #region 变量
        /// <summary>
        /// Starts at the enum's zero value until a caller or CheckAutoCalState assigns it.
        /// </summary>
        private AutoCalibrationProgressState _displayState;
        private string _displayTime;
        private string _result;
        /// <summary>
        /// Null means the value has not been reported yet. CheckAutoCalState tests HasValue, so a
        /// reported 0 counts as received.
        /// </summary>
        private int? _measurementTemp;
        private int? _offset;
        /// <summary>
        /// Null and empty both mean not received, because CheckAutoCalState uses
        /// string.IsNullOrEmpty.
        /// </summary>
        private string _leakVolt;
        private string _tipEarthRes;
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

        /// <summary>
        /// Sets DisplayState to the step the values already reported have reached; nothing is
        /// asked of the station.
        /// </summary>
        public void CheckAutoCalState()
        {
            // The checks run from the last step back, so the furthest value received decides the
            // state whatever the earlier ones hold. For example, MeasurementTemp 350 with Offset
            // null and both strings empty gives ChangeOffset. Setting Offset to 0 then moves the
            // state to FirstJudgmentDisplay.
            if (!string.IsNullOrEmpty(TipEarthRes))
            {
                DisplayState = AutoCalibrationProgressState.LastJudgmentDisplay;
            }
            else if (!string.IsNullOrEmpty(LeakVolt))
            {
                DisplayState = AutoCalibrationProgressState.TipEarthResReceiving;
            }
            else if (Offset.HasValue)
            {
                DisplayState = AutoCalibrationProgressState.FirstJudgmentDisplay;
            }
            else if (MeasurementTemp.HasValue)
            {
                DisplayState = AutoCalibrationProgressState.ChangeOffset;
            }
            else
            {
                // With nothing received, including after every value is cleared back to null or
                // empty, the state falls back to Startup. Each call assigns DisplayState, so
                // PropertyChanged fires even when the state is the same.
                DisplayState = AutoCalibrationProgressState.Startup;
            }
        }
        /// <summary>
        /// Handlers run synchronously on whichever thread assigns a property.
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
