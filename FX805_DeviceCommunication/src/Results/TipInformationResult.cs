/*
 * Reads tip information as two fixed-width ASCII fields: type in bytes 0 to 7 and serial number in
 * bytes 9 to 32. Byte 8 is skipped. Only trailing spaces are trimmed.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace FX805_DeviceCommunication.Results
{
    public class TipInformationResult : Response
    {
        public string TipType { get; }

        public string TipSerialNumber { get; }

        public static TipInformationResult Create(IReadOnlyList<byte> response)
        {
            return new TipInformationResult(response);
        }

        private TipInformationResult(IReadOnlyList<byte> response) : base(response)
        {
            TipType = GetString(DataBytes, 0, 8);
            
            // A payload shorter than 10 bytes gives an empty serial, and one shorter than 33 gives
            // a truncated serial.
            TipSerialNumber = GetString(DataBytes, 9, 24);
        }

        private static string GetString(IEnumerable<byte> bytes, int offset, int size)
        {
            return Encoding.ASCII.GetString(
                        bytes
                        .Skip(offset)
                        .Take(size)
                        .ToArray()).TrimEnd(' ');
        }
    }
}
