using FX805_DeviceCommunication.CodeDefinitions;

namespace FX805_DeviceCommunication.Interface
{
    /// <summary>
    /// Model of auto-calibration progress for display, refreshed by CheckAutoCalState.
    /// </summary>
    public interface IAutoCalibration
    {
        /// <summary>
        /// 現在の画面表示状態
        /// </summary>
        AutoCalibrationProgressState DisplayState { get; set; }

        /// <summary>
        /// 画面に表示する秒数
        /// </summary>
        string DisplayTime { get; set; }

        /// <summary>
        /// 結果
        /// </summary>
        string Result { get; set; }

        /// <summary>
        /// こて先温度 (設定温度 から、自動校正ステータス取得コマンドで得られる offset 値を引いた値)
        /// こて先温度
        /// </summary>
        int? MeasurementTemp { get; set; }

        /// <summary>
        /// OFFSET値
        /// </summary>
        int? Offset { get; set; }

        /// <summary>
        /// リーク電圧
        /// </summary>
        string LeakVolt { get; set; }

        /// <summary>
        /// チップ-アース間抵抗
        /// </summary>
        string TipEarthRes { get; set; }

        /// <summary>
        /// デバイスにステータスを問合せて、モデル状態を最新に更新します
        /// </summary>
        void CheckAutoCalState();
    }
}
