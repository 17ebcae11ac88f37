namespace FX305_DeviceCommunication.CodeDefinitions
{
    /// <summary>
    /// ロック状態
    /// </summary>
    public enum LockStatus
    {
        /// <summary>
        /// ロック解除
        /// </summary>
        Unlock,
        /// <summary>
        /// 部分ロック
        /// </summary>
        Partial,
        /// <summary>
        /// フルロック
        /// </summary>
        Lock,
    }
}
