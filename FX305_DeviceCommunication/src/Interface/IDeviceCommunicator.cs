using System;

namespace FX305_DeviceCommunication.Interface
{
    /// <summary>
    /// 通信機能のインターフェース
    /// </summary>
    public interface IDeviceCommunicator : IDisposable
    {
        /// <summary>
        /// コマンド、サブコマンド、データ部を指定し、デバイスに要求を送信します
        /// </summary>
        /// <param name="commandCode"></param>
        /// <param name="subCommand"></param>
        /// <param name="dataBytes"></param>
        void SendCmd(byte[] commandCode, byte[] subCommand, byte[] dataBytes);

        /// <summary>
        /// デバイスからの応答を取得します
        /// </summary>
        /// <returns></returns>
        byte[] GetResponse();

    }
}
