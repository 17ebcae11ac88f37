namespace FX305_DeviceCommunication.CodeDefinitions
{
    /// <summary>
    /// チャンネル状態取得(get_channel_status)の結果
    /// </summary>
    public enum ChannelStatusCode
    {
        /// <summary>
        ///  0 : ランナップ終了
        /// </summary>
        RUN = 0,

        /// <summary>
        ///  1 : 温度上昇中
        /// </summary>
        TEMP,

        /// <summary>
        ///  2 : リークボルト測定中
        /// </summary>
        LEAK_VOLT,

        /// <summary>
        ///  3 : チップ-アース間抵抗算出中
        /// </summary>
        TIP_EARTH_RES = 0x03,

        /// <summary>
        /// 16 : チップスリープ
        /// </summary>
        SLEEP = 0x10,

        /// <summary>
        /// 17 : チップスタンバイ
        /// </summary>
        STANDBY,

        /// <summary>
        /// 32 : 自動校正終了
        /// </summary>
        AUTO_CAL_COMP = 0x20,

        /// <summary>
        /// 128 : グリップ部未接続
        /// </summary>
        NO_GRIP = 0x80,

        /// <summary>
        /// 129 : 異常有り：チップ未接続
        /// </summary>
        NO_TIP,

        /// <summary>
        /// 255 : チャンネル電源OFF
        /// </summary>
        OFF = 255,
    }

}
