namespace IntegrationDeviceCommunication.CodeDefinitions
{
    /// <summary>
    /// ファイル種別コード。 
    /// </summary>
    public enum FileTypeCode
    {
        /// <summary>
        /// system
        /// </summary>
        Sys = 0,
        /// <summary>
        /// チャンネル
        /// </summary>
        Chn = 1
    }
}
