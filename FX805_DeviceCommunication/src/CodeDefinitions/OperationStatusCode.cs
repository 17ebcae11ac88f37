namespace FX805_DeviceCommunication.CodeDefinitions
{
    /// <summary>
    /// Values of the first data byte of an operation state reply.
    /// </summary>
    public enum OperationStatusCode
    {
        /// <summary>
        /// 電源OFF
        /// </summary>
        SHUT_OFF = 0x00,

        /// <summary>
        /// スリープ
        /// </summary>
        SLEEP = 0x01,

        /// <summary>
        /// 運転
        /// </summary>
        RUN = 0x10,

        /// <summary>
        /// 停止
        /// </summary>
        STOP = 0x11,

        /// <summary>
        /// 測定完了
        /// </summary>
        MEAS_COMP = 0x40
    }
}
