namespace IntegrationDeviceCommunication.CodeDefinitions
{
    /// <summary>
    /// サブステータスコード。
    /// </summary>
    public enum SubStatusCode
    {
        /// <summary>Null</summary>
        OK = 0x00,

        /// <summary>別コマンドの実行中</summary>
        BUSY = 0x08,

        /// <summary>装置エラー発生</summary>
        ERR_OCCUR = 0x80,
       
        /// <summary>装置で実行不能のコマンド</summary>
        COM_NOT_EXEC = 0x88,

        /// <summary>変更があった</summary>
        MODIFY_OCCURED = 0xFF        
    }
}
