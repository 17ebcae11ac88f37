/*
 * Opens a serial port with fixed line settings and uses it to send command frames and read reply
 * frames. Create builds and opens the port, then hands it to the private constructor, so every
 * instance starts with an open port that it owns until Dispose. SendCmd clears pending input,
 * writes the bytes built by CommandBytesCreator and logs them; GetResponse then reads one frame
 * byte by byte and logs it. Both directions log through the injected logger with a "W" or "R" tag.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using IntegrationDeviceCommunication.Interface;

namespace IntegrationDeviceCommunication
{
    public sealed class DeviceCommunicator : IDeviceCommunicator, IDisposable
    {
        readonly SerialPort _serialPort;
        readonly IDeviceCommunicationLogger _logger;
        /// <summary>
        /// The single timeout value is used for both ReadTimeout and WriteTimeout, so a stalled
        /// read or write fails after the same interval.
        /// </summary>
        public static DeviceCommunicator Create(IDeviceCommunicationLogger logger, string comPort, int timeout)
        {
            return new DeviceCommunicator(logger, CreateSerialPort(comPort, timeout));
        }
        static SerialPort CreateSerialPort(string comPort, int readTimeout)
        {
            var serialPort = new SerialPort(comPort)
            {
                BaudRate = 115200,
                Parity = Parity.None,
                DataBits = 8,
                StopBits = StopBits.One,
                Handshake = Handshake.None,
                ReadTimeout = readTimeout,
                WriteTimeout = readTimeout
            };

            try
            {
                serialPort.Open();
            }
            catch (System.IO.IOException)
            {
                // best effort to clean up serial port object when open failed.
                // The IDisposable is not given outside. So we need to clean explicitly.
                using (serialPort)
                {}
                throw;
            }

            return serialPort;
        }
        DeviceCommunicator(IDeviceCommunicationLogger logger, SerialPort serialPort)
        {
            _logger = logger;
            _serialPort = serialPort;
        }

        public void SendCmd(byte[] commandCode, byte[] subCommand, byte[] dataBytes)
        {
            // Dropping unread bytes before writing means the next GetResponse starts at the reply
            // to this command rather than at leftovers from an earlier exchange.
            _serialPort.DiscardInBuffer();

            var sendBytes = CommandBytesCreator.CreateCommandBytes(commandCode, subCommand, dataBytes);
            _serialPort.Write(sendBytes, 0, sendBytes.Length);
            Log("W", sendBytes);
        }
        /// <summary>
        /// Each byte is yielded before the stop test, so the terminating byte is part of the
        /// result. The byte at index 4 sets the size; reading ends at the first 0x03 at or after
        /// index 6 + size. For example, size 3 gives a final index of 9, so a 0x03 at index 7 is
        /// kept as data and reading goes on. Before index 4 the size is 0, so the threshold is 6. A
        /// silent line makes ReadByte throw TimeoutException.
        /// </summary>
        IEnumerable<byte> ReadBytes()
        {
            // 長さチェックは実施していない
            int cntBytes = 0;
            int dataBytesSize = 0;
            while (true)
            {
                var readByte = (byte) _serialPort.ReadByte();

                // DataBytesの前にはサイズが入っているはず
                if (cntBytes == 4)
                {
                    dataBytesSize = readByte;
                }
                yield return readByte;

                // 5bytes + (sizeが示した）DataBytes + 2bytes (header 5bytesとdataBytes、checksum 2bytesだけで終了）
                var finalByteIndex = 5 + dataBytesSize + 2 - 1;
                if (readByte == 0x03 && cntBytes >= finalByteIndex) break;

                cntBytes++;
            }
        }
        public byte[] GetResponse()
        {
            // ToArray drives the lazy iterator, so all serial reads happen here and a timeout
            // surfaces from this call.
            var bytes = ReadBytes().ToArray();
            Log("R", bytes);
            return bytes;
        }

        void Log(string sendReceive, byte[] bytes)
        {
            // BitConverter.ToString gives "0A-1B"; removing the dashes logs, for example, "R 0A
            // 1B".
            _logger.Debug(sendReceive + " " + BitConverter.ToString(bytes).Replace("-", " "));
        }

        public void Dispose()
        {
            using (_serialPort)
            {}
        }
    }
}
