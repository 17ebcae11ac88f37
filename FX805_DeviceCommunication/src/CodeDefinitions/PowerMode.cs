namespace FX805_DeviceCommunication.CodeDefinitions
{
    /// <summary>
    /// Order fixes the numeric values, with NotDetect last.
    /// </summary>
    public enum PowerMode
    {
        /// <summary>
        /// パワーモード
        /// </summary>
        Power,

        /// <summary>
        /// ノーマルモード
        /// </summary>
        Normal,

        /// <summary>
        /// パワーノーマルの区別なく未検知できたもの
        /// </summary>
        NotDetect,
    }
}
