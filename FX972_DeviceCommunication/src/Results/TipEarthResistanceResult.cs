/*
 * Reads a tip-to-earth resistance reply. A channel code in data bytes 0–1 is mapped to CH1, CH2 or
 * All, and a four-character resistance text in bytes 2–5 is kept, both with every space removed.
 * The value stays text; no number is parsed.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using FX972_DeviceCommunication.Interface;

namespace FX972_DeviceCommunication.Results
{
    public class TipEarthResistanceResult: Response
    {

        public static TipEarthResistanceResult Create(IReadOnlyList<byte> response) => new TipEarthResistanceResult(response);

        private TipEarthResistanceResult(IReadOnlyList<byte> response) : base(response)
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
                // Any other code, including the empty string from a block shorter than two bytes,
                // means all channels.
                default:
                    MeasureChannel = CodeDefinitions.ChannelStatus.All;
                    break;
            }

            TipEarthResistance = GetString(DataBytes, 2, 4);
        }

        private static string GetString(IEnumerable<byte> bytes, int offset, int size)
        {
            return Encoding.ASCII.GetString(bytes.Skip(offset).Take(size).ToArray()).Replace(" ", "");
        }

        public CodeDefinitions.ChannelStatus MeasureChannel { get; }

        public string TipEarthResistance { get; }
    }
}
