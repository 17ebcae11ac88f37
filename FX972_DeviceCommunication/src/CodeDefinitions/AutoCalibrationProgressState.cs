/*
 * Numbers the steps of an automatic calibration run in order from 0x00 to 0x06: start,
 * temperature, offset change, first judgment, leak voltage, tip-earth resistance and final
 * judgment.
 */
namespace FX972_DeviceCommunication.CodeDefinitions
{
    // 自動キャリブレーション状態コード
    public enum AutoCalibrationProgressState
    {
        Startup = 0x00,                     // 自動キャリブレーション開始
        TempReceiving = 0x01,               // 温度受信中
        ChangeOffset = 0x02,                // オフセット変更中
        FirstJudgmentDisplay = 0x03,        // 一次判定
        LeakVoltReceiving = 0x04,           // リーク電圧受信中
        TipEarthResReceiving = 0x05,        // Tip-アース間抵抗値受信中
        LastJudgmentDisplay = 0x06,         // 最終判定
    }
}
