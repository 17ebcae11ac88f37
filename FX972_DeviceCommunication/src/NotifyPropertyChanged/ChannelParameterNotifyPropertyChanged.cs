/*
 * Holds every setting of the station's two channels for binding and raises PropertyChanged on each
 * assignment. It also carries the actions and functions that an owner plugs in to send settings or
 * to read and write parameter files. The set temperature and offset of each channel also record
 * whether their last assignment changed the stored value, which the *_Changed properties expose.
 * The min and max properties give the allowed ranges in Celsius or Fahrenheit, depending on
 * TempUnit. Nothing in this class talks to the station itself.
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
    /// Settings of both channels as the station's Chn file holds them, in the unit of TempUnit.
    /// </summary>
    public class ChannelParameterNotifyPropertyChanged: INotifyPropertyChanged, IChannelParameter
    {
        #region 变量
        /// <summary>
        /// The channel 1 and channel 2 field groups match one for one. Values are kept in the unit
        /// TempUnit selects, and no setter converts them or checks them against the limit
        /// properties.
        /// </summary>
        private int _channel1SettingTemp;
        private int _channel1TempOffset;
        private int _channel1Preset1;
        private int _channel1Preset2;
        private int _channel1Preset3;
        private int _channel1Preset4;
        private int _channel1Preset5;
        /// <summary>
        /// Stored as given. Nothing here ties it to the five preset fields or to their enable
        /// flags.
        /// </summary>
        private int _channel1OperatePreset;
        /// <summary>
        /// The enable flags are separate from the preset temperatures, so turning a preset off
        /// keeps its stored temperature.
        /// </summary>
        private bool _isChannel1Preset1Enabled;
        private bool _isChannel1Preset2Enabled;
        private bool _isChannel1Preset3Enabled;
        private bool _isChannel1Preset4Enabled;
        private bool _isChannel1Preset5Enabled;
        /// <summary>
        /// Kept in minutes, matching the limits below, and not range-checked when assigned.
        /// </summary>
        private int _channel1SleepActiveTime;
        private int _channel1SleepTemp;
        private bool _channel1Sw;
        private int _channel2SettingTemp;
        private int _channel2TempOffset;
        private int _channel2Preset1;
        private int _channel2Preset2;
        private int _channel2Preset3;
        private int _channel2Preset4;
        private int _channel2Preset5;
        private int _channel2OperatePreset;
        private bool _isChannel2Preset1Enabled;
        private bool _isChannel2Preset2Enabled;
        private bool _isChannel2Preset3Enabled;
        private bool _isChannel2Preset4Enabled;
        private bool _isChannel2Preset5Enabled;
        private int _channel2SleepActiveTime;
        private int _channel2SleepTemp;
        private bool _channel2Sw;
        /// <summary>
        /// Defaults to the enum's zero value. The limit properties read it on every access, while
        /// the stored temperatures keep their numbers when it changes.
        /// </summary>
        private TempUnit _tempUnit;
        /// <summary>
        /// These flags start false. Only the set temperature and offset setters write them, once
        /// per assignment of that property on that channel, and nothing else resets them.
        /// </summary>
        private bool _ch1SetTempChanged;
        private bool _ch2SetTempChanged;
        private bool _ch1OffsetTempChanged;
        private bool _ch2OffsetTempChanged;
        #endregion
        #region INotifyProperty实现
        public int Channel1SettingTemp
        {
            get
            {
                return _channel1SettingTemp;
            }
            set
            {
                // The comparison must run before the field is overwritten; otherwise it would
                // compare the value with itself and always give false. For example, with 350
                // stored, assigning 360 stores true.
                _ch1SetTempChanged = _channel1SettingTemp != value;
                _channel1SettingTemp = value;
                OnPropertyChanged();
            }
        }

        public int Channel1TempOffset
        {
            get
            {
                return _channel1TempOffset;
            }
            set
            {
                // The offset flag uses the same before-store comparison. For example, with 0
                // stored, assigning -5 stores true.
                _ch1OffsetTempChanged = _channel1TempOffset != value;
                _channel1TempOffset = value;
                OnPropertyChanged();
            }
        }

        public int Channel1Preset1
        {
            get
            {
                return _channel1Preset1;
            }
            set
            {
                // Stored without checking against PresetTempMin and PresetTempMax.
                _channel1Preset1 = value;
                OnPropertyChanged();
            }
        }

        public int Channel1Preset2
        {
            get
            {
                return _channel1Preset2;
            }
            set
            {
                _channel1Preset2 = value;
                OnPropertyChanged();
            }
        }

        public int Channel1Preset3
        {
            get
            {
                return _channel1Preset3;
            }
            set
            {
                _channel1Preset3 = value;
                OnPropertyChanged();
            }
        }

        public int Channel1Preset4
        {
            get
            {
                return _channel1Preset4;
            }
            set
            {
                _channel1Preset4 = value;
                OnPropertyChanged();
            }
        }

        public int Channel1Preset5
        {
            get
            {
                return _channel1Preset5;
            }
            set
            {
                _channel1Preset5 = value;
                OnPropertyChanged();
            }
        }

        public int Channel1OperatePreset
        {
            get
            {
                return _channel1OperatePreset;
            }
            set
            {
                // Like every setter in this class, it raises PropertyChanged even when the value
                // does not change.
                _channel1OperatePreset = value;
                OnPropertyChanged();
            }
        }

        public bool IsChannel1Preset1Enabled
        {
            get
            {
                return _isChannel1Preset1Enabled;
            }
            set
            {
                _isChannel1Preset1Enabled = value;
                OnPropertyChanged();
            }
        }

        public bool IsChannel1Preset2Enabled
        {
            get
            {
                return _isChannel1Preset2Enabled;
            }
            set
            {
                _isChannel1Preset2Enabled = value;
                OnPropertyChanged();
            }
        }

        public bool IsChannel1Preset3Enabled
        {
            get
            {
                return _isChannel1Preset3Enabled;
            }
            set
            {
                _isChannel1Preset3Enabled = value;
                OnPropertyChanged();
            }
        }

        public bool IsChannel1Preset4Enabled
        {
            get
            {
                return _isChannel1Preset4Enabled;
            }
            set
            {
                _isChannel1Preset4Enabled = value;
                OnPropertyChanged();
            }
        }

        public bool IsChannel1Preset5Enabled
        {
            get
            {
                return _isChannel1Preset5Enabled;
            }
            set
            {
                _isChannel1Preset5Enabled = value;
                OnPropertyChanged();
            }
        }

        public int Channel1SleepActiveTime
        {
            get
            {
                return _channel1SleepActiveTime;
            }
            set
            {
                // Stored without applying SleepActiveTimeMin and SleepActiveTimeMax, so a value
                // outside 1 to 29 is kept as given.
                _channel1SleepActiveTime = value;
                OnPropertyChanged();
            }
        }

        public int Channel1SleepTemp
        {
            get
            {
                return _channel1SleepTemp;
            }
            set
            {
                // Likewise not limited to SleepTempMin and SleepTempMax.
                _channel1SleepTemp = value;
                OnPropertyChanged();
            }
        }

        public bool Channel1Sw
        {
            get
            {
                return _channel1Sw;
            }
            set
            {
                _channel1Sw = value;
                OnPropertyChanged();
            }
        }

        public int Channel2SettingTemp
        {
            get
            {
                return _channel2SettingTemp;
            }
            set
            {
                // Channel 2 has its own flag. Assigning channel 2's set temperature leaves
                // CH1_SetTemp_Changed as it was, and the same holds the other way round.
                _ch2SetTempChanged = _channel2SettingTemp != value;
                _channel2SettingTemp = value;
                OnPropertyChanged();
            }
        }

        public int Channel2TempOffset
        {
            get
            {
                return _channel2TempOffset;
            }
            set
            {
                // Compared before the store, as on channel 1. Each channel's offset flag changes
                // only through that channel's own setter.
                _ch2OffsetTempChanged = _channel2TempOffset != value;
                _channel2TempOffset = value;
                OnPropertyChanged();
            }
        }

        public int Channel2Preset1
        {
            get
            {
                return _channel2Preset1;
            }
            set
            {
                _channel2Preset1 = value;
                OnPropertyChanged();
            }
        }

        public int Channel2Preset2
        {
            get
            {
                return _channel2Preset2;
            }
            set
            {
                _channel2Preset2 = value;
                OnPropertyChanged();
            }
        }

        public int Channel2Preset3
        {
            get
            {
                return _channel2Preset3;
            }
            set
            {
                _channel2Preset3 = value;
                OnPropertyChanged();
            }
        }

        public int Channel2Preset4
        {
            get
            {
                return _channel2Preset4;
            }
            set
            {
                _channel2Preset4 = value;
                OnPropertyChanged();
            }
        }

        public int Channel2Preset5
        {
            get
            {
                return _channel2Preset5;
            }
            set
            {
                _channel2Preset5 = value;
                OnPropertyChanged();
            }
        }

        public int Channel2OperatePreset
        {
            get
            {
                return _channel2OperatePreset;
            }
            set
            {
                _channel2OperatePreset = value;
                OnPropertyChanged();
            }
        }

        public bool IsChannel2Preset1Enabled
        {
            get
            {
                return _isChannel2Preset1Enabled;
            }
            set
            {
                _isChannel2Preset1Enabled = value;
                OnPropertyChanged();
            }
        }

        public bool IsChannel2Preset2Enabled
        {
            get
            {
                return _isChannel2Preset2Enabled;
            }
            set
            {
                _isChannel2Preset2Enabled = value;
                OnPropertyChanged();
            }
        }

        public bool IsChannel2Preset3Enabled
        {
            get
            {
                return _isChannel2Preset3Enabled;
            }
            set
            {
                _isChannel2Preset3Enabled = value;
                OnPropertyChanged();
            }
        }

        public bool IsChannel2Preset4Enabled
        {
            get
            {
                return _isChannel2Preset4Enabled;
            }
            set
            {
                _isChannel2Preset4Enabled = value;
                OnPropertyChanged();
            }
        }

        public bool IsChannel2Preset5Enabled
        {
            get
            {
                return _isChannel2Preset5Enabled;
            }
            set
            {
                _isChannel2Preset5Enabled = value;
                OnPropertyChanged();
            }
        }

        public int Channel2SleepActiveTime
        {
            get
            {
                return _channel2SleepActiveTime;
            }
            set
            {
                _channel2SleepActiveTime = value;
                OnPropertyChanged();
            }
        }

        public int Channel2SleepTemp
        {
            get
            {
                return _channel2SleepTemp;
            }
            set
            {
                _channel2SleepTemp = value;
                OnPropertyChanged();
            }
        }

        public bool Channel2Sw
        {
            get
            {
                return _channel2Sw;
            }
            set
            {
                _channel2Sw = value;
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
                // Changing the unit raises PropertyChanged for TempUnit alone. The limit
                // properties compute from it on each read, so the next read of a limit gives the
                // new unit's number.
                _tempUnit = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// This delegate and the ones below start null and are filled in by whoever owns this
        /// object. Invoking one that is still null throws NullReferenceException.
        /// </summary>
        public Action<string, string> SetPreset { get; set; }

        /// <summary>
        /// Handlers receive this object as IChannelParameter, so they read the values to send
        /// straight from its properties.
        /// </summary>
        public Action<IChannelParameter> SetChannelParameter { get; set; }

        public Action<IChannelParameter> SetTempOffset { get; set; }

        public Action<IChannelParameter> SetSettingTemp { get; set; }

        /// <summary>
        /// Also receives the ChannelStatus to apply to a channel.
        /// </summary>
        public Action<IChannelParameter, ChannelStatus> SetChannelSwitch { get; set; }

        /// <summary>
        /// The string argument passes through untouched, and this class gives it no meaning.
        /// </summary>
        public Action<IChannelParameter, string> ReadParameterFile { get; set; }

        /// <summary>
        /// Returns whatever string the assigned function produces; this class neither creates nor
        /// reads it.
        /// </summary>
        public Func<IChannelParameter, string, string> WriteParameterFile { get; set; }

        public Func<IChannelParameter, string, string> WriteParameterSaveFile { get; set; }

        /// <summary>
        /// Each setting's file key is its property name.
        /// </summary>
        public Dictionary<string, string> OutPutParameter { get; } = new[]
        {
            "Channel1SettingTemp",
            "Channel1TempOffset",
            "Channel1Preset1",
            "Channel1Preset2",
            "Channel1Preset3",
            "Channel1Preset4",
            "Channel1Preset5",
            "Channel1OperatePreset",
            "IsChannel1Preset1Enabled",
            "IsChannel1Preset2Enabled",
            "IsChannel1Preset3Enabled",
            "IsChannel1Preset4Enabled",
            "IsChannel1Preset5Enabled",
            "Channel1SleepActiveTime",
            "Channel1SleepTemp",
            "Channel1Sw",
            "Channel2SettingTemp",
            "Channel2TempOffset",
            "Channel2Preset1",
            "Channel2Preset2",
            "Channel2Preset3",
            "Channel2Preset4",
            "Channel2Preset5",
            "Channel2OperatePreset",
            "IsChannel2Preset1Enabled",
            "IsChannel2Preset2Enabled",
            "IsChannel2Preset3Enabled",
            "IsChannel2Preset4Enabled",
            "IsChannel2Preset5Enabled",
            "Channel2SleepActiveTime",
            "Channel2SleepTemp",
            "Channel2Sw"
        }.ToDictionary(name => name);

        /// <summary>
        /// Limits in the unit of TempUnit; the sleep active time is in minutes.
        /// </summary>
        public int SettingTempMin => TempUnit == TempUnit.C ? 200 : 392;
        /// <summary>
        /// The Fahrenheit limits are the Celsius ones converted with F = C × 9/5 + 32: 200 °C gives
        /// 392 °F, and 450 °C gives 842 °F.
        /// </summary>
        public int SettingTempMax => TempUnit == TempUnit.C ? 450 : 842;
        /// <summary>
        /// An offset is a temperature difference, so it scales by 9/5 without adding 32: ±50 °C
        /// becomes ±90 °F.
        /// </summary>
        public int TempOffsetMin => TempUnit == TempUnit.C ? -50 : -90;
        public int TempOffsetMax => TempUnit == TempUnit.C ? 50 : 90;
        /// <summary>
        /// Presets share the set temperature range, so they change with TempUnit in the same way.
        /// </summary>
        public int PresetTempMin => SettingTempMin;
        public int PresetTempMax => SettingTempMax;
        /// <summary>
        /// The time range is the same in both units, since only the temperature limits depend on
        /// TempUnit.
        /// </summary>
        public int SleepActiveTimeMin => 1;
        public int SleepActiveTimeMax => 29;
        /// <summary>
        /// The sleep range starts at the set temperature minimum but stops lower, at 300 °C, which
        /// converts to 300 × 9/5 + 32 = 572 °F.
        /// </summary>
        public int SleepTempMin => TempUnit == TempUnit.C ? 200 : 392;
        public int SleepTempMax => TempUnit == TempUnit.C ? 300 : 572;

        /// <summary>
        /// Raised when the last assignment changed the value, so a read-back of the same value
        /// lowers it again; PutSettingTemp and PutTempOffset write only the channels raised.
        /// </summary>
        public bool CH1_SetTemp_Changed => _ch1SetTempChanged;
        /// <summary>
        /// The channel 2 flags mirror the channel 1 flags and are independent of them.
        /// </summary>
        public bool CH2_SetTemp_Changed => _ch2SetTempChanged;
        public bool CH1_OffsetTemp_Changed => _ch1OffsetTempChanged;
        public bool CH2_OffsetTemp_Changed => _ch2OffsetTempChanged;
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
