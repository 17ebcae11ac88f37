namespace FX305_DeviceCommunication.CodeDefinitions
{
    /// <summary>
    /// ファイル名
    /// </summary>
    public enum FileTypeCode
    {
        /// <summary>
        /// ステーション設定ファイル
        /// </summary>
        Sys,

        /// <summary>
        /// チャンネルパラメータファイル
        /// </summary>
        Chn,
    }
}
