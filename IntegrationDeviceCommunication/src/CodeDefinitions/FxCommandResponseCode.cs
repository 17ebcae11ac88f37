namespace IntegrationDeviceCommunication.CodeDefinitions
{
    /// <summary>
    /// コマンドコード。
    /// </summary>
    public enum FxCommandResponseCode
    {
        /// <summary>
        /// 「空」した後に「予約」を設定して戻り値として返すコード(ハートビート、通信切断など)で使われる可能性があります。
        /// </summary>
        NOP_RET = 0x11,

        /// <summary>
        /// 状態取得
        /// </summary>
        GET_RET = 0x55,

        /// <summary>
        /// 状態更新
        /// </summary>
        PUT_RET = 0x99
    }
}
