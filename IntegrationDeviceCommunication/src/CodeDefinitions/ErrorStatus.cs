namespace IntegrationDeviceCommunication.CodeDefinitions
{
    /// <summary>
    /// フォルトコード。 
    /// </summary>
    public enum ErrorStatus
    {
        /// <summary>未接続</summary>
        NOT_CONNECT = 0,
        /// <summary>異常無し</summary>
        NONE,
        /// <summary>センサエラー</summary>
        SENSOR,
        /// <summary>ヒーターエラー</summary>
        GRIP,
        /// <summary>ヒーター短絡</summary>
        H_SHORT,
        /// <summary>下限リミッタ</summary>
        BOT_LIM,
        /// <summary>システムフォルト</summary>
        SYSTEM
    }
}
