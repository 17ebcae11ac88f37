/*
 * Reads a grip reply into two space-trimmed ASCII fields taken from fixed positions in the reply
 * data.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace IntegrationDeviceCommunication.Results
{
    public class GripIdResult : Response
    {
        public string GripId { get; }

        public string TemperatureUpdateInterval { get; }

        public static GripIdResult Create(IReadOnlyList<byte> response)
        {
            return new GripIdResult(response);
        }

        private GripIdResult(IReadOnlyList<byte> response) : base(response)
        {
            GripId = GetString(DataBytes, 0, 16);

            // The byte at offset 16, between the two fields, is skipped. TrimEnd removes trailing
            // spaces only, so leading spaces stay in both values.
            TemperatureUpdateInterval = GetString(DataBytes, 17, 5);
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
