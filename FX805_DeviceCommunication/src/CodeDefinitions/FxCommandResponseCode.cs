namespace FX805_DeviceCommunication.CodeDefinitions
{
    /// <summary>
    /// Reply codes, each one more than its command: 0x10 to 0x11, 0x54 to 0x55, 0x98 to 0x99.
    /// </summary>
    public enum FxCommandResponseCode
    {
        /// <summary>
        /// FX805-データ転送コマンドレスポンス-NOP
        /// </summary>
        NOP_RET = 0x11,

        /// <summary>
        /// FX805-データ転送コマンドレスポンス-GET
        /// </summary>
        GET_RET = 0x55,

        /// <summary>
        /// FX805-データ転送コマンドレスポンス-PUT
        /// </summary>
        PUT_RET = 0x99,
    }
}
