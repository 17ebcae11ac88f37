using IntegrationDeviceCommunication.CodeDefinitions;
using System;
using System.Collections.Generic;

namespace IntegrationDeviceCommunication.Interface
{
    /// <summary>
    /// システムパラメータインタフェース。
    /// </summary>
    public interface ISystemParameter
    {
        /// <summary>
        /// スリープ有効状態
        /// </summary>
        bool IsSleepEnabled { get; set; }

        /// <summary>
        /// スリープ時間
        /// </summary>
        int SleepActiveTime { get; set; }

        /// <summary>
        /// スリープ温度
        /// </summary>
        int SleepTemp { get; set; }

        /// <summary>
        /// スリープ温度最小値
        /// </summary>
        int SleepTempMin { get; }

        /// <summary>
        /// スリープ温度最大値
        /// </summary>
        int SleepTempMax { get; }

        /// <summary>
        /// 自動電源OFF 有効状態
        /// </summary>
        bool IsAutoShutOffEnabled { get; set; }

        /// <summary>
        /// 自動電源OFF時間
        /// </summary>
        int AutoShutOffActiveTime { get; set; }

        /// <summary>
        /// エラー アラーム有効状態
        /// </summary>
        bool IsErrorAlarmEnabled { get; set; }

        /// <summary>
        /// 達温アラーム有効状態
        /// </summary>
        bool IsReadyAlarmEnabled { get; set; }

        /// <summary>
        /// 低温アラームしきい値
        /// </summary>
        int LowTempAlarm { get; set; }

        /// <summary>
        /// 低温アラームしきい値最小値
        /// </summary>
        int LowTempAlarmMin { get; }

        /// <summary>
        /// 低温アラームしきい値最大値
        /// </summary>
        int LowTempAlarmMax { get; }

        /// <summary>
        /// PW ロック状態
        /// </summary>
        LockStatus PasswordLock { get; set; }

        /// <summary>
        /// ホットオフセット一部ロック状態
        /// </summary>
        bool OffsetLockOnPartialLock { get; set; }

        /// <summary>
        /// プリセット選択一部ロック状態
        /// </summary>
        bool PresetSelectLockOnPartialLock { get; set; }

        /// <summary>
        /// 温度設定一部ロック状態
        /// </summary>
        bool TempSetLockOnPartialLock { get; set; }

        /// <summary>
        /// パスワード
        /// </summary>
        string Password { get; set; }

        /// <summary>
        /// パスワード設定状態
        /// </summary>
        bool IsPasswordSet { get; set; }

        /// <summary>
        /// 温度単位コード
        /// </summary>
        TempUnit TempUnit { get; set; }

        /// <summary>
        /// システムパラメータ設定
        /// </summary>        
        Action<ISystemParameter> SetSystemParameter { get; set; }

        /// <summary>
        /// フロントパネル操作パラメータの読込み
        /// </summary>
        Action<ISystemParameter, string> ReadParameterFile { get; set; }

        /// <summary>
        /// 温度単位設定
        /// </summary>
        Action<ISystemParameter> SetTempMode { get; set; }

        /// <summary>
        /// フロントパネル操作パラメータ書込み
        /// </summary>
        Func<ISystemParameter, string, string> WriteParameterFile { get; set; }

        /// <summary>
        /// フロントパネル操作パラメータ保存
        /// </summary>
        Func<ISystemParameter, string, string> WriteParameterSaveFile { get; set; }

        /// <summary>
        /// 出力用パラメータ格納辞書
        /// </summary>
        Dictionary<String, String> OutPutParameter { get; }
    }
}
