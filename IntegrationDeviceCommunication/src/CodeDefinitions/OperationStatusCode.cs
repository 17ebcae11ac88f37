namespace IntegrationDeviceCommunication.CodeDefinitions
{
    /// <summary>
    /// 計測状態を表すステータス動作コード。
    /// </summary>
    public enum OperationStatusCode
    {
        /// <summary>電源OFF</summary>
        SHUT_OFF = 0,
        /// <summary>スリープ</summary>
        SLEEP = 1,
        /// <summary>動作中</summary>
        RUN = 16,
        /// <summary>スタンバイ中</summary>
        STOP = 17,
        /// <summary>計測完了</summary>
        MEAS_COMP = 64,
    }
}
