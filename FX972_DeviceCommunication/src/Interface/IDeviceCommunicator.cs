/*
 * Raw device transport: SendCmd writes command, subcommand and data bytes, and GetResponse reads
 * the reply bytes.
 */
using System;

namespace FX972_DeviceCommunication.Interface
{
    public interface IDeviceCommunicator : IDisposable
    {
        void SendCmd(byte[] commandCode, byte[] subCommand, byte[] dataBytes);

        byte[] GetResponse();
    }
}
