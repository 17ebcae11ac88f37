/*
 * Extracts the measured temperature from a reply as text, using a fixed position in the data with
 * its spaces stripped out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace IntegrationDeviceCommunication.Results
{
    public class MeasurementTemperatureResult : Response
    {
        public string MeasurementTemperature { get; }

        public static MeasurementTemperatureResult Create(IReadOnlyList<byte> response)
        {
            return new MeasurementTemperatureResult(response);
        }

        private MeasurementTemperatureResult(IReadOnlyList<byte> response) : base(response)
        {
            // Up to five bytes are read from offset 2, skipping the first two data bytes; a
            // shorter reply yields a shorter string and does not throw.
            MeasurementTemperature = GetString(DataBytes, 2, 5);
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
