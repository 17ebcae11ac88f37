namespace FX805_DeviceCommunication.CodeDefinitions
{
    /// <summary>
    /// Codes sent big-endian in two bytes at the start of a change notice payload.
    /// </summary>
    public enum ModifyResultCode
    {
        /// <summary>
        /// チャンネル状態
        /// </summary>
        CHANNEL_STAT = 0x02,

        /// <summary>
        /// グリップタイプ
        /// </summary>
        GRIP_TYPE = 0x03,

        /// <summary>
        /// チップ情報
        /// </summary>
        TIP_INFO = 0x04,

        /// <summary>
        /// ファイル
        /// </summary>
        FILE = 0x0401,

        /// <summary>
        /// 測定温度
        /// </summary>
        MEAS_TEMP = 0x0501,

        /// <summary>
        /// リーク電圧
        /// </summary>
        LEAK_VOLT = 0x0502,

        /// <summary>
        /// チップ-アース間抵抗
        /// </summary>
        TIP_EARTH_RES = 0x0503
    }
}
