using IntegrationDeviceCommunication.CodeDefinitions;

namespace IntegrationDeviceCommunication.Interface
{
    /// <summary>
    /// Responseインターフェース。
    /// </summary>
    public interface IResponse
    {
        /// <summary>
        /// メインステータス。
        /// </summary>
        StatusCode MainStatus { get; }

        /// <summary>
        /// サブステータス。
        /// </summary>
        SubStatusCode SubStatus { get; }

        /// <summary>
        /// データ。
        /// </summary>
        byte[] DataBytes { get; }
    }
}
