using IntegrationDeviceCommunication.CodeDefinitions;

namespace IntegrationDeviceCommunication.Interface
{
    /// <summary>
    /// 自動校正
    /// </summary>
    public interface IAutoCalibration
    {
        /// <summary>
        /// 自動校正状態 
        /// </summary>
        AutoCalibrationProgressState DisplayState { get; set; }

        /// <summary>
        /// 自動校正経過時間 
        /// </summary>
        string DisplayTime { get; set; }
    
        /// <summary>
        /// 自動校正結果 
        /// </summary>
        string Result { get; set; }

        /// <summary>
        /// 測定温度
        /// </summary>
        int? MeasurementTemp { get; set; }

        /// <summary>
        /// ホットオフセット下限以上のオフセット値
        /// </summary>
        int? Offset { get; set; }

        /// <summary>
        /// リーク電圧値 
        /// </summary>
        string LeakVolt { get; set; }
        
        /// <summary>
        /// チップ-アース抵抗値 
        /// </summary>
        string TipEarthRes { get; set; }

        /// <summary>
        /// 自動校正状態を表示
        /// </summary>
        void CheckAutoCalState();
    }
}
