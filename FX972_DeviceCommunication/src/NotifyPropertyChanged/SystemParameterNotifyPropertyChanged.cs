/*
 * Stores station settings together with channel state and some flags. Each setter stores its value
 * and raises PropertyChanged under its own name; none validates or clamps its input, and none
 * updates a related property. Six delegate slots, SetSystemParameter through
 * WriteParameterSaveFile, stay null until assigned from outside, and this class never calls them.
 * OutPutParameter lists fourteen settings by name and leaves out IsPasswordSet, IsActiveChannel1,
 * IsActiveChannel2, SelectChannel and IsActiveChannelChanged; ToDictionary would throw
 * ArgumentException at construction if a name were listed twice. The Min and Max properties give
 * the allowed ranges, and the alarm range follows TempUnit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using FX972_DeviceCommunication.CodeDefinitions;
using FX972_DeviceCommunication.Interface;

namespace FX972_DeviceCommunication.NotifyPropertyChanged
{
    /// <summary>
    /// Station-wide settings as the station's Sys file holds them, plus the active and selected
    /// channel from its id.
    /// </summary>
    public class SystemParameterNotifyPropertyChanged: INotifyPropertyChanged, ISystemParameter
    {
        #region 变量
        private bool _isSleepEnabled;
        private bool _isAutoShutOffEnabled;
        private int _autoShutOffActiveTime;
        private bool _isErrorAlarmEnabled;
        private bool _isReadyAlarmEnabled;
        private int _lowTempAlarm;
        private LockStatus _passwordLock;
        private bool _offsetLockOnPartialLock;
        private bool _presetSelectLockOnPartialLock;
        private bool _tempSetLockOnPartialLock;
        private string _password;
        private bool _isPasswordSet;
        private TempUnit _tempUnit;
        private string _activeChannel;
        private bool _isActiveChannel1;
        private bool _isActiveChannel2;
        private ChannelStatus _selectChannel;
        private bool _autoChannelChange;
        private bool _isActiveChannelChanged;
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
            // The setter takes any int and does not clamp to
            // AutoShutOffActiveTimeMin..AutoShutOffActiveTimeMax (30..60), so a value such as 90,
            // or a negative one, is stored and announced as given.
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
            // This setter does not clamp either: with TempUnit C, a value of 20 is kept even
            // though LowTempAlarmMin is 30.
            set
            {
                _lowTempAlarm = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// PasswordLock and the three OnPartialLock flags are stored independently; setting
        /// PasswordLock neither changes nor resets any of the flags.
        /// </summary>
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

        /// <summary>
        /// IsPasswordSet is not derived from Password; setting Password to null or to a new string
        /// leaves this flag as it was, so whoever sets one must keep the other in step.
        /// </summary>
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

        public TempUnit TempUnit
        {
            get
            {
                return _tempUnit;
            }
            // Changing TempUnit raises only TempUnit. LowTempAlarm is not converted, and no notice
            // goes out for LowTempAlarmMin or LowTempAlarmMax, so a listener that shows the range
            // must re-read both itself when it sees TempUnit change.
            set
            {
                _tempUnit = value;
                OnPropertyChanged();
            }
        }

        public string ActiveChannel
        {
            get
            {
                return _activeChannel;
            }
            // ActiveChannel, IsActiveChannel1 and IsActiveChannel2 are three separate fields;
            // setting the string sets neither flag, so both flags can be true, or both false,
            // whatever ActiveChannel holds.
            set
            {
                _activeChannel = value;
                OnPropertyChanged();
            }
        }

        public bool IsActiveChannel1
        {
            get
            {
                return _isActiveChannel1;
            }
            set
            {
                _isActiveChannel1 = value;
                OnPropertyChanged();
            }
        }

        public bool IsActiveChannel2
        {
            get
            {
                return _isActiveChannel2;
            }
            set
            {
                _isActiveChannel2 = value;
                OnPropertyChanged();
            }
        }

        public ChannelStatus SelectChannel
        {
            get
            {
                return _selectChannel;
            }
            // SelectChannel is a ChannelStatus value of its own, independent of ActiveChannel and
            // of AutoChannelChange.
            set
            {
                _selectChannel = value;
                OnPropertyChanged();
            }
        }

        public bool AutoChannelChange
        {
            get
            {
                return _autoChannelChange;
            }
            set
            {
                _autoChannelChange = value;
                OnPropertyChanged();
            }
        }

        public bool IsActiveChannelChanged
        {
            get
            {
                return _isActiveChannelChanged;
            }
            // A plain flag: nothing in this class sets or clears it, so it keeps its value until
            // some caller assigns a new one.
            set
            {
                _isActiveChannelChanged = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Each delegate takes the settings object as its first argument rather than closing over
        /// this, so one assigned delegate can be used with any ISystemParameter instance; calling
        /// one before it is assigned throws NullReferenceException.
        /// </summary>
        public Action<ISystemParameter> SetSystemParameter { get; set; }

        public Action<ISystemParameter> SetActiveChannel { get; set; }

        /// <summary>
        /// Unlike the Set delegates, ReadParameterFile also takes a string, and the two Write
        /// delegates return one; what those strings hold depends entirely on the delegate that was
        /// assigned.
        /// </summary>
        public Action<ISystemParameter, string> ReadParameterFile { get; set; }

        public Action<ISystemParameter> SetTempMode { get; set; }

        public Func<ISystemParameter, string, string> WriteParameterFile { get; set; }

        public Func<ISystemParameter, string, string> WriteParameterSaveFile { get; set; }

        /// <summary>
        /// Each setting's file key is its property name.
        /// </summary>
        public Dictionary<string, string> OutPutParameter { get; } = new[]
        {
            "IsSleepEnabled",
            "IsAutoShutOffEnabled",
            "AutoShutOffActiveTime",
            "IsErrorAlarmEnabled",
            "IsReadyAlarmEnabled",
            "LowTempAlarm",
            "PasswordLock",
            "OffsetLockOnPartialLock",
            "PresetSelectLockOnPartialLock",
            "TempSetLockOnPartialLock",
            "Password",
            "TempUnit",
            "ActiveChannel",
            "AutoChannelChange"
        }.ToDictionary(name => name);

        /// <summary>
        /// The shut-off time is in minutes, the alarm in the unit of TempUnit.
        /// </summary>
        public int AutoShutOffActiveTimeMin => 30;
        /// <summary>
        /// These bounds are fixed and do not depend on TempUnit; nothing here checks
        /// AutoShutOffActiveTime against them.
        /// </summary>
        public int AutoShutOffActiveTimeMax => 60;
        /// <summary>
        /// This reads TempUnit on every call, so the range follows the current unit: with TempUnit
        /// C it is 30..150, and with any other unit it is 54..270.
        /// </summary>
        public int LowTempAlarmMin => TempUnit == TempUnit.C ? 30 : 54;
        public int LowTempAlarmMax => TempUnit == TempUnit.C ? 150 : 270;
        /// <summary>
        /// With no subscribers the event is null, and OnPropertyChanged then does nothing; handlers
        /// run synchronously inside the setter that raised them.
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
