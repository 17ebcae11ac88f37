/*
 * Byte codes for what one channel is doing: 0x00 to 0x03 are run and measuring states, 0x10 is
 * sleep, 0x80 and 0x81 mark a missing grip or tip, and 0xFF means off.
 */
namespace FX972_DeviceCommunication.CodeDefinitions
{
    // チャンネル動作状態コード
    public enum ChannelOperationStatusCode
    {
        RUN                 = 0x00,   // RUN
        TEMP                = 0x01,   // 温度連続測定中
        LEAK_VOLT           = 0x02,   // リーク電圧測定中
        TIP_EARTH_RES       = 0x03,   // Tip-アース間抵抗値測定中
        SLEEP               = 0x10,   // スリープ状態
        NO_GRIP             = 0x80,   // グリップ装着なし
        NO_TIP              = 0x81,   // チップ未装着状態
        OFF                 = 0xFF,   // このチャンネルはOFF
    }
}
