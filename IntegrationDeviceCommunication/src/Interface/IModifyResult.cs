namespace IntegrationDeviceCommunication.Interface
{
    /// <summary>
    /// 状態変更
    /// </summary>
    public interface IModifyResult
    {
        /// <summary>
        ///ヒーター種別
        /// </summary>
        string GripId { get; set; }

        /// <summary>
        /// 温度表示更新周期
        /// </summary>
        string TemperatureUpdateInterval { get; set; }

        /// <summary>
        /// 測定温度
        /// </summary>
        string MeasurementTemperature { get; set; }

        /// <summary>
        /// リーク電圧値
        /// </summary>
        string LeakVolt { get; set; }

        /// <summary>
        ///チップ-アース抵抗値
        /// </summary>
        string TipEarthResistance { get; set; }
    }
}
