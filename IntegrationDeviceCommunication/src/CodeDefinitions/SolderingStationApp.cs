namespace IntegrationDeviceCommunication.CodeDefinitions
{
    /// <summary>
    /// 装置種別
    /// </summary>
    public enum SolderingStationApp
    {
        /// <summary>
        /// FX-805
        /// </summary>
        FX805 = 0,

        /// <summary>
        /// FX-305
        /// </summary>
        FX305 = 1,

        /// <summary>
        /// FX-971
        /// </summary>
        FX971 = 2,

        /// <summary>
        /// FX-972
        /// </summary>
        FX972 = 3,
    }
}
