/*
 * Extracts the leak-voltage value from a reply as text, using a fixed position in the data with
 * its spaces stripped out.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace IntegrationDeviceCommunication.Results
{
    public class LeakVoltResult : Response
    {
        public string LeakVolt { get; }

        public static LeakVoltResult Create(IReadOnlyList<byte> response)
        {
            return new LeakVoltResult(response);
        }

        private LeakVoltResult(IReadOnlyList<byte> response) : base(response)
        {
            // Up to four bytes are read from offset 2, and every space is removed, including inner
            // ones, so " 1.2" becomes "1.2".
            LeakVolt = GetString(DataBytes, 2, 4);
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
