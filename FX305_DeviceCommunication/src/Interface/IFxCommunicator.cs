using FX305_DeviceCommunication.CodeDefinitions;
using FX305_DeviceCommunication.Results;

namespace FX305_DeviceCommunication.Interface
{
    /// <summary>
    /// FXロボライン通信クラスのインタフェースです
    /// </summary>
    public interface IFxCommunicator
    {
        /// <summary>
        /// 通信接続状態の確認を行います
        /// </summary>
        /// <returns></returns>
        StatusResult CheckStatus();

        /// <summary>
        /// ステーション動作状態取得(get_operation_status)の結果を返します
        /// </summary>
        /// <returns></returns>
        OperationStatusResult GetOperationStatus();

        /// <summary>
        /// ID取得(get_id)の結果を返します
        /// </summary>
        /// <returns></returns>
        IdResult GetId();

        /// <summary>
        /// ID取得(put_id)の結果を返します
        /// </summary>
        /// <returns></returns>
        StatusResult PutId(string id);

        /// <summary>
        /// チャンネル状態取得(get_channel_stauts)の結果を返します
        /// </summary>
        /// <returns></returns>
        ChannelStatusResult GetChannelStatus();

        /// <summary>
        /// IDチップ情報取得(get_grip_id)の結果を返します
        /// </summary>
        /// <returns></returns>
        GripIdResult GetGripId();

        /// <summary>
        /// センサ温度取得(get_sensor_temp)の結果を返します
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        SensorTemperatureResult GetSensorTemperature(SensorTemperatureGetMode mode);

        /// <summary>
        /// 動作プリセット番号取得(get_opr_preset)の結果を返します
        /// </summary>
        /// <returns></returns>
        OperationPresetResult GetOperationPreset();

        /// <summary>
        /// 動作プリセット番号変更(put_opr_preset)の結果を返します
        /// </summary>
        /// <param name="presetNum"></param>
        /// <returns></returns>
        StatusResult PutOperationPreset(string presetNum);

        /// <summary>
        /// ファイル取得(get_file)の結果を返します
        /// </summary>
        /// <param name="fileType"></param>
        /// <returns></returns>
        FileResult GetFile(FileTypeCode fileType);

        /// <summary>
        /// ファイル書き込み(put_file)の結果を返します
        /// </summary>
        /// <param name="fileData"></param>
        /// <param name="fileType"></param>
        /// <param name="fileSize"></param>
        /// <returns></returns>
        StatusResult PutFile(string fileData, FileTypeCode fileType, int fileSize);

        /// <summary>
        /// 測定温度取得(get_meas_temp)の結果を返します
        /// </summary>
        /// <returns></returns>
        MeasurementTemperatureResult GetMeasurementTemperature();

        /// <summary>
        /// リークボルト値の取得(get_leak_volt)の結果を返します
        /// </summary>
        /// <returns></returns>
        LeakVoltResult GetLeakVolt();

        /// <summary>
        /// チップ-アース間抵抗値の取得(get_tip_earth_resistance)の結果を返します
        /// </summary>
        /// <returns></returns>
        TipEarthResistanceResult GetTipEarthResistance();

        /// <summary>
        /// ヒータ動作込ん取得(get_heater_opr_time)の結果を返します
        /// </summary>
        /// <returns></returns>
        HeaterOprTimeResult GetHeaterOprTime();

        /// <summary>
        /// 修正通知取得(get_modify)の結果を返します
        /// </summary>
        /// <returns></returns>
        ModifyResult GetModify();

        /// <summary>
        /// エラー有無を取得します
        /// </summary>
        /// <returns></returns>
        ErrorStatusResult GetErrorStatus();
    }
}
