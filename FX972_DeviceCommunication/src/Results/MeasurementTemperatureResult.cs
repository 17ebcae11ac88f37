/*
 * Reads a measured-temperature reply. A channel code in data bytes 0–1 is mapped to CH1, CH2 or
 * All, and a five-character temperature text in bytes 2–6 is kept as a string with every space
 * removed.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using FX972_DeviceCommunication.Interface;

namespace FX972_DeviceCommunication.Results
{
    public class MeasurementTemperatureResult: Response
    {

        public static MeasurementTemperatureResult Create(IReadOnlyList<byte> response) => new MeasurementTemperatureResult(response);

        private MeasurementTemperatureResult(IReadOnlyList<byte> response) : base(response)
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
                default:
                    MeasureChannel = CodeDefinitions.ChannelStatus.All;
                    break;
            }

            // Example: data "01" followed by "0350C" gives CH1 and "0350C"; a padded value such as
            // " 350C" loses its space and becomes four characters long.
            MeasurementTemperature = GetString(DataBytes, 2, 5);
        }

        private static string GetString(IEnumerable<byte> bytes, int offset, int size)
        {
            return Encoding.ASCII.GetString(bytes.Skip(offset).Take(size).ToArray()).Replace(" ", "");
        }

        public CodeDefinitions.ChannelStatus MeasureChannel { get; }

        public string MeasurementTemperature { get; }
    }
}
