/*
 * Splits the data block into a 16-character grip ID at bytes 0–15 and a 5-character interval text
 * at bytes 17–21. Byte 16 is not read, and only trailing spaces are trimmed.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using FX972_DeviceCommunication.Interface;

namespace FX972_DeviceCommunication.Results
{
    public class GripIdResult: Response
    {
        public static GripIdResult Create(IReadOnlyList<byte> response) => new GripIdResult(response);

        private GripIdResult(IReadOnlyList<byte> response):base(response)
        {
            GripId = GetString(DataBytes, 0, 16);

            TemperatureUpdateInterval = GetString(DataBytes, 17, 5);
        }

        private static string GetString(IEnumerable<byte> bytes, int offset, int size)
        {
            // A field that runs past the data present comes back shorter or empty instead of
            // throwing.
            return Encoding.ASCII.GetString(bytes.Skip(offset).Take(size).ToArray()).TrimEnd(' ');
        }        

        public string GripId { get; }

        public string TemperatureUpdateInterval { get; }
    }
}
