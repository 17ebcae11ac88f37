namespace FX305_DeviceCommunication.CodeDefinitions
{
    /// <summary>
    /// 温度単位
    /// </summary>
    public enum TempUnit
    {
        /// <summary>
        /// C is 0, the enum default, so an unset value means Celsius.
        /// </summary>
        C,
        F,
    }
}
