namespace FX305_DeviceCommunication.CodeDefinitions
{
    /// <summary>
    /// エラーコードを定義したクラスです
    /// </summary>
    public enum StatusCode
    {
        /// <summary>
        /// 0 : 指令成功
        /// </summary>
        OK = 0,

        /// <summary>
        /// 161 : 該当するコマンド対象機器が見つからない
        /// </summary>
        COM_NOT_FOUND = 0xA1,

        /// <summary>
        /// 162 : 存在しないコマンド
        /// </summary>
        SCOM_INVALID,

        /// <summary>
        /// 163 : データ異常
        /// </summary>
        DATA_INVALID,

        /// <summary>
        /// 164 : チェックサムエラー（転送エラー）
        /// </summary>
        CHECK_SUM_ERR,


        /// <summary>
        /// 175 : 送信データが正しくない
        /// </summary>
        COM_FORM_INVALID = 0xAF,
    }
}
