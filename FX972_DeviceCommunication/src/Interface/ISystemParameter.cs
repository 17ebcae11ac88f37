/*
 * Station-wide settings: sleep and auto shut-off, the error and ready alarms, the low-temperature
 * alarm, a password lock with per-item partial lock flags, the display unit, and which channels
 * are active and shown. As with the channel parameters, the delegate properties are assigned from
 * outside and take the parameter object itself, so the properties must be set before calling them
 * to apply, read, write or save. Only the shut-off time and the low-temperature alarm have Min/Max
 * bounds.
 */
using FX972_DeviceCommunication.CodeDefinitions;
using System;
using System.Collections.Generic;

namespace FX972_DeviceCommunication.Interface
{
    public interface ISystemParameter
    {
        bool IsSleepEnabled { get; set; }                   // スリープ機能有効設定
        bool IsAutoShutOffEnabled { get; set; }             // オートシャットオフ機能有効設定
        int AutoShutOffActiveTime { get; set; }             // ＳＨＵＴＯＦＦまでの時間
        bool IsErrorAlarmEnabled { get; set; }              // Error報知機能
        bool IsReadyAlarmEnabled { get; set; }              // Ready報知機能
        int LowTempAlarm { get; set; }                      // 温度低下検出温度
        LockStatus PasswordLock { get; set; }               // パスワードによるロック状態
        /// <summary>
        /// These three flags belong to the Partial value of PasswordLock, and each one names a
        /// setting that a partial lock covers.
        /// </summary>
        bool OffsetLockOnPartialLock { get; set; }          // オフセット値ロック状態
        bool PresetSelectLockOnPartialLock { get; set; }    // プリセット値の選択ロック状態
        bool TempSetLockOnPartialLock { get; set; }         // 設定温度のロック状態
        string Password { get; set; }                       // パスワード
        bool IsPasswordSet { get; set; }                    // パスワード設定済みか？
        TempUnit TempUnit { get; set; }                     // 表示温度の単位
        /// <summary>
        /// String form of the active channel setting, kept beside the per-channel flags below.
        /// </summary>
        string ActiveChannel { get; set; }
        bool IsActiveChannel1 { get; set; }                 // チャンネル1がON
        bool IsActiveChannel2 { get; set; }                 // チャンネル2がON
        /// <summary>
        /// Uses ChannelStatus, whose All, CH1 and CH2 values pick both channels or one of them.
        /// </summary>
        ChannelStatus SelectChannel { get; set; }           // 画面に表示するチャンネル
        bool AutoChannelChange { get; set; }                // リモートチャンネル切替
        bool IsActiveChannelChanged { get; set; }           // チャンネルのON/OFFが変わった

        // システムパラメータ更新用アクション
        Action<ISystemParameter> SetSystemParameter { get; set; }

        // アクティブチャンネル更新用アクション
        Action<ISystemParameter> SetActiveChannel { get; set; }

        // ファイル読み込み用アクション
        Action<ISystemParameter, string> ReadParameterFile { get; set; }

        // 温度表示単位切り替え用のアクション
        Action<ISystemParameter> SetTempMode { get; set; }

        // ファイル書き込み用関数
        Func<ISystemParameter, string, string> WriteParameterFile { get; set; }

        // ファイル保存＆ファイル転送用関数
        Func<ISystemParameter, string, string> WriteParameterSaveFile { get; set; }

        // 出力する情報のタイトルと値のディクショナリ
        Dictionary<string, string> OutPutParameter { get;}

        /// <summary>
        /// Bounds for AutoShutOffActiveTime and LowTempAlarm, the only int settings in this
        /// interface; every other setting is a flag, enum or string.
        /// </summary>
        int AutoShutOffActiveTimeMin { get; }      // ＳＨＵＴＯＦＦまでの時間
        int AutoShutOffActiveTimeMax { get; }      // ＳＨＵＴＯＦＦまでの時間
        int LowTempAlarmMin { get; }               // 温度低下検出温度
        int LowTempAlarmMax { get; }               // 温度低下検出温度
    }
}
