namespace FX305_DeviceCommunication.CodeDefinitions
{
    /// <summary>
    /// チップ型式に合わせた設定
    /// </summary>
    public enum SolderPotSize
    {
        /// <summary>
        /// ハンダbot (ハンドピース) 50 mm
        /// </summary>
        SOL_POT_050 = 50,
        /// <summary>
        /// ハンダbot (ハンドピース) 75 mm
        /// </summary>
        SOL_POT_075 = 75,
        /// <summary>
        /// ハンダbot (ハンドピース) 100 mm
        /// </summary>
        SOL_POT_100 = 100,
    }
}
