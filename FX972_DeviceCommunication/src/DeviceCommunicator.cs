/*
 * Owns one open serial port for request and reply exchanges with the station. Create opens it at
 * 115200 baud, 8N1, with the given read and write timeout. SendCmd discards stale input, then
 * frames and writes the command. GetResponse reads up to the frame's ETX. Each frame sent or
 * received is logged in hex at Debug level.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Linq;
using FX972_DeviceCommunication.Interface;

namespace FX972_DeviceCommunication
{
    public sealed class DeviceCommunicator : IDeviceCommunicator, IDisposable
    {
        private readonly SerialPort _serialPort;
        private readonly IDeviceCommunicationLogger _logger;

        public static DeviceCommunicator Create(
            IDeviceCommunicationLogger logger,
            string comPort,
            int timeout)
        {
            return new DeviceCommunicator(
                logger,
                CreateSerialPort(comPort, timeout));
        }

        private static SerialPort CreateSerialPort(string comPort, int readTimeout)
        {
            var serialPort = new SerialPort(comPort)
            {
                BaudRate = 115200,
                Parity = Parity.None,
                DataBits = 8,
                StopBits = StopBits.One,
                Handshake = Handshake.None,
                ReadTimeout = readTimeout,
                WriteTimeout = readTimeout,
            };
            try
            {
                // On an IOException the port object is disposed before the rethrow, so no handle
                // is left open.
                serialPort.Open();
            }
            catch (IOException)
            {
                // When the serial port cannot be opened, release it and rethrow.
                using (serialPort)
                {
                }
                throw;
            }
            return serialPort;
        }

        private DeviceCommunicator(
            IDeviceCommunicationLogger logger,
            SerialPort serialPort)
        {
            _logger = logger;
            _serialPort = serialPort;
        }

        public void SendCmd(byte[] commandCode, byte[] subCommand, byte[] dataBytes)
        {
            // Dropping pending input first keeps a late or leftover reply from being read as the
            // answer to this command.
            _serialPort.DiscardInBuffer();
            // Command byte creation.
            var sendCode = CommandBytesCreator.CreateCommandBytes(commandCode, subCommand, dataBytes);
            _serialPort.Write(sendCode, 0, sendCode.Length);

            Log("W", sendCode);
        }

        private IEnumerable<byte> ReadBytes()
        {
            // Indicate the displacement.
            int cntBytes = 0;
            // Byte index 4 of the reply holds the data length. Until that byte arrives, the length
            // counts as 0.
            int dataBytesSize = 0;
            while (true)
            {
                // ReadByte waits up to ReadTimeout and then throws TimeoutException. That
                // exception leaves GetResponse before anything is logged.
                var b = (byte) _serialPort.ReadByte();

                // Resend command Sub2 indicates the start of reception data acquistion.
                if (cntBytes == 4)
                {
                    // Set the command Sub2 to the acquisition start byte count.
                    dataBytesSize = b;
                }

                yield return b;

                // Command 2 end position. Cmd 1 + Cmd 2 + Data byte size + BCC.
                var commandSize = 5 + dataBytesSize + 2;
                // A 0x03 ends the frame only at index 6+length or later, so a 0x03 inside the data
                // does not cut the frame short. For example, length 2 gives commandSize 9, and
                // reading stops at the first 0x03 from index 8 on, giving a 9-byte frame.
                if (b == 0x03 && cntBytes >= commandSize - 1)
                {
                    yield break;
                }
                cntBytes++;
            }
        }

        public byte[] GetResponse()
        {
            var recvCode = ReadBytes().ToArray();
            Log("R", recvCode);
            return recvCode;
        }

        private void Log(string sendReceive, byte[] bytes)
        {
            _logger.Debug($"{sendReceive} {BitConverter.ToString(bytes).Replace("-", " ")}");
        }

        public void Dispose()
        {
            // The using block only disposes the port, which closes it. The logger is not disposed.
            using (_serialPort)
            {
            }
        }
    }
}
