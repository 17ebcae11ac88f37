using FX805_DeviceCommunication.CodeDefinitions;
using System;
using System.Collections.Generic;

namespace FX805_DeviceCommunication.Interface
{
    /// <summary>
    /// Channel settings with their limits and the delegates that apply, read and write them.
    /// </summary>
    public interface IChannelParameter
    {
        /// <summary>
        /// Meant to stay within SettingTempMin and SettingTempMax.
        /// </summary>
        int SettingTemp { get; set; }
        /// <summary>
        /// Meant to stay within TempOffsetMin and TempOffsetMax.
        /// </summary>
        int TempOffset { get; set; }

        /// <summary>
        /// Each preset is meant to stay within PresetTempMin and PresetTempMax.
        /// </summary>
        int Preset1 { get; set; }
        int Preset2 { get; set; }
        int Preset3 { get; set; }
        int Preset4 { get; set; }
        int Preset5 { get; set; }

        /// <summary>
        /// 動作プリセット設定値（0～4）
        /// </summary>
        int OperatePreset { get; set; }

        /// <summary>
        /// Enable flags pair with Preset1 to Preset5 in order.
        /// </summary>
        bool IsPreset1Enabled { get; set; }
        bool IsPreset2Enabled { get; set; }
        bool IsPreset3Enabled { get; set; }
        bool IsPreset4Enabled { get; set; }
        bool IsPreset5Enabled { get; set; }

        TempUnit TempUnit { get; set; }

        /// <summary>
        /// 入力文字列をプリセットとして設定する関数(Preset[N])
        /// </summary>
        /// <param name="inputString">入力文字列</param>
        Action<string> SetPreset { get; set; }

        /// <summary>
        /// パラメータを設定する関数
        /// </summary>
        /// <param name="inputParameter">入力パラメータインスタンス</param>
        Action<IChannelParameter> SetChannelParameter { get; set; }

        /// <summary>
        /// パラメータファイルを読み込む関数
        /// </summary>
        /// <param name="readParameter">入力パラメータインスタンス</param>
        /// <param name="filePath">入力ファイルパス</param>
        Action<IChannelParameter, string> ReadParameterFile { get; set; }

        /// <summary>
        /// パラメータをファイルに書き込む関数
        /// </summary>
        /// <param name="writeParameter">入力パラメータインスタンス</param>
        /// <param name="filePath">出力ファイルパス</param>
        Func<IChannelParameter, string, string> WriteParameterFile { get; set; }

        /// <summary>
        /// パラメータをファイルに上書き書き込みする関数
        /// </summary>
        /// <param name="filePath">出力ファイルパス</param>
        Func<IChannelParameter, string, string> WriteParameterSaveFile { get; set; }

        /// <summary>
        /// チャンネル設定のファイル出力項目
        /// </summary>
        Dictionary<string, string> OutPutParameter { get; }

        /// <summary>
        /// 設定温度の最小値
        /// </summary>
        int SettingTempMin { get; }

        /// <summary>
        /// 設定温度の最大値
        /// </summary>
        int SettingTempMax { get; }

        /// <summary>
        /// 温度オフセットの最小値
        /// </summary>
        int TempOffsetMin { get; }

        /// <summary>
        /// 温度オフセットの最大値
        /// </summary>
        int TempOffsetMax { get; }

        /// <summary>
        /// 温度プリセットの最小値
        /// </summary>
        int PresetTempMin { get; }

        /// <summary>
        /// 温度プリセットの最大値
        /// </summary>
        int PresetTempMax { get; }
    }
}
