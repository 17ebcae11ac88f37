namespace FX972_DeviceCommunication.CodeDefinitions
{
    public enum OperationStatusCode
    {
        /// <summary>
        /// Flags sit above the low two bits, which are always zero.
        /// </summary>
        SHUT_OFF        = 0b000000_00, // SHUT OFF 状態
        RUN             = 0b000100_00, // ＲＵＮ状態
        MEAS_COMP       = 0b010000_00, // 測定完了
        FIRM_UPDATE     = 0b100010_00, // ファームアップ中
    }
}
