namespace IntegrationDeviceCommunication.CodeDefinitions
{
    /// <summary>
    /// ロック状態コード。
    /// </summary>
    public enum LockStatus
    {
        /// <summary>解除</summary>
        Unlock = 0,
        /// <summary>一部ロック</summary>
        Partial = 1,
        /// <summary>全ロック</summary>
        Lock = 2,
    }
}
