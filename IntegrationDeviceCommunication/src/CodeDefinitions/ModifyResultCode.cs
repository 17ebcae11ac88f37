namespace IntegrationDeviceCommunication.CodeDefinitions
{
    /// <summary>
    /// 変更項目コード。
    /// </summary>
    public enum ModifyResultCode
    {
        /// <summary>チャンネルステータス</summary>
        CHANNEL_STAT = 2,
        /// <summary>ヒーター種別</summary>
        GRIP_TYPE = 3,
        /// <summary>FILEデータ</summary>
        FILE = 1025,
        /// <summary>計測温度</summary>
        MEAS_TEMP = 1281,
        /// <summary>リーク電圧値</summary>
        LEAK_VOLT = 1282,
        /// <summary>チップ-アース抵抗値</summary>
        TIP_EARTH_RES = 1283
    }
}
