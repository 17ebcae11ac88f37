/*
 * Editable settings for both channels: set temperature, offset, five presets with enable flags,
 * the operating preset, sleep time and temperature, and the run switch, plus the display unit. The
 * delegate properties are assigned from outside and carry changes to the device or to files. Most
 * of them take the parameter object itself, so the caller fills in the properties before invoking
 * them. The read-only Min/Max pairs give the allowed range for each kind of setting, and the
 * Changed flags report whether a channel's set temperature or offset has changed.
 */
using FX972_DeviceCommunication.CodeDefinitions;
using System;
using System.Collections.Generic;

namespace FX972_DeviceCommunication.Interface
{
    public interface IChannelParameter
    {
		// チャンネル1
		int Channel1SettingTemp { get; set; }                       // 設定温度
        /// <summary>
        /// Offset for channel 1 temperature; CH1_OffsetTemp_Changed reports a change to it, and
        /// TempOffsetMin and TempOffsetMax bound it.
        /// </summary>
        int Channel1TempOffset { get; set; }                        // 温度オフセット値
        int Channel1Preset1 { get; set; }                           // プリセット値1
        int Channel1Preset2 { get; set; }                           // プリセット値2
        int Channel1Preset3 { get; set; }                           // プリセット値3
        int Channel1Preset4 { get; set; }                           // プリセット値4
        int Channel1Preset5 { get; set; }                           // プリセット値5
        /// <summary>
        /// Operating preset kept as a plain int, separate from the five preset temperatures and
        /// their enable flags.
        /// </summary>
        int Channel1OperatePreset { get; set; }                     // 動作プリセット値
        /// <summary>
        /// One enable flag for each preset slot, matched by number to Channel1Preset1 through
        /// Channel1Preset5.
        /// </summary>
        bool IsChannel1Preset1Enabled { get; set; }                     // 動作プリセット値1
        bool IsChannel1Preset2Enabled { get; set; }                     // 動作プリセット値2
        bool IsChannel1Preset3Enabled { get; set; }                     // 動作プリセット値3
        bool IsChannel1Preset4Enabled { get; set; }                     // 動作プリセット値4
        bool IsChannel1Preset5Enabled { get; set; }                     // 動作プリセット値5
        int Channel1SleepActiveTime { get; set; }                   // スリープ移行までの時間(m)
        int Channel1SleepTemp { get; set; }                         // スリープ時温度
        bool Channel1Sw { get; set; }                               // RUN開始状態

        // チャンネル2
        int Channel2SettingTemp { get; set; }                       // 設定温度
        int Channel2TempOffset { get; set; }                        // 温度オフセット値
        int Channel2Preset1 { get; set; }                           // プリセット値1
        int Channel2Preset2 { get; set; }                           // プリセット値2
        int Channel2Preset3 { get; set; }                           // プリセット値3
        int Channel2Preset4 { get; set; }                           // プリセット値4
        int Channel2Preset5 { get; set; }                           // プリセット値5
        int Channel2OperatePreset { get; set; }                     // 動作プリセット値
        /// <summary>
        /// Channel 2 enable flags, matched by number to Channel2Preset1 through Channel2Preset5 in
        /// the same way as channel 1.
        /// </summary>
        bool IsChannel2Preset1Enabled { get; set; }                     // 動作プリセット値1
        bool IsChannel2Preset2Enabled { get; set; }                     // 動作プリセット値2
        bool IsChannel2Preset3Enabled { get; set; }                     // 動作プリセット値3
        bool IsChannel2Preset4Enabled { get; set; }                     // 動作プリセット値4
        bool IsChannel2Preset5Enabled { get; set; }                     // 動作プリセット値5
        int Channel2SleepActiveTime { get; set; }                   // スリープ移行までの時間(m)
        int Channel2SleepTemp { get; set; }                         // スリープ時温度
        bool Channel2Sw { get; set; }                               // RUN開始状態

        /// <summary>
        /// The temperature properties carry no unit of their own, and this property is the only
        /// unit field the interface holds for both channels.
        /// </summary>
        TempUnit TempUnit { get; set; }                             // 温度単位 C / F

        // プリセット値更新用アクション
        Action<string, string> SetPreset { get; set; }

        // チャンネル1あるいはチャンネル2のチャンネルパラメータ更新用アクション
        Action<IChannelParameter> SetChannelParameter { get; set; }

        // チャンネル1あるいはチャンネル2のオフセット値更新用アクション
        Action<IChannelParameter> SetTempOffset { get; set; }

        // チャンネル1あるいはチャンネル2の設定温度
        Action<IChannelParameter> SetSettingTemp { get; set; }

        // チャンネル1あるいはチャンネル2のRUN/Stopステータス更新用アクション
        Action<IChannelParameter, ChannelStatus> SetChannelSwitch { get; set; }

        // ファイル読み込み用アクション
        Action<IChannelParameter, string> ReadParameterFile { get; set; }

        // ファイル書き込み用関数
        Func<IChannelParameter, string, string> WriteParameterFile { get; set; }

        // ファイル保存＆ファイル転送用関数
        Func<IChannelParameter, string, string> WriteParameterSaveFile { get; set; }

        /// <summary>
        /// Read-only map from title to value for the settings to be output; ISystemParameter
        /// exposes a map of the same shape.
        /// </summary>
        Dictionary<string, string> OutPutParameter { get; }

        /// <summary>
        /// Bounds for checking input to the matching settings, one min/max pair for each kind of
        /// value, shared by both channels rather than kept per channel.
        /// </summary>
        int SettingTempMin { get; }         // 設定温度最小値
        int SettingTempMax { get; }         // 設定温度最大値
        int TempOffsetMin { get; }          // 温度オフセット値最小値
        int TempOffsetMax { get; }          // 温度オフセット値最大値
        int PresetTempMin { get; }          // プリセット値最小値
        int PresetTempMax { get; }          // プリセット値最大値
        /// <summary>
        /// Bounds for the sleep delay, in the same unit as Channel1SleepActiveTime and
        /// Channel2SleepActiveTime, which their comments give as minutes.
        /// </summary>
        int SleepActiveTimeMin { get; }     // スリープ移行までの時間最小値
        int SleepActiveTimeMax { get; }     // スリープ移行までの時間最大値
        int SleepTempMin { get; }           // スリープ時温度最小値
        int SleepTempMax { get; }           // スリープ時温度最大値

        // 設定温度変更判定
        bool CH1_SetTemp_Changed { get; }
        // 設定温度変更判定
        bool CH2_SetTemp_Changed { get; }
        // オフセット値変更判定
        bool CH1_OffsetTemp_Changed { get; }
        // オフセット値変更判定
        bool CH2_OffsetTemp_Changed { get; }
    }
}
