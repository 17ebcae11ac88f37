namespace FX305_DeviceCommunication.CodeDefinitions
{
    /// <summary>
    /// ソフト対象機器
    /// </summary>
    public enum SolderingStationApp
    {
        /// <summary>
        /// FX805
        /// </summary>
        FX805 = 0,

        /// <summary>
        /// FX305
        /// </summary>
        FX305 = 1,

        /// <summary>
        /// FX971
        /// </summary>
        FX971 = 2,

        /// <summary>
        /// FX972
        /// </summary>
        FX972 = 3,
    }
}
