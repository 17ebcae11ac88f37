namespace FX805_DeviceCommunication.CodeDefinitions
{
    /// <summary>
    /// レスポンスのサブステータス
    /// </summary>
    public enum SubStatusCode
    {
        /// <summary>
        /// 正常
        /// </summary>
        OK = 0x00,

        /// <summary>
        /// ビジー
        /// </summary>
        BUSY = 0x08,

        /// <summary>
        /// エラー発生中
        /// </summary>
        ERR_OCCUR = 0x80,

        /// <summary>
        /// コマンド実行出来ない状態
        /// </summary>
        COM_NOT_EXEC = 0x88,

        /// <summary>
        /// 値が変更された
        /// 非同期要求
        /// </summary>
        MODIFY_OCCURED = 0xFF
    }
}
