namespace IntegrationDeviceCommunication.CodeDefinitions
{
    /// <summary>
    /// 自動校正状態コード。
    /// </summary>
    public enum AutoCalibrationProgressState
    {
        /// <summary>起動中</summary>
        Startup = 0,
        /// <summary>温度受信中</summary>
        TempReceiving = 1,
        /// <summary>オフセット中</summary>
        ChangeOffset = 2,
        /// <summary>初回判定中</summary>
        FirstJudgmentDisplay = 3,
        /// <summary>リーク電圧受信中</summary>
        LeakVoltReceiving = 4,
        /// <summary>チップ-アース抵抗受信中</summary>
        TipEarthResReceiving = 5,
        /// <summary>最終判定中</summary>
        LastJudgmentDisplay = 6,
    }
}
