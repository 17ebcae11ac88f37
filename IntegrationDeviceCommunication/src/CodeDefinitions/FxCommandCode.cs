namespace IntegrationDeviceCommunication.CodeDefinitions
{
    /// <summary>
    /// コマンドコード。
    /// </summary>
    public enum FxCommandCode
    {
        /// <summary>
        /// 「空」した後に「予約」を設定して戻り値として返すコード(ハートビート、通信切断など)で使われる可能性があります。
        /// </summary>
        NOP = 0x10,

        /// <summary>
        /// 状態取得
        /// </summary>
        GET = 0x54,

        /// <summary>
        /// 状態更新
        /// </summary>
        PUT = 0x98
    }
}
