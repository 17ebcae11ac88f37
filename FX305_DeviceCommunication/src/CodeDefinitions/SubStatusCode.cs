namespace FX305_DeviceCommunication.CodeDefinitions
{
    /// <summary>
    /// サブステータス
    /// </summary>
    public enum SubStatusCode
    {
        /// <summary>
        /// 0 : 指示実行可能
        /// </summary>
        OK = 0,

        /// <summary>
        /// 8 : 多重要求によって指示に応答できない
        /// </summary>
        BUSY = 0x08,

        /// <summary>
        /// 128 : エラー発生中
        /// </summary>
        ERR_OCCUR = 0x80,

        /// <summary>
        /// 136 : ステーションのモード変更失敗によって指示が実行できない
        /// </summary>
        COM_NOT_EXEC = 0x88,

        /// <summary>
        /// 255 : 修正通知がある時
        /// </summary>
        MODIFY_OCCURED = 255,
    }
}
