namespace IntegrationDeviceCommunication.CodeDefinitions
{
    /// <summary>
    /// 温度単位コード。
    /// </summary>
    public enum TempUnit
    {
        /// <summary>℃</summary>
        C = 0,
        /// <summary>℉</summary>
        F = 1
    }
}
