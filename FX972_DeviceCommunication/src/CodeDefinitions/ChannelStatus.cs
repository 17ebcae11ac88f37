namespace FX972_DeviceCommunication.CodeDefinitions
{
    // チャンネルステータス
    public enum ChannelStatus
    {
        /// <summary>
        /// Two-bit value, one bit per channel; zero stands for both channels, not for neither.
        /// </summary>
        All = 0b00,      // 両チャンネルがRUN
        CH1 = 0b01,      // Channel 1のみがRUN
        CH2 = 0b10,      // Channel 2のみがRUN
    }
}
