using FX305_DeviceCommunication.CodeDefinitions;

namespace FX305_DeviceCommunication.Interface
{
    /// <summary>
    /// 校正の管理クラス
    /// </summary>
    public interface IAutoCalibration
    {
        /// <summary>
        /// キャリブレーションの状態
        /// </summary>
        AutoCalibrationProgressState DisplayState { get; set; }

        /// <summary>
        /// キャリブレーションの表示時間
        /// </summary>
        string DisplayTime { get; set; }

        /// <summary>
        /// キャリブレーションの結果
        /// </summary>
        string Result { get; set; }

        /// <summary>
        /// 測定温度
        /// </summary>
        int? MeasurementTemp { get; set; }

        /// <summary>
        /// 求めたOffset値
        /// </summary>
        int? Offset { get; set; }

        /// <summary>
        /// リークボルト値
        /// </summary>
        string LeakVolt { get; set; }

        /// <summary>
        /// チップ-アース間抵抗値
        /// </summary>
        string TipEarthRes { get; set; }

        /// <summary>
        /// キャリブレーションのステータスをチェックします
        /// </summary>
        void CheckAutoCalState();
    }
}
