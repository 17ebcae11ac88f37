namespace FX805_DeviceCommunication.CodeDefinitions
{
    /// <summary>
    /// ロックステータス種類
    /// </summary>
    public enum LockStatus
    {
        /// <summary>
        /// ロック解除
        /// </summary>
        Unlock,

        /// <summary>
        /// 一部ロック
        /// </summary>
        Partial,

        /// <summary>
        /// ロック中
        /// </summary>
        Lock
    }
}
