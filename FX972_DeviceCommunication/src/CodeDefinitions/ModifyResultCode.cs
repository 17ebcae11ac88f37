namespace FX972_DeviceCommunication.CodeDefinitions
{
    // Modifyコードの結果コード
    public enum ModifyResultCode
    {
        /// <summary>
        /// High byte groups the codes by area, low byte picks the item within it.
        /// </summary>
        ID                  = 0x0001, // ID
        CHANNEL_STAT        = 0x0002, // チャンネル動作状態
        GRIP_TYPE           = 0x0003, // グリップ種類
        TIP_INFO            = 0x0004, // チップ始動情報
        OFFSET              = 0x0102, // オフセット値
        PRESET              = 0x0103, // プリセット値
        FILE                = 0x0401, // ファイル
        MEAS_TEMP           = 0x0501, // 測定温度
        LEAK_VOLT           = 0x0502, // リーク電圧
        TIP_EARTH_RES       = 0x0503, // Tip-Earth間抵抗値
        TEST_RESULT         = 0x0521, // 点検結果
    }
}
