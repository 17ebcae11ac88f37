/*
 * Holds the station's system settings and raises PropertyChanged on every set. The settings cover
 * sleep, auto shut-off, alarms, power mode, lock options, password and unit. Sending values and
 * reading or writing files go through delegates assigned from outside, each of which is handed
 * this object as ISystemParameter. OutPutParameter names the properties that go to the file. The
 * Min/Max properties give ranges that the setters do not enforce: the temperature limits are
 * worked out from TempUnit on each read, while the time limits are fixed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using FX805_DeviceCommunication.CodeDefinitions;
using FX805_DeviceCommunication.Interface;

namespace FX805_DeviceCommunication.NotifyPropertyChanged
{
    /// <summary>
    /// System settings as the station's system file holds them; the temperature limits follow
    /// TempUnit.
    /// </summary>
    public class SystemParameterNotifyPropertyChanged : INotifyPropertyChanged, ISystemParameter
    {
        #region 变量
        private bool _isSleepEnabled;
        private int _sleepActiveTime;
        private int _sleepTemp;
        private bool _isAutoShutOffEnabled;
        private int _autoShutOffActiveTime;
        private bool _isErrorAlarmEnabled;
        private bool _isReadyAlarmEnabled;
        private int _lowTempAlarm;
        /// <summary>
        /// PowerMode and PowerModeIsPower are separate fields; setting one leaves the other as it
        /// was.
        /// </summary>
        private PowerMode _powerMode;
        private bool _powerModeIsPower;
        private LockStatus _passwordLock;
        /// <summary>
        /// The three PartialLock flags are stored beside PasswordLock, but nothing in this class
        /// ties them to its value.
        /// </summary>
        private bool _offsetLockOnPartialLock;
        private bool _presetSelectLockOnPartialLock;
        private bool _tempSetLockOnPartialLock;
        /// <summary>
        /// Password and IsPasswordSet are independent: storing a password does not change
        /// IsPasswordSet.
        /// </summary>
        private string _password;
        private bool _isPasswordSet;
        /// <summary>
        /// Changing the unit does not convert SleepTemp or LowTempAlarm; they keep their numbers
        /// while their limits switch.
        /// </summary>
        private TempUnit _tempUnit;
        #endregion
        #region INotifyProperty实现
        public bool IsSleepEnabled
        {
            get
            {
                return _isSleepEnabled;
            }
            set
            {
                _isSleepEnabled = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The setter accepts any int; a value outside 1 to 29 is stored and notified like any
        /// other.
        /// </summary>
        public int SleepActiveTime
        {
            get
            {
                return _sleepActiveTime;
            }
            set
            {
                _sleepActiveTime = value;
                OnPropertyChanged();
            }
        }

        public int SleepTemp
        {
            get
            {
                return _sleepTemp;
            }
            set
            {
                _sleepTemp = value;
                OnPropertyChanged();
            }
        }

        public bool IsAutoShutOffEnabled
        {
            get
            {
                return _isAutoShutOffEnabled;
            }
            set
            {
                _isAutoShutOffEnabled = value;
                OnPropertyChanged();
            }
        }

        public int AutoShutOffActiveTime
        {
            get
            {
                return _autoShutOffActiveTime;
            }
            set
            {
                _autoShutOffActiveTime = value;
                OnPropertyChanged();
            }
        }

        public bool IsErrorAlarmEnabled
        {
            get
            {
                return _isErrorAlarmEnabled;
            }
            set
            {
                _isErrorAlarmEnabled = value;
                OnPropertyChanged();
            }
        }

        public bool IsReadyAlarmEnabled
        {
            get
            {
                return _isReadyAlarmEnabled;
            }
            set
            {
                _isReadyAlarmEnabled = value;
                OnPropertyChanged();
            }
        }

        public int LowTempAlarm
        {
            get
            {
                return _lowTempAlarm;
            }
            set
            {
                _lowTempAlarm = value;
                OnPropertyChanged();
            }
        }

        public PowerMode PowerMode
        {
            get
            {
                return _powerMode;
            }
            set
            {
                _powerMode = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Of the value properties, only this one and IsPasswordSet have no OutPutParameter entry.
        /// </summary>
        public bool PowerModeIsPower
        {
            get
            {
                return _powerModeIsPower;
            }
            set
            {
                _powerModeIsPower = value;
                OnPropertyChanged();
            }
        }

        public LockStatus PasswordLock
        {
            get
            {
                return _passwordLock;
            }
            set
            {
                _passwordLock = value;
                OnPropertyChanged();
            }
        }

        public bool OffsetLockOnPartialLock
        {
            get
            {
                return _offsetLockOnPartialLock;
            }
            set
            {
                _offsetLockOnPartialLock = value;
                OnPropertyChanged();
            }
        }

        public bool PresetSelectLockOnPartialLock
        {
            get
            {
                return _presetSelectLockOnPartialLock;
            }
            set
            {
                _presetSelectLockOnPartialLock = value;
                OnPropertyChanged();
            }
        }

        public bool TempSetLockOnPartialLock
        {
            get
            {
                return _tempSetLockOnPartialLock;
            }
            set
            {
                _tempSetLockOnPartialLock = value;
                OnPropertyChanged();
            }
        }

        public string Password
        {
            get
            {
                return _password;
            }
            set
            {
                _password = value;
                OnPropertyChanged();
            }
        }

        public bool IsPasswordSet
        {
            get
            {
                return _isPasswordSet;
            }
            set
            {
                _isPasswordSet = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Its notice names only TempUnit; the limit properties below raise none, so a bound view
        /// shows new limits only when it reads them again.
        /// </summary>
        public TempUnit TempUnit
        {
            get
            {
                return _tempUnit;
            }
            set
            {
                _tempUnit = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// This and the following delegates are null until assigned, and invoking an unset one
        /// throws NullReferenceException.
        /// </summary>
        public Action<ISystemParameter> SetSystemParameter { get; set; }

        public Action<ISystemParameter, string> ReadParameterFile { get; set; }

        public Action<ISystemParameter> SetTempMode { get; set; }

        public Func<ISystemParameter, string, string> WriteParameterFile { get; set; }

        public Func<ISystemParameter, string, string> WriteParameterSaveFile { get; set; }

        /// <summary>
        /// Each property name maps to the key of the same text in the system file.
        /// </summary>
        public Dictionary<string, string> OutPutParameter { get; } = new Dictionary<string, string>
            {
                { "IsSleepEnabled", "IsSleepEnabled" },
                { "SleepActiveTime", "SleepActiveTime" },
                { "SleepTemp", "SleepTemp" },
                { "IsAutoShutOffEnabled", "IsAutoShutOffEnabled" },
                { "AutoShutOffActiveTime", "AutoShutOffActiveTime" },
                { "IsErrorAlarmEnabled", "IsErrorAlarmEnabled" },
                { "IsReadyAlarmEnabled", "IsReadyAlarmEnabled" },
                { "LowTempAlarm", "LowTempAlarm" },
                { "PowerMode", "PowerMode" },
                { "PasswordLock", "PasswordLock" },
                { "OffsetLockOnPartialLock", "OffsetLockOnPartialLock" },
                { "PresetSelectLockOnPartialLock", "PresetSelectLockOnPartialLock" },
                { "TempSetLockOnPartialLock", "TempSetLockOnPartialLock" },
                { "Password", "Password" },
                { "TempUnit", "TempUnit" },
            };

        /// <summary>
        /// The time limits are those FileResultConverter accepts when it reads the system file.
        /// </summary>
        public int SleepActiveTimeMin => 1;

        /// <summary>
        /// The sleep range of 1 to 29 ends just below the auto shut-off range of 30 to 60, so the
        /// two ranges share no value.
        /// </summary>
        public int SleepActiveTimeMax => 29;

        /// <summary>
        /// Example: 200 × 9/5 + 32 = 392 and 300 × 9/5 + 32 = 572. The minimum equals the channel's
        /// SettingTempMin of 200 or 392.
        /// </summary>
        public int SleepTempMin => TempUnit == TempUnit.F ? 392 : 200;

        public int SleepTempMax => TempUnit == TempUnit.F ? 572 : 300;

        public int AutoShutOffActiveTimeMin => 30;

        public int AutoShutOffActiveTimeMax => 60;

        /// <summary>
        /// Same conversion as the sleep limits: 30 becomes 86 and 150 becomes 302. Any TempUnit
        /// other than F gets the 30 to 150 range.
        /// </summary>
        public int LowTempAlarmMin => TempUnit == TempUnit.F ? 86 : 30;

        public int LowTempAlarmMax => TempUnit == TempUnit.F ? 302 : 150;
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName gives the setter's name; with no subscriber nothing is raised.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName]string propertyName = null) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        #endregion
    }
}
