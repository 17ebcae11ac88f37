namespace FX305_DeviceCommunication.CodeDefinitions
{
    /// <summary>
    /// ステーション動作状態取得(get_operation_status)の最終エラー状態
    /// </summary>
    public enum ErrorStatus
    {
        /// <summary>
        /// 0 : 電源スイッチがOFF または 通信切断状態
        /// </summary>
        NOT_CONNECT = 0,
        /// <summary>
        /// 1 : エラー無し
        /// </summary>
        NONE,
        /// <summary>
        /// 2 : センサエラー
        /// </summary>
        SENSOR,
        /// <summary>
        /// 3 : グリップ部エラー
        /// </summary>
        GRIP,
        /// <summary>
        /// 4 : ヒータ短絡エラー
        /// </summary>
        H_SHORT,
        /// <summary>
        /// 5 : ボトム上限エラー
        /// </summary>
        BOT_LIM,
        /// <summary>
        /// 6 : システムエラー
        /// </summary>
        SYSTEM,
        /// <summary>
        /// 7 : リークエラー
        /// </summary>
        LEAK,
    }
}
