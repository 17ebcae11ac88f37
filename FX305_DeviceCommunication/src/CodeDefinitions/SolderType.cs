namespace FX305_DeviceCommunication.CodeDefinitions
{
    /// <summary>
    /// 使用するハンダ種類
    /// </summary>
    public enum SolderType
    {
        /// <summary>
        /// Sn-Pb
        /// </summary>
        Sn_Pb,

        /// <summary>
        /// Sn-Ag-Cu
        /// </summary>
        Sn_Ag_Cu,

        /// <summary>
        /// Sn-Cu
        /// </summary>
        Sn_Cu,

        /// <summary>
        /// Sn (鉛フリー)
        /// </summary>
        Sn,

        /// <summary>
        /// Sn-Bi (鉛フリー)
        /// </summary>
        Sn_Bi,
    }
}
