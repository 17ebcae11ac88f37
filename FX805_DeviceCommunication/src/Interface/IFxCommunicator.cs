/*
 * Declares the contracts for communicating with a device. IFxCommunicator maps each request to a
 * typed result object, and IFxCommunicatorAdapter extends it with raw text read and write of files
 * chosen by FileTypeCode. The other interfaces describe the data those calls and settings carry:
 * measured-value counts, operation state, a reply's status codes and payload, temperatures, system
 * parameters and tip identity. Several of them expose delegate properties instead of methods, so
 * the behavior comes from whatever delegate is assigned, not from the implementing class.
 * IMainProc is the entry point for the main loop; it receives cancellation objects and a
 * by-reference port-search flag.
 */
using FX805_DeviceCommunication.CodeDefinitions;
using FX805_DeviceCommunication.Results;

namespace FX805_DeviceCommunication.Interface
{
    /// <summary>
    /// FX_805との通信インタフェースです。
    /// </summary>
    public interface IFxCommunicator
    {
        /// <summary>
        /// ステータスを確認する。
        /// </summary>
        /// <returns>ステータスの確認結果</returns>
        StatusResult CheckStatus();

        /// <summary>
        /// 現在のオペレーション情報を取得する。
        /// </summary>
        /// <returns>オペレーション情報</returns>
        OperationStatusResult GetOperationStatus();

        /// <summary>
        /// 製品情報を取得する。
        /// </summary>
        /// <returns>製品情報</returns>
        IdResult GetId();

        /// <summary>
        /// 製品情報を書き込む。
        /// </summary>
        /// <param name="id">製品情報</param>
        /// <returns>書き込み結果</returns>
        StatusResult PutId(string id);

        /// <summary>
        /// チャンネルのオペレーション情報を取得する。
        /// </summary>
        /// <returns>オペレーション情報</returns>
        OperationStatusResult GetChannelOperationStatus();

        /// <summary>
        /// グリップIDを取得する。
        /// </summary>
        /// <returns>グリップID情報</returns>
        GripIdResult GetGripId();

        /// <summary>
        /// チップの情報を取得する。
        /// </summary>
        /// <returns>チップの情報</returns>
        TipInformationResult GetTipInformation();

        /// <summary>
        /// 温度情報を取得する。
        /// </summary>
        /// <param name="mode">取得方式</param>
        /// <returns>温度情報</returns>
        SensorTemperatureResult GetSensorTemperature(SensorTemperatureGetMode mode);

        /// <summary>
        /// プリセット情報を取得する
        /// </summary>
        /// <returns>プリセット情報</returns>
        OperationPresetResult GetOperationPreset();

        /// <summary>
        /// プリセット情報を設定する
        /// </summary>
        /// <param name="presetNum">プリセットNo</param>
        /// <returns>設定結果</returns>
        StatusResult PutOperationPreset(string presetNum);
        
        /// <summary>
        /// ファイルを取得する
        /// </summary>
        /// <param name="fileType">ファイル種別</param>
        /// <returns>ファイル</returns>
        FileResult GetFile(FileTypeCode fileType);

        /// <summary>
        /// ファイルを送信する
        /// </summary>
        /// <param name="fileData">ファイルデータ</param>
        /// <param name="fileType">ファイル種別</param>
        /// <param name="fileSize">ファイルサイズ</param>
        /// <returns>結果</returns>
        StatusResult PutFile(string fileData, FileTypeCode fileType, int fileSize);

        /// <summary>
        /// 測定温度ファイルを取得する
        /// </summary>
        /// <returns>測定温度結果</returns>
        MeasurementTemperatureResult GetMeasurementTemperature();

        /// <summary>
        /// リークボルト測定ファイルを取得する
        /// </summary>
        /// <returns>リークボルト測定ファイル取得結果</returns>
        LeakVoltResult GetLeakVolt();

        /// <summary>
        /// チップアース抵抗測定ファイルを取得する
        /// </summary>
        /// <returns>チップアース抵抗測定ファイル</returns>
        TipEarthResistanceResult GetTipEarthResistance();

        /// <summary>
        /// 計測値データ取得指令
        /// </summary>
        /// <returns>計測値データ取得指令リザルト</returns>
        ModifyResult GetModify();

        /// <summary>
        /// エラーステータスを取得する
        /// </summary>
        /// <returns>エラーステータス</returns>
        ErrorStatusResult GetErrorStatus();
    }

    /// <summary>
    /// FX_805通信アダプター
    /// </summary>
    public interface IFxCommunicatorAdapter : IFxCommunicator
    {
        /// <summary>
        /// ファイルを読み込む
        /// </summary>
        /// <param name="code">ファイル種別</param>
        /// <returns>ファイルの文字列</returns>
        string GetFileAllText(FileTypeCode code);

        /// <summary>
        /// ファイルを書き込む
        /// </summary>
        /// <param name="fileData">ファイルデータ</param>
        /// <param name="code">ファイル種別</param>
        void PutFileAllText(string fileData, FileTypeCode code);
    }
    /// <summary>
    /// 計測値データ取得指令XMLファイルの結果
    /// </summary>
    public interface IModifyResult {
        // グリップID
        string GripId { get;set;}
        // グリップ温度更新間隔
        string TemperatureUpdateInterval { get; set; }
        // チップタイプ
        string TipType { get; set; }
        // チップシリアル番号
        string TipSerialNumber { get; set; }
        // 取得した計測温度の点数
        string MeasurementTemperature { get; set; }
        // 取得したリークボルト値の点数
        string LeakVolt { get; set; }
        // 取得したチップアース抵抗値の点数
        string TipEarthResistance { get; set; }
    }

