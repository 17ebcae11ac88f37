using FX305_DeviceCommunication.CodeDefinitions;
using System;

namespace FX305_DeviceCommunication.Interface
{
    /// <summary>
    /// ステーション動作状態取得(get_operation_status)の結果を格納するクラス
    /// </summary>
    public interface IOperationStatusResult
    {
        /// <summary>
        /// ステーション動作状態 (1バイト)
        /// </summary>
        OperationStatusCode OperationStatus { get; set; }

        /// <summary>
        /// 最終エラー状態 (1バイト)
        /// </summary>
        ErrorStatus LastErrorStatus { get; set; }

        /// <summary>
        /// チャンネル状態 (1バイト)
        /// </summary>
        ChannelStatusCode ChannelStatus { get; set; }

        /// <summary>
        /// ID (半角英数16文字)
        /// </summary>
        string Id { get; set; }

        /// <summary>
        /// ステーションのバージョン情報 (半角英数4文字)
        /// </summary>
        string StationVersionInfo { get; set; }

        /// <summary>
        /// チップ現在温度 (半角符号付き整数5文字)
        /// 単位：摂氏
        /// </summary>
        int SensorTemperature { get; set; }

        /// <summary>
        /// チップ温度設定値 (半角符号付き整数5文字)
        /// 単位：摂氏
        /// </summary>
        int SettingTemperature { get; set; }

        /// <summary>
        /// 表示単位
        /// </summary>
        TempUnit TempUnit { get; set; }

        /// <summary>
        /// ステーションのバージョン情報を設定します
        /// </summary>
        Action<string> SetStationVersionInfo { get; set; }

        /// <summary>
        /// 個別IDを設定します
        /// </summary>
        Action<string> SetIndividualId { get; set; }

        /// <summary>
        /// ヒータ動作時間
        /// 単位：秒（最大値は4バイトのうち下位3バイトのみ有効、最大値 16,777,215個体により変更）
        /// </summary>
        int HeaterOperationTime { get; set; }
    }
}
