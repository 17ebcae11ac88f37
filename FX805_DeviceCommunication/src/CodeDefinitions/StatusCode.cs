namespace FX805_DeviceCommunication.CodeDefinitions
{
    /// <summary>
    /// レスポンスのメインステータス
    /// </summary>
    public enum StatusCode
    {
        /// <summary>
        /// 正常
        /// </summary>
        OK = 0x00,

        /// <summary>
        /// 通信相手未接続
        /// </summary>
        COM_NOT_FOUND = 0xA1,

        /// <summary>
        /// 無効コマンド
        /// </summary>
        SCOM_INVALID = 0xA2,

        /// <summary>
        /// 無効データ
        /// </summary>
        DATA_INVALID = 0xA3,

        /// <summary>
        /// チェックサムエラー
        /// </summary>
        CHECK_SUM_ERR = 0xA4,

        /// <summary>
        /// コマンドフォーマットエラー
        /// </summary>
        COM_FORM_INVALID = 0xAF
    }
}
