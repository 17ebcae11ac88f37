/*
 * Holds one channel's settings: set temperature, offset, Preset1 to Preset5 with their enabled
 * flags, OperatePreset and the unit, and raises PropertyChanged on every set. File reading, file
 * writing and sending to the station are not done here; they run through delegates assigned from
 * outside, each of which gets this object as IChannelParameter. OutPutParameter ties properties to
 * file keys, and the Min/Max properties give the allowed ranges, recomputed from TempUnit on each
 * read. The setters do not check those ranges, so a value outside them is stored as given.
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
    /// Channel settings as the station's channel file holds them. The limits follow TempUnit, so
    /// set TempUnit to the system file's unit before the channel file is read in another unit.
    /// </summary>
    public class ChannelParameterNotifyPropertyChanged : INotifyPropertyChanged, IChannelParameter
    {
        #region 变量
        private int _settingTemp;
        private int _tempOffset;
        private int _preset1;
        private int _preset2;
        private int _preset3;
        private int _preset4;
        private int _preset5;
        /// <summary>
        /// No range is defined for OperatePreset, and the setter accepts any int.
        /// </summary>
        private int _operatePreset;
        private bool _isPreset1Enabled;
        private bool _isPreset2Enabled;
        private bool _isPreset3Enabled;
        private bool _isPreset4Enabled;
        private bool _isPreset5Enabled;
        /// <summary>
        /// Changing the unit converts none of the stored temperatures; SettingTemp, TempOffset and
        /// the presets keep their numbers.
        /// </summary>
        private TempUnit _tempUnit;
        #endregion
        #region INotifyProperty实现
        public int SettingTemp
        {
            get
            {
                return _settingTemp;
            }
            set
            {
                _settingTemp = value;
                OnPropertyChanged();
            }
        }

        public int TempOffset
        {
            get
            {
                return _tempOffset;
            }
            set
            {
                _tempOffset = value;
                OnPropertyChanged();
            }
        }

        public int Preset1
        {
            get
            {
                return _preset1;
            }
            set
            {
                _preset1 = value;
                OnPropertyChanged();
            }
        }

        public int Preset2
        {
            get
            {
                return _preset2;
            }
            set
            {
                _preset2 = value;
                OnPropertyChanged();
            }
        }

        public int Preset3
        {
            get
            {
                return _preset3;
            }
            set
            {
                _preset3 = value;
                OnPropertyChanged();
            }
        }

        public int Preset4
        {
            get
            {
                return _preset4;
            }
            set
            {
                _preset4 = value;
                OnPropertyChanged();
            }
        }

        public int Preset5
        {
            get
            {
                return _preset5;
            }
            set
            {
                _preset5 = value;
                OnPropertyChanged();
            }
        }

        public int OperatePreset
        {
            get
            {
                return _operatePreset;
            }
            set
            {
                _operatePreset = value;
                OnPropertyChanged();
            }
        }

        public bool IsPreset1Enabled
        {
            get
            {
                return _isPreset1Enabled;
            }
            set
            {
                _isPreset1Enabled = value;
                OnPropertyChanged();
            }
        }

        public bool IsPreset2Enabled
        {
            get
            {
                return _isPreset2Enabled;
            }
            set
            {
                _isPreset2Enabled = value;
                OnPropertyChanged();
            }
        }

        public bool IsPreset3Enabled
        {
            get
            {
                return _isPreset3Enabled;
            }
            set
            {
                _isPreset3Enabled = value;
                OnPropertyChanged();
            }
        }

        public bool IsPreset4Enabled
        {
            get
            {
                return _isPreset4Enabled;
            }
            set
            {
                _isPreset4Enabled = value;
                OnPropertyChanged();
            }
        }

        public bool IsPreset5Enabled
        {
            get
            {
                return _isPreset5Enabled;
            }
            set
            {
                _isPreset5Enabled = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// This raises a notice for TempUnit only; the Min/Max properties that depend on it raise
        /// none, so a bound view sees the new limits only when it reads them again. TempUnit is the
        /// only value property with no OutPutParameter entry.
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
        /// throws NullReferenceException. The two Func forms also return a string.
        /// </summary>
        public Action<string> SetPreset { get; set; }

        public Action<IChannelParameter> SetChannelParameter { get; set; }

        public Action<IChannelParameter, string> ReadParameterFile { get; set; }

        public Func<IChannelParameter, string, string> WriteParameterFile { get; set; }

        public Func<IChannelParameter, string, string> WriteParameterSaveFile { get; set; }

        /// <summary>
        /// Each property name maps to the key of the same text in the channel file.
        /// </summary>
        public Dictionary<string, string> OutPutParameter { get; } = new Dictionary<string, string>
            {
                { "SettingTemp", "SettingTemp" },
                { "TempOffset", "TempOffset" },
                { "Preset1", "Preset1" },
                { "Preset2", "Preset2" },
                { "Preset3", "Preset3" },
                { "Preset4", "Preset4" },
                { "Preset5", "Preset5" },
                { "OperatePreset", "OperatePreset" },
                { "IsPreset1Enabled", "IsPreset1Enabled" },
                { "IsPreset2Enabled", "IsPreset2Enabled" },
                { "IsPreset3Enabled", "IsPreset3Enabled" },
                { "IsPreset4Enabled", "IsPreset4Enabled" },
                { "IsPreset5Enabled", "IsPreset5Enabled" },
            };

        /// <summary>
        /// Example: with TempUnit.F the range is 392 to 842, which is 200 and 450 times 9/5 plus
        /// 32. Any other TempUnit value gets the 200 to 450 range.
        /// </summary>
        public int SettingTempMin => TempUnit == TempUnit.F ? 392 : 200;

        public int SettingTempMax => TempUnit == TempUnit.F ? 842 : 450;

        /// <summary>
        /// The offset limits scale by 9/5 alone, with no 32 added: 50 × 9/5 = 90, so -50 to 50
        /// becomes -90 to 90.
        /// </summary>
        public int TempOffsetMin => TempUnit == TempUnit.F ? -90 : -50;

        public int TempOffsetMax => TempUnit == TempUnit.F ? 90 : 50;

        /// <summary>
        /// Presets share the set-temperature range, so a change to SettingTempMin or SettingTempMax
        /// moves these limits as well.
        /// </summary>
        public int PresetTempMin => SettingTempMin;

        public int PresetTempMax => SettingTempMax;
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Virtual, so a subclass can add work around each notice; CallerMemberName fills in the
        /// setter's property name.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName]string propertyName = null) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        #endregion
    }
}
