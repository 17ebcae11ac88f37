namespace FX305_DeviceCommunication.CodeDefinitions
{
    /// <summary>
    /// ステーション動作状態確認 (get_operation_status) の結果
    /// </summary>
    public enum OperationStatusCode
    {
        /// <summary>
        /// 00 : シャットオフ状態
        /// </summary>
        SHUT_OFF = 0,

        /// <summary>
        /// 01 : スリープ状態
        /// </summary>
        SLEEP,

        /// <summary>
        /// 16 : ラン状態
        /// </summary>
        RUN = 0x10,

        /// <summary>
        /// 17 : ストップ状態
        /// </summary>
        STOP,

        /// <summary>
        /// 64 : 測定終了状態
        /// </summary>
        MEAS_COMP = 0x40,
    }
}
