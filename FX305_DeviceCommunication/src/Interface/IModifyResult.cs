namespace FX305_DeviceCommunication.Interface
{
    /// <summary>
    /// modifyレスポンス
    /// </summary>
    public interface IModifyResult
    {
        /// <summary>
        /// IDチップID (半角英数16文字)
        /// </summary>
        string GripId { get; set; }

        /// <summary>
        /// IDチップ温度更新時間 (半角数値5文字)
        /// </summary>
        string TemperatureUpdateInterval { get; set; }

        /// <summary>
        /// 測定温度 (半角符号付き整数5文字)
        /// 単位：摂氏
        /// </summary>
        string MeasurementTemperature { get; set; }

        /// <summary>
        /// リークボルト値 (半角数値4文字)
        /// </summary>
        string LeakVolt { get; set; }

        /// <summary>
        /// チップ-アース間抵抗値 (半角数値4文字)
        /// </summary>
        string TipEarthResistance { get; set; }
    }
}
