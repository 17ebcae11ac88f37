/*
 * Holds the station's system-file settings (solder type and pot size, life timer, ready alarm,
 * password lock and the three partial-lock flags, password and temperature unit) and implements
 * ISystemParameter. Each setter stores its value and raises PropertyChanged with its own name.
 * Five delegate properties let other code supply the operations named SetSystemParameter,
 * ReadParameterFile, SetTempMode, WriteParameterFile and WriteParameterSaveFile, each receiving
 * this object, and OutPutParameter pairs property names with file keys for eleven of the twelve
 * properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using FX305_DeviceCommunication.CodeDefinitions;
using FX305_DeviceCommunication.Interface;

namespace FX305_DeviceCommunication.NotifyPropertyChanged
{
    /// <summary>
    /// Station settings of the system file. The delegates are set by MainProc and raise no change
    /// notice.
    /// </summary>
    public class SystemParameterNotifyPropertyChanged: INotifyPropertyChanged, ISystemParameter
    {
        #region 变量
        /// <summary>
        /// Defaults apply until a setter runs: false for the flags, 0 for LifeTimerTime, null for
        /// the strings and the zero value of each enum.
        /// </summary>
        private SolderType _solderTypeParam;
        private string _solderPotSizeParam;
        private bool _isLifeTimerEnabled;
        private int _lifeTimerTime;
        private bool _isReadyAlarmEnabled;
        private LockStatus _passwordLock;
        private bool _offsetLockOnPartialLock;
        private bool _presetSelectLockOnPartialLock;
        private bool _tempSetLockOnPartialLock;
        private string _password;
        private bool _isPasswordSet;
        private TempUnit _tempUnit;
        #endregion
        #region 委托
        /// <summary>
        /// All five delegates are null until assigned, and invoking an unassigned one throws
        /// NullReferenceException; each receives an ISystemParameter, through which the callee can
        /// read and set these same properties.
        /// </summary>
        public Action<ISystemParameter> SetSystemParameter { get; set; }
        public Action<ISystemParameter, string> ReadParameterFile { get; set; }
        public Action<ISystemParameter> SetTempMode { get; set; }
        /// <summary>
        /// The two Func delegates return a string produced by the callee; this class neither
        /// inspects nor stores it.
        /// </summary>
        public Func<ISystemParameter, string, string> WriteParameterFile { get; set; }
        public Func<ISystemParameter, string, string> WriteParameterSaveFile { get; set; }
        #endregion
        /// <summary>
        /// Each property name maps to the file key of the same text.
        /// </summary>
        public Dictionary<string, string> OutPutParameter { get; } = new Dictionary<string, string>
        {
            { "SolderTypeParam", "SolderTypeParam" },
            { "SolderPotSizeParam", "SolderPotSizeParam" },
            { "IsLifeTimerEnabled", "IsLifeTimerEnabled" },
            { "LifeTimerTime", "LifeTimerTime" },
            { "IsReadyAlarmEnabled", "IsReadyAlarmEnabled" },
            { "PasswordLock", "PasswordLock" },
            { "OffsetLockOnPartialLock", "OffsetLockOnPartialLock" },
            { "PresetSelectLockOnPartialLock", "PresetSelectLockOnPartialLock" },
            { "TempSetLockOnPartialLock", "TempSetLockOnPartialLock" },
            { "Password", "Password" },
            { "TempUnit", "TempUnit" },
        };
        #region INotifyProperty实现
        public SolderType SolderTypeParam
        {
            get
            {
                return _solderTypeParam;
            }
            set
            {
                _solderTypeParam = value;
                OnPropertyChanged();
            }
        }

        public string SolderPotSizeParam
        {
            get
            {
                return _solderPotSizeParam;
            }
            set
            {
                _solderPotSizeParam = value;
                OnPropertyChanged();
            }
        }

        public bool IsLifeTimerEnabled
        {
            get
            {
                return _isLifeTimerEnabled;
            }
            set
            {
                _isLifeTimerEnabled = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// No range check is made, so zero and negative values are stored and announced like any
        /// other.
        /// </summary>
        public int LifeTimerTime
        {
            get
            {
                return _lifeTimerTime;
            }
            set
            {
                _lifeTimerTime = value;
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

        /// <summary>
        /// Storing a new PasswordLock does not change the three partial-lock flags below; each flag
        /// is set and announced on its own.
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

        /// <summary>
        /// Setting Password does not update IsPasswordSet, so code that changes one must set the
        /// other itself.
        /// </summary>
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
        /// IsPasswordSet is the one property with no entry in OutPutParameter, so a pass over that
        /// map does not reach it.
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
            set
            {
                _tempUnit = value;
                // Every setter raises the event even when the new value equals the old one, so
                // listeners may see repeated notices for unchanged settings.
                OnPropertyChanged();
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName fills in the name of the calling property, so each setter can call this
        /// with no argument and listeners receive names such as "TempUnit". The null-conditional
        /// call does nothing when no handler is attached.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName]string propertyName = null) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        #endregion
    }
}