    /// <summary>
    /// Holds an operation state snapshot together with three setter delegates for the id, the
    /// version info and the power mode, which can be replaced at runtime.
    /// </summary>
    public interface IOperationStatusResult {
        OperationStatusCode OperationStatus { get; set; }
        ErrorStatus LastErrorStatus { get; set; }
        string Id { get; set; }
        string StationVersionInfo { get; set; }
        PowerMode PowerMode { get; set; }
        int SensorTemperature { get; set; }
        /// <summary>
        /// Takes the new id string; the interface does not bind this delegate to the Id property,
        /// so its effect depends on the delegate that is assigned.
        /// </summary>
        System.Action<string> SetIndividualId { get; set; }
        System.Action<string> SetStationVersionInfo { get; set; }
        System.Action<PowerMode> SetPowerMode { get; set; }
    }

    /// <summary>
    /// Describes a device reply as a main status, a sub status and a raw payload.
    /// </summary>
    public interface IResponse
    {
        /// <summary>
        /// The members are get-only, so consumers cannot change a reply through this interface.
        /// </summary>
        StatusCode MainStatus { get; }
        SubStatusCode SubStatus { get; }
        /// <summary>
        /// The payload is a plain byte array whose layout this interface does not define.
        /// </summary>
        byte[] DataBytes { get; }
    }
    
    /// <summary>
    /// Keeps temperatures as strings, so callers must parse them before doing any arithmetic.
    /// </summary>
    public interface ISensorTemperature
    {
        /// <summary>
        /// 温度情報
        /// </summary>
        System.Collections.Generic.List<string> TemperatureList { get; set; }
    }

    /// <summary>
    /// Holds device settings and their bounds. Each ranged numeric setting has read-only Min and
    /// Max getters beside it, for example SleepActiveTime with SleepActiveTimeMin and
    /// SleepActiveTimeMax; the interface itself does not enforce those bounds.
    /// </summary>
    public interface ISystemParameter {
        bool IsSleepEnabled { get; set; }
        int SleepActiveTime { get; set; }
        int SleepTemp { get; set; }
        bool IsAutoShutOffEnabled { get; set; }
        int AutoShutOffActiveTime { get; set; }
        bool IsErrorAlarmEnabled { get; set; }
        bool IsReadyAlarmEnabled { get; set; }
        int LowTempAlarm { get; set; }
        PowerMode PowerMode { get; set; }
        /// <summary>
        /// This flag is held separately from the PowerMode enum, and nothing here keeps the two in
        /// step.
        /// </summary>
        bool PowerModeIsPower { get; set; }
        LockStatus PasswordLock { get; set; }
        /// <summary>
        /// The three flags whose names end in OnPartialLock are separate booleans; any link to
        /// PasswordLock is left to the implementation.
        /// </summary>
        bool OffsetLockOnPartialLock { get; set; }
        bool PresetSelectLockOnPartialLock { get; set; }
        bool TempSetLockOnPartialLock { get; set; }
        string Password { get; set; }
        bool IsPasswordSet { get; set; }
        TempUnit TempUnit { get; set; }
        /// <summary>
        /// Each behavior delegate receives the parameter object as an argument, so it acts on the
        /// instance passed to it.
        /// </summary>
        System.Action<ISystemParameter> SetSystemParameter { get; set; }
        /// <summary>
        /// Takes the target instance and a string; the meaning of the string is fixed by the
        /// delegate that is assigned.
        /// </summary>
        System.Action<ISystemParameter,string> ReadParameterFile { get; set; }
        System.Action<ISystemParameter> SetTempMode { get; set; }
        /// <summary>
        /// Both writers take the instance and a string and return a string; the interface does not
        /// say whether these are paths or file contents.
        /// </summary>
        System.Func<ISystemParameter, string, string> WriteParameterFile { get; set; }
        System.Func<ISystemParameter, string, string> WriteParameterSaveFile { get; set; }
        /// <summary>
        /// Get-only property, but the Dictionary it returns is mutable, so callers can still add or
        /// change entries.
        /// </summary>
        System.Collections.Generic.Dictionary<string, string> OutPutParameter {get;}
        /// <summary>
        /// The bounds are get-only, so callers can check input against them but cannot change the
        /// allowed ranges.
        /// </summary>
        int SleepActiveTimeMin { get; }
        int SleepActiveTimeMax { get; }
        int SleepTempMin { get; }
        int SleepTempMax { get; }
        int AutoShutOffActiveTimeMin { get; }
        int AutoShutOffActiveTimeMax { get; }
        int LowTempAlarmMin { get; }
        int LowTempAlarmMax { get; }
    }

    /// <summary>
    /// Identifies a tip by two strings, the type and the serial number.
    /// </summary>
    public interface ITipInformation
    {
        string TipType { get; set; }
        string TipSerialNumber { get; set; }
    }
    
    /// <summary>
    /// メイン処理
    /// </summary>
    public interface IMainProc 
    {
        // 実行
        void Run(System.Threading.CancellationTokenSource tokenSource,System.Threading.CancellationToken cancelToken, ref bool isPortSearch);
    }
}
