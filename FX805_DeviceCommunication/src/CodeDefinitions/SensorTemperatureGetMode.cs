namespace FX805_DeviceCommunication.CodeDefinitions
{
    /// <summary>
    /// Single reads channel one only; List reads every channel.
    /// </summary>
    public enum SensorTemperatureGetMode
    {
        /// <summary>
        /// チャンネル1のみ
        /// </summary>
        Single,

        /// <summary>
        /// リスト
        /// </summary>
        List,
    }
}
