using FX305_DeviceCommunication.CodeDefinitions;
using System;
using System.Collections.Generic;

namespace FX305_DeviceCommunication.Results
{
    /// <summary>
    /// ステーション動作状態取得 (get_operation_status) の結果をカプセル化したクラスです
    /// </summary>
    public class OperationStatusResult : Response
    {
        /// <summary>
        /// ステーション動作状態取得 (get_operation_status) の結果からインスタンスを返します
        /// </summary>
        /// <param name="response"></param>
        /// <returns></returns>
        public static OperationStatusResult Create(IReadOnlyList<byte> response)
            => new OperationStatusResult(response);

        /// <summary>
        /// 引数のresponseのバイナリデータから、OperationStatusResultを作成します
        /// </summary>
        /// <param name="response"></param>
        private OperationStatusResult(IReadOnlyList<byte> response) : base(response)
        {
            // Empty data leaves OperationStatus at 0 (SHUT_OFF), so IsRun, IsStop and IsMeasComp
            // all return false.
            if (DataBytes.Length <= 0)
                return;

            // The first data byte is the state. IsModifyOccured depends only on the header's sub
            // status, so it works even with empty data.
            OperationStatus = (OperationStatusCode)Enum.ToObject(typeof(OperationStatusCode), DataBytes[0]);
        }

        /// <summary>
        /// ステーション動作状態 (1バイト)
        /// </summary>
        public OperationStatusCode OperationStatus { get; set; }

        /// <summary>
        /// ラン、ストップの状態かどうか
        /// </summary>
        /// <returns></returns>
        public bool IsRunOrStop() => IsRun() || IsStop();

        /// <summary>
        /// ラン状態かどうか
        /// </summary>
        /// <returns></returns>
        public bool IsRun() => OperationStatus == OperationStatusCode.RUN;

        /// <summary>
        /// ストップ状態かどうか
        /// </summary>
        /// <returns></returns>
        public bool IsStop() => OperationStatus == OperationStatusCode.STOP;

        /// <summary>
        /// 測定終了状態かどうか
        /// </summary>
        /// <returns></returns>
        public bool IsMeasComp() => OperationStatus == OperationStatusCode.MEAS_COMP;
        
        /// <summary>
        /// 修正通知がある時
        /// </summary>
        /// <returns></returns>
        public bool IsModifyOccured() => SubStatus == SubStatusCode.MODIFY_OCCURED;
    }
}
