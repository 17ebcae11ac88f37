namespace FX805_DeviceCommunication.CodeDefinitions
{
    /// <summary>
    /// Command codes sent to the device; each reply code is the command code plus one.
    /// </summary>
    public enum FxCommandCode
    {
        /// <summary>
        /// FX805-データ転送コマンド-NOP
        /// </summary>
        NOP = 0x10,

        /// <summary>
        /// FX805-データ転送コマンド-GET
        /// </summary>
        GET = 0x54,

        /// <summary>
        /// FX805-データ転送コマンド-PUT
        /// </summary>
        PUT = 0x98,
    }
}
