using IntegrationDeviceCommunication.CodeDefinitions;
using System;
using System.Collections.Generic;

namespace IntegrationDeviceCommunication.Interface
{
    /// <summary>
    /// チャンネルパラメータインタフェース。
    /// </summary>
    public interface IChannelParameter
    {
        /// <summary>
        /// 設定温度
        /// </summary>
        int SettingTemp { get; set; }

        /// <summary>
        /// 設定温度最大値
        /// </summary>
        int SettingTempMax { get; }

        /// <summary>
        /// 設定温度最小値
        /// </summary>
        int SettingTempMin { get; }

        /// <summary>
        /// オフセット最小値
        /// </summary>
        int TempOffsetMin { get; }

        /// <summary>
        /// オフセット最大値
        /// </summary>
        int TempOffsetMax { get; }
        
        /// <summary>
        /// 温度補正値
        /// </summary>
        int TempOffset { get; set; }

        /// <summary>
        /// プリセット1
        /// </summary>        
        int Preset1 { get; set; }

        /// <summary>
        /// プリセット2
        /// </summary>  
        int Preset2 { get; set; }

        /// <summary>
        /// プリセット3
        /// </summary>  
        int Preset3 { get; set; }

        /// <summary>
        /// プリセット4
        /// </summary>  
        int Preset4 { get; set; }

        /// <summary>
        ///  プリセット5
        /// </summary>  
        int Preset5 { get; set; }

        /// <summary>
        /// 動作中プリセット番号
        /// </summary>
        int OperatePreset { get; set; }

        /// <summary>
        /// プリセット1有効状態
        /// </summary>
        bool IsPreset1Enabled { get; set; }

        /// <summary>
        /// プリセット2有効状態
        /// </summary>
        bool IsPreset2Enabled { get; set; }

        /// <summary>
        /// プリセット3有効状態
        /// </summary>
        bool IsPreset3Enabled { get; set; }

        /// <summary>
        /// プリセット4有効状態
        /// </summary>
        bool IsPreset4Enabled { get; set; }

        /// <summary>
        /// プリセット5有効状態
        /// </summary>
        bool IsPreset5Enabled { get; set; }

        /// <summary>
        /// プリセット最小値
        /// </summary>
        int PresetTempMin { get; }

        /// <summary>
        /// プリセット最大値
        /// </summary>
        int PresetTempMax { get; }

        /// <summary>
        /// 温度単位コード
        /// </summary>
        TempUnit TempUnit { get; set; }

        /// <summary>
        /// 選択プリセット書込み設定
        /// </summary>
        Action<string> SetPreset { get; set; }

        /// <summary>
        /// フロントパネル操作パラメータ設定
        /// </summary>
        Action<IChannelParameter> SetChannelParameter { get; set; }

        /// <summary>
        /// フロントパネル操作パラメータ読込み
        /// </summary>
        Action<IChannelParameter, string> ReadParameterFile { get; set; }
        
        /// <summary>
        /// フロントパネル操作パラメータ書込み
        /// </summary>
        Func<IChannelParameter, string, string> WriteParameterFile { get; set; }

        /// <summary>
        /// フロントパネル操作パラメータ保存
        /// </summary>
        Func<IChannelParameter, string, string> WriteParameterSaveFile { get; set; }

        /// <summary>
        /// 出力用パラメータ格納辞書。
        /// </summary>
        Dictionary<string, string> OutPutParameter { get; }
    }
}
