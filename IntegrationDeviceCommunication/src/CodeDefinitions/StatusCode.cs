namespace IntegrationDeviceCommunication.CodeDefinitions
{
    /// <summary>
    /// ステータスコード。
    /// </summary>
    public enum StatusCode
    {
        /// <summary>
        /// 正常
        /// </summary>
        OK = 0x00,

        /// <summary>
        /// 装置未接続
        /// </summary>
        COM_NOT_FOUND = 0xA1,

        /// <summary>
        /// 不正フォーマット
        /// </summary>
        SCOM_INVALID = 0xA2,

        /// <summary>
        /// データーフィールド不正
        /// </summary>
        DATA_INVALID = 0xA3,

        /// <summary>
        /// チェックサムエラー
        /// </summary>
        CHECK_SUM_ERR = 0xA4,

        /// <summary>
        /// ラインフォーマットのエラー
        /// </summary>
        COM_FORM_INVALID = 0xAF
    }
}
