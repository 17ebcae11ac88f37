/*
 * Reads a leak-voltage reply: a two-character channel code in data bytes 0–1 and a four-character
 * voltage text in bytes 2–5, both with every space removed. The voltage stays text; no number is
 * parsed here.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using FX972_DeviceCommunication.Interface;

namespace FX972_DeviceCommunication.Results
{
    public class LeakVoltResult: Response
    {
        public static LeakVoltResult Create(IReadOnlyList<byte> response) => new LeakVoltResult(response);

        private LeakVoltResult(IReadOnlyList<byte> response) : base(response)
        {
            var ch = GetString(DataBytes, 0, 2);
            switch (ch)
            {
                case "01":
                    MeasureChannel = CodeDefinitions.ChannelStatus.CH1;
                    break;
                case "02":
                    MeasureChannel = CodeDefinitions.ChannelStatus.CH2;
                    break;
                // Any code other than "01" or "02", including the empty string from a short block,
                // means all channels.
                default:
                    MeasureChannel = CodeDefinitions.ChannelStatus.All;
                    break;
            }

            // Example: data "01" followed by " 150" gives CH1 and "150".
            LeakVolt = GetString(DataBytes, 2, 4);
        }

        private static string GetString(IEnumerable<byte> bytes, int offset, int size)
        {
            return Encoding.ASCII.GetString(bytes.Skip(offset).Take(size).ToArray()).Replace(" ", "");
        }        

        public CodeDefinitions.ChannelStatus MeasureChannel { get; }

        public string LeakVolt { get; }
    }
}
