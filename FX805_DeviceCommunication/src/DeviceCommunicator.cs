/*
 * Opens a serial port at 115200 baud, 8 data bits, no parity, one stop bit and no handshake, and
 * exchanges framed byte messages with a device over it. SendCmd clears pending input, builds a
 * frame with CommandBytesCreator and writes it; GetResponse then reads single bytes until the
 * frame end is reached. Both directions are logged as hex through the injected logger, and Dispose
 * releases the port.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using FX805_DeviceCommunication.CodeDefinitions;
using FX805_DeviceCommunication.Interface;

namespace FX805_DeviceCommunication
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
            return new DeviceCommunicator(logger, CreateSerialPort(comPort, timeout));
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
                serialPort.Open();
            }
            catch (System.IO.IOException)
            {
                // Disposes the port that failed to open before the same IOException is rethrown,
                // so the caller never gets a half-made port.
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
            // Dropping stale input keeps bytes left from an earlier exchange from being read as
            // the start of the next response.
            _serialPort.DiscardInBuffer();
            var sendBytes = CommandBytesCreator.CreateCommandBytes(commandCode, subCommand, dataBytes);
            _serialPort.Write(sendBytes, 0, sendBytes.Length);
            Log("W", sendBytes);
        }

        private IEnumerable<byte> ReadBytes()
        {
            int cntBytes = 0, dataBytesSize = 0;
            while (true)
            {
                byte readByte = (byte)_serialPort.ReadByte();

                if (cntBytes == 4)
                {
                    dataBytesSize = readByte;
                }

                yield return readByte;

                // ヘッダ(5) + データ + フッタ(2) の最終インデックス
                int lastIndex = 5 + dataBytesSize + 2 - 1;
                // For a length byte of 3, lastIndex is 5 + 3 + 2 - 1 = 9, so only a 0x03 at index
                // 9 or later ends the read; earlier 0x03 bytes are returned as data. A read that
                // exceeds ReadTimeout surfaces as a TimeoutException from ReadByte.
                if (readByte == 0x03 && cntBytes >= lastIndex)
                {
                    yield break;
                }

                cntBytes++;
            }
        }

        public byte[] GetResponse()
        {
            byte[] responseBytes = ReadBytes().ToArray();
            Log("R", responseBytes);
            return responseBytes;
        }

        private void Log(string sendReceive, byte[] bytes)
        {
            _logger.Debug(sendReceive + " " + BitConverter.ToString(bytes).Replace("-", " "));
        }

        public void Dispose()
        {
            using (_serialPort)
            {
                // SerialPort を閉じる
            }
        }
    }
}
