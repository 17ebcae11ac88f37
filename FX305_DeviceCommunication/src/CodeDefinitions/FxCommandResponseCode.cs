namespace FX305_DeviceCommunication.CodeDefinitions
{
    /// <summary>
    /// ERROR:以外の通信コマンドコードはマイコンアセンブリ上の不具合で、処理内容と無関係の値を返してきている
    /// (処理内容に応じたコードを返却しなければならないが、無関係の値を返却している)
    /// </summary>
    public enum FxCommandResponseCode
    {
        /// <summary>
        /// 17 : 該当コマンドコード 「NOP_RET」 から返却された「NOP」コマンドコードの値
        /// </summary>
        NOP_RET = 0x11,

        /// <summary>
        /// 85 : 該当コマンドコード 「GET_RET」 から返却された「GET」コマンドコードの値
        /// </summary>
        GET_RET = 0x55,

        /// <summary>
        /// 153 : 該当コマンドコード 「PUT_RET」 から返却された「PUT」コマンドコードの値
        /// </summary>
        PUT_RET = 0x99,
    }
}
