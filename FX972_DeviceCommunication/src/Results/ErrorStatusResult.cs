/*
 * Decodes an error report: a two-character channel code in data bytes 0–1 and, unless byte 2 is
 * zero, an error name in bytes 2–17. Both are read as ASCII with every space removed before the
 * text is matched against known codes.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using FX972_DeviceCommunication.Interface;

namespace FX972_DeviceCommunication.Results
{
    public class ErrorStatusResult: Response
    {
        public static ErrorStatusResult Create(IReadOnlyList<byte> response) => new ErrorStatusResult(response);

        private ErrorStatusResult(IReadOnlyList<byte> response) : base(response)
        {
            var ch = GetString(DataBytes, 0, 2);

            switch (ch)
            {
                case "01":
                    Channel = CodeDefinitions.ChannelStatus.CH1;
                    break;
                case "02":
                    Channel = CodeDefinitions.ChannelStatus.CH2;
                    break;
                default:
                    // Any channel text other than "01" or "02", including the empty string from a
                    // short data block, is treated as all channels.
                    Channel = CodeDefinitions.ChannelStatus.All;
                    break;
            }

            // A zero byte where the error text would start means no error, and the name is not
            // read.
            if (DataBytes[2] == 0)
            {
                Error = CodeDefinitions.ErrorStatus.NONE;
                return;
            }

            var error = GetString(DataBytes, 2, 16);
            // Text matching none of these cases leaves Error at its enum default value. Example:
            // "GRIP_ERR" padded with spaces to 16 bytes becomes "GRIP_ERR" once the spaces are
            // stripped, and maps to GRIP.
            switch (error)
            {
                case "SENSOR_ERR":
                    Error = CodeDefinitions.ErrorStatus.SENSOR;
                    break;
                case "GRIP_ERR":
                    Error = CodeDefinitions.ErrorStatus.GRIP;
                    break;
                case "H-SHORT_ERR":
                    Error = CodeDefinitions.ErrorStatus.H_SHORT;
                    break;
                case "BOT_LIM_ERR":
                    Error = CodeDefinitions.ErrorStatus.BOT_LIM;
                    break;
                case "SYSTEM_ERR":
                    Error = CodeDefinitions.ErrorStatus.SYSTEM;
                    break;
            }
        }

        /// <summary>
        /// Skip and Take clip to the data present, so an offset past the end yields an empty string
        /// rather than an exception.
        /// </summary>
        private static string GetString(IEnumerable<byte> bytes, int offset, int size)
        {
            return Encoding.ASCII.GetString(bytes.Skip(offset).Take(size).ToArray()).Replace(" ", "");
        }

        public CodeDefinitions.ChannelStatus Channel { get; }

        public CodeDefinitions.ErrorStatus Error { get; }
    }
}
