using System;

namespace FX805_DeviceCommunication.Interface
{
    /// <summary>
    /// This interface need to be implemented for communicate to device.
    /// Sends a command and returns the raw reply frame that the Results classes decode.
    /// </summary>
    public interface IDeviceCommunicator : IDisposable
    {
        /// <summary>
        /// This mathod send data to a device.
        /// 送信データ
        /// </summary>
        /// <param name="commandCode">Command</param>
        /// <param name="subCommand">SubCommand</param>
        /// <param name="dataBytes">Command data</param>
        void SendCmd(byte[] commandCode, byte[] subCommand, byte[] dataBytes);

        /// <summary>
        /// This method receives device data.
        /// 受信データ
        /// </summary>
        /// <returns>Receive data</returns>
        byte[] GetResponse();
    }
}
