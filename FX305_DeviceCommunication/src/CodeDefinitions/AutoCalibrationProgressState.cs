namespace FX305_DeviceCommunication.CodeDefinitions
{
    /// <summary>
    /// オフセット自動校正結果データの取得 (get_ac_result) の結果
    /// </summary>
    public enum AutoCalibrationProgressState
    {
        /// <summary>
        /// 0 : 起動中
        /// </summary>
        Startup = 0,

        /// <summary>
        /// 1 : 温度取得中（1回目）
        /// </summary>
        TempReceiving,

        /// <summary>
        /// 2 : オフセット変更、測定指示中
        /// </summary>
        ChangeOffset,

        /// <summary>
        /// 3 : 首振り判定出力状態（1回目）
        /// </summary>
        FirstJudgmentDisplay,

        /// <summary>
        /// 4 : リークボルト自動校正中
        /// </summary>
        LeakVoltReceiving,

        /// <summary>
        /// 5 : チップ-アース間抵抗取得中
        /// </summary>
        TipEarthResReceiving,

        /// <summary>
        /// 6 : 首振り判定出力状態（最終）
        /// </summary>
        LastJudgmentDisplay,
    }
}
