using IntegrationDeviceCommunication.CodeDefinitions;
using IntegrationDeviceCommunication.Results;

namespace IntegrationDeviceCommunication.Interface
{
    /// <summary>
    /// IFX_XXXインターフェース。
    /// </summary>
    public interface IFxCommunicator
    {
        /// <summary>
        /// フォルトチェック
        /// </summary>
        /// <returns>Ret=0</returns>
        StatusResult CheckStatus();

        /// <summary>
        /// ステーション状態の取得。
        /// </summary>
        /// <returns>動作コード</returns>
        OperationStatusResult GetOperationStatus();

        /// <summary>
        /// ステーションIDの取得。
        /// </summary>
        /// <returns>ID</returns>
        IdResult GetId();

        /// <summary>
        /// ステーションIDの設定。
        /// </summary>
        /// <param name="id">ID</param>
        /// <returns>Ret=0</returns>
        StatusResult PutId(string id);

        /// <summary>
        ///チャンネルステーション状態の取得
        /// </summary>
        /// <returns>動作モードコード</returns>
        OperationStatusResult GetChannelOperationStatus();

        /// <summary>
        /// ヒーター種別の取得
        /// </summary>
        /// <returns>ヒーター種別</returns>
        GripIdResult GetGripId();

        /// <summary>
        /// センサー温度の取得
        /// </summary>
        /// <param name="mode">取得モード</param>
        /// <returns>液晶表示温度、設定温度及び実測値</returns>
        SensorTemperatureResult GetSensorTemperature(SensorTemperatureGetMode mode);

        /// <summary>
        /// 作動中プリセット取得
        /// </summary>
        /// <returns>作動中プリセット番号</returns>
        OperationPresetResult GetOperationPreset();

        /// <summary>
        /// プリセット状態の設定
        /// </summary>
        /// <param name="presetNum">操作対象プリセット番号</param>
        /// <returns>Ret=0</returns>
        StatusResult PutOperationPreset(string presetNum);

        /// <summary>
        /// ファイルの取得
        /// </summary>
        /// <param name="fileType">ファイル種別</param>
        /// <returns>FILEデータ</returns>
        FileResult GetFile(FileTypeCode fileType);

        /// <summary>
        /// ファイルの設定
        /// </summary>
        /// <param name="fileData">FILEデータ</param>
        /// <param name="fileType">ファイル種別</param>
        /// <param name="fileSize">FILEサイズ</param>
        /// <returns>Ret=0</returns>
        StatusResult PutFile(string fileData, FileTypeCode fileType, int fileSize);

        /// <summary>
        /// 計測温度取得
        /// </summary>
        /// <returns>達温数値と達温判別値</returns>
        MeasurementTemperatureResult GetMeasurementTemperature();

        /// <summary>
        /// リーク電圧値取得
        /// </summary>
        /// <returns>検出リーク電圧</returns>
        LeakVoltResult GetLeakVolt();

        /// <summary>
        ///チップ-アース抵抗値取得
        /// </summary>
        /// <returns>検出チップ-アース抵抗値</returns>
        TipEarthResistanceResult GetTipEarthResistance();

        /// <summary>
        /// 変更結果獲得
        /// </summary>
        /// <returns>変更項目及び変更値</returns>
        ModifyResult GetModify();

        /// <summary>
        /// フォールト状態取得
        /// </summary>
        ErrorStatusResult GetErrorStatus();
    }
}
