namespace FX305_DeviceCommunication.CodeDefinitions
{
    /// <summary>
    /// 通信コマンドコード
    /// </summary>
    public enum FxCommandCode
    {
        /// <summary>
        /// 16 : NOP
        /// </summary>
        NOP = 0x10,

        /// <summary>
        /// 84 : GET
        /// </summary>
        GET = 0x54,

        /// <summary>
        /// 152 : PUT
        /// </summary>
        PUT = 0x98,
    }
}
