using IntegrationDeviceCommunication.CodeDefinitions;
using System;

namespace IntegrationDeviceCommunication.Interface
{
    /// <summary>
    /// 動作状態取得成功時結果インターフェース。
    /// </summary>
    public interface IOperationStatusResult
    {
        /// <summary>
        /// 動作モード
        /// </summary>
        OperationStatusCode OperationStatus { get; set; }

        /// <summary>
        /// 最終フォルトステータスコード
        /// </summary>
        ErrorStatus LastErrorStatus { get; set; }

        /// <summary>
        /// AppId
        /// </summary>
        string Id { get; set; }

        /// <summary>
        /// 温度
        /// </summary>
        int SensorTemperature { get; set; }

        /// <summary>
        /// ステーションバーション情報取得。
        /// </summary>
        string StationVersionInfo { get; set; }

        /// <summary>
        /// ステーションバーション情報書込み。
        /// </summary>
        Action<string> SetStationVersionInfo { get; set; }

        /// <summary>
        /// 個体識別情報書込み。
        /// </summary>
        Action<string> SetIndividualId { get; set; }
    }
}
