namespace FX805_DeviceCommunication.Interface
{
    /// <summary>
    /// This interface need to be implemented for communicate to device.
    /// </summary>
    public interface IDeviceCommunicator
    {
        /// <summary>
        /// This mathod send data to a device.
        /// </summary>
        /// <param name="cmd">Command</param>
        /// <param name="subCmd">SubCommand</param>
        /// <param name="data">Command data</param>
        void SendCmd(byte[] cmd, byte[] subCmd, byte[] data);

        /// <summary>
        /// This method receives device data.
        /// </summary>
        /// <returns>Receive data</returns>
        byte[] GetResponse();
    }
}
