using FX305_DeviceCommunication.CodeDefinitions;
using System;
using System.Collections.Generic;

namespace FX305_DeviceCommunication.Interface
{
    /// <summary>
    /// チャンネルパラメータ
    /// </summary>
    public interface IChannelParameter
    {
        /// <summary>
        /// 温度設定値
        /// </summary>
        int SettingTemp { get; set; }

        /// <summary>
        /// 温度設定値Max
        /// </summary>
        int SettingTempMax { get; set; }

        /// <summary>
        /// 温度設定値Min
        /// </summary>
        int SettingTempMin { get; }

        /// <summary>
        /// 温度オフセット値Min
        /// </summary>
        int TempOffsetMin { get; }

        /// <summary>
        /// 温度オフセット値Max
        /// </summary>
        int TempOffsetMax { get; }

        /// <summary>
        /// プリセット値Min
        /// </summary>
        int PresetTempMin { get; }

        /// <summary>
        /// プリセット値Max
        /// </summary>
        int PresetTempMax { get; }

        /// <summary>
        /// 温度オフセット値
        /// </summary>
        int TempOffset { get; set; }

        /// <summary>
        /// プリセットパラメータ 1
        /// </summary>
        int Preset1 { get; set; }

        /// <summary>
        /// プリセットパラメータ 2
        /// </summary>
        int Preset2 { get; set; }

        /// <summary>
        /// プリセットパラメータ 3
        /// </summary>
        int Preset3 { get; set; }

        /// <summary>
        /// プリセットパラメータ 4
        /// </summary>
        int Preset4 { get; set; }

        /// <summary>
        /// プリセットパラメータ 5
        /// </summary>
        int Preset5 { get; set; }

        /// <summary>
        /// 現在動作中のプリセット番号
        /// </summary>
        int OperatePreset { get; set; }

        /// <summary>
        /// Preset値1の有効/無効
        /// </summary>
        bool IsPreset1Enabled { get; set; }

        /// <summary>
        /// Preset値2の有効/無効
        /// </summary>
        bool IsPreset2Enabled { get; set; }

        /// <summary>
        /// Preset値3の有効/無効
        /// </summary>
        bool IsPreset3Enabled { get; set; }

        /// <summary>
        /// Preset値4の有効/無効
        /// </summary>
        bool IsPreset4Enabled { get; set; }

        /// <summary>
        /// Preset値5の有効/無効
        /// </summary>
        bool IsPreset5Enabled { get; set; }

        /// <summary>
        /// 表示単位
        /// </summary>
        TempUnit TempUnit { get; set; }

        /// <summary>
        /// プリセット番号を設定します
        /// </summary>
        Action<string> SetPreset { get; set; }

        /// <summary>
        /// チャンネルパラメータを設定します
        /// </summary>
        Action<IChannelParameter> SetChannelParameter { get; set; }

        /// <summary>
        /// チャンネルパラメータファイルを読み込んで設定します
        /// </summary>
        Action<IChannelParameter, string> ReadParameterFile { get; set; }

        /// <summary>
        /// チャンネルパラメータファイルを作成します
        /// </summary>
        Func<IChannelParameter, string, string> WriteParameterFile { get; set; }

        /// <summary>
        /// チャンネルパラメータファイルの保存を行います
        /// </summary>
        Func<IChannelParameter, string, string> WriteParameterSaveFile { get; set; }

        /// <summary>
        /// FXロボラインシステム実行ファイル名とチャンネルパラメータファイルの情報
        /// </summary>
        Dictionary<string, string> OutPutParameter { get; }
    }
}
