/*
 * Parses a sensor temperature reply into a list of short temperature strings. A static flag
 * records whether the latest parsed reply had an empty payload with the COM_NOT_EXEC sub status.
 */
using IntegrationDeviceCommunication.CodeDefinitions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace IntegrationDeviceCommunication.Results
{
    public class SensorTemperatureResult : Response
    {
        public List<string> SensorTemperatureList { get; } = new List<string>();

        /// <summary>
        /// Static, so each parse overwrites it for every reader.
        /// </summary>
        public static bool IsSensorTempComNotExec { get; set; } = false;

        public static SensorTemperatureResult Create(IReadOnlyList<byte> response)
        {
            return new SensorTemperatureResult(response);
        }

        private SensorTemperatureResult(IReadOnlyList<byte> response) : base(response)
        { 
            if (DataBytes.Length == 0)
            {
                // Byte 6 is the sub status; an empty payload with COM_NOT_EXEC sets the flag, any
                // other empty reply clears it; the list stays empty.
                if(response[6] == (byte)SubStatusCode.COM_NOT_EXEC)
                {
                    IsSensorTempComNotExec = true;
                    return;
                }
                IsSensorTempComNotExec = false;
                return;
            }

            IsSensorTempComNotExec = false;
            SensorTemperatureList = new List<string>();

            // The first four data bytes are a big-endian length. Reversing them on little-endian
            // hosts lets BitConverter read it; for example, 00 00 00 12 gives 18.
            var lengthBytes = DataBytes
                .Take(4)
                .ToArray();
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(lengthBytes);
            }
            int length = BitConverter.ToInt32(lengthBytes, 0);

            // Records are 7 bytes each after the length field, and bytes 2 to 6 of each are kept
            // as text without spaces. With length 18 the offsets are 4 and 11, giving two entries.
            for (int offset = 4; offset < length; offset += 7)
            {
                SensorTemperatureList.Add(GetString(DataBytes, offset + 2, 5));
            }
        }

        private static string GetString(IEnumerable<byte> bytes, int offset, int size)
        {
            return System.Text.Encoding.ASCII.GetString(
                        bytes
                        .Skip(offset)
                        .Take(size)
                        .ToArray()).Replace(" ", "");
        }
    }
}
