/*
 * Turns a device reply into an ErrorStatus. The shared Response constructor first splits off the
 * status bytes and payload. This class then reads a fixed-width text field from that payload and
 * matches it against known error names. Only an exact match after space removal sets Error.
 */
using FX805_DeviceCommunication.CodeDefinitions;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace FX805_DeviceCommunication.Results
{
    public class ErrorStatusResult : Response
    {
        public ErrorStatus Error { get; }

        public static ErrorStatusResult Create(IReadOnlyList<byte> response)
        {
            return new ErrorStatusResult(response);
        }

        private ErrorStatusResult(IReadOnlyList<byte> response) : base(response)
        {
            // Reads up to 16 payload bytes from offset 2, skipping the first two bytes. A shorter
            // payload gives a shorter or empty string.
            var errorCode = GetString(DataBytes, 2, 16);

            switch (errorCode)
            {
                case "SENSOR_ERR":
                    Error = ErrorStatus.SENSOR;
                    break;
                case "GRIP_ERR":
                    Error = ErrorStatus.GRIP;
                    break;
                case "TIP-TYPE_ERR":
                    Error = ErrorStatus.TIP_TYPE;
                    break;
                case "H-SHORT_ERR":
                    Error = ErrorStatus.H_SHORT;
                    break;
                case "BOT_LIM_ERR":
                    Error = ErrorStatus.BOT_LIM;
                    break;
                case "HEAT-UP_ERR":
                    Error = ErrorStatus.ABNORMAL_HEAT_UP;
                    break;
                case "SYSTEM_ERR":
                    Error = ErrorStatus.SYSTEM;
                    break;
                // Any other text, including an empty payload, leaves Error at its default,
                // NOT_CONNECT.
                default:
                    break;
            }

        }

        private static string GetString(IEnumerable<byte> bytes, int offset, int size)
        {
            // Every space is removed, not only padding, so "SENSOR_ERR      " becomes
            // "SENSOR_ERR".
            return Encoding.ASCII.GetString(
                        bytes
                        .Skip(offset)
                        .Take(size)
                        .ToArray()).Replace(" ", "");
        }
    }
}
