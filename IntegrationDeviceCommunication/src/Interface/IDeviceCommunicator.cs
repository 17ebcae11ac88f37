using System;

namespace IntegrationDeviceCommunication.Interface
{
    /// <summary>
    /// DeviceCommunicatorインターフェース。
    /// </summary>
    public interface IDeviceCommunicator : IDisposable
    {
        /// <summary>
        /// コマンド送信
        /// </summary>
        /// <param name="commandCode">メインコマンド</param>
        /// <param name="subCommand">サブコマンド</param>
        /// <param name="dataBytes">データフィールド</param>
        void SendCmd(byte[] commandCode, byte[] subCommand, byte[] dataBytes);

        /// <summary>
        /// レスポンス取得。
        /// </summary>
        /// <returns>レスポンスパケット</returns>
        byte[] GetResponse();
    }
}
