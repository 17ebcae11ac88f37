namespace FX305_DeviceCommunication.CodeDefinitions
{
    /// <summary>
    /// 修正通知取得 (get_modify) の結果
    /// </summary>
    public enum ModifyResultCode
    {
        /// <summary>
        /// 2 : 型名1<チャンネル状態の変化通知>
        /// </summary>
        CHANNEL_STAT = 0x0002,

        /// <summary>
        /// 3 : 型名2<IDチップ着脱の変化通知>
        /// </summary>
        GRIP_TYPE = 0x0003,

        /// <summary>
        /// 1025 : 型名8<ファイル変化通知>
        /// </summary>
        FILE = 0x401,

        /// <summary>
        /// 1281 : 型名9<測定温度の変化通知>
        /// </summary>
        MEAS_TEMP = 0x501,

        /// <summary>
        /// 1282 : 型名10<リークボルトの変化通知>
        /// </summary>
        LEAK_VOLT,

        /// <summary>
        /// 1283 : 型名11<チップ-アース間抵抗の変化通知>
        /// </summary>
        TIP_EARTH_RES,
    }
}
