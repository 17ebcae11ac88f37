/*
 * Extracts a tip-to-earth resistance reading as text from the data bytes of a reply.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace IntegrationDeviceCommunication.Results
{
    public class TipEarthResistanceResult : Response
    {
        public string TipEarthResistance { get; }

        public static TipEarthResistanceResult Create(IReadOnlyList<byte> response)
        {
            return new TipEarthResistanceResult(response);
        }

        private TipEarthResistanceResult(IReadOnlyList<byte> response) : base(response)
        {
            // Skips the first two data bytes and keeps the next four as ASCII with spaces removed.
            // A short or empty payload gives a shorter or empty string, not an exception.
            TipEarthResistance = GetString(DataBytes, 2, 4);
        }

        private static string GetString(IEnumerable<byte> bytes, int offset, int size)
        {
            return Encoding.ASCII.GetString(
                        bytes
                        .Skip(offset)
                        .Take(size)
                        .ToArray()).Replace(" ", "");
        }
    }
}
