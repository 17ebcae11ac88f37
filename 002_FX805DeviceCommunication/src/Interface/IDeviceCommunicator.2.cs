using System;

namespace FX805_DeviceCommunication.Interface
{
    /// <summary>
    /// Sends a command and returns the raw reply frame that the Results classes decode.
    /// </summary>
    public interface IDeviceCommunicator : IDisposable
    {
        /// <summary>
        /// 送信データ
        /// </summary>
        void SendCmd(byte[] commandCode, byte[] subCommand, byte[] dataBytes);

        /// <summary>
        /// 受信データ
        /// </summary>
        byte[] GetResponse();
    }
}
