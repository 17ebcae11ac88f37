namespace FX805_DeviceCommunication.CodeDefinitions

{
    /// <summary>
    /// Steps of the auto-calibration display, declared in the order they are shown; the numeric
    /// values follow declaration order.
    /// </summary>
    public enum AutoCalibrationProgressState
    {
        /// <summary>
        /// 起動中
        /// </summary>
        Startup,

        /// <summary>
        /// こて先温度受信中
        /// </summary>
        TempReceiving,

        /// <summary>
        /// オフセット変更
        /// </summary>
        ChangeOffset,

        /// <summary>
        /// 1回目のジャッジ結果を表示
        /// </summary>
        FirstJudgmentDisplay,

        /// <summary>
        /// リーク電圧受信中
        /// </summary>
        LeakVoltReceiving,

        /// <summary>
        /// チップ-アース間抵抗受信中
        /// </summary>
        TipEarthResReceiving,

        /// <summary>
        /// 2回目のジャッジ結果を表示
        /// </summary>
        LastJudgmentDisplay
    }
}
