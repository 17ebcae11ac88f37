namespace FX972_DeviceCommunication.CodeDefinitions
{
    // エラーステータス
    public enum ErrorStatus
    {
        /// <summary>
        /// Zero means not connected, so a default or unset value does not read as no error.
        /// </summary>
        NOT_CONNECT     = 0x00,  // 未接続
        NONE            = 0x01,  // エラー無し
        SENSOR          = 0x02,  // SENSORエラー
        GRIP            = 0x03,  // チップ未装着
        H_SHORT         = 0x04,  // ヒーター短絡
        BOT_LIM         = 0x05,  // 下限温度エラー
        SYSTEM          = 0x06,  // SYSTEMエラー
    }
}
