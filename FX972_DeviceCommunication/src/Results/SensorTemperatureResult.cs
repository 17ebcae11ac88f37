/*
 * Parses one block of a multi-block sensor temperature listing into pairs of a 2-character text
 * and a 5-character text, each record taking 7 bytes. Only the first block carries a leading
 * four-byte big-endian total size, from which the block count is derived. An empty block records,
 * in a static flag shared by every instance, whether the sub status byte was COM_NOT_EXEC. Each
 * construction overwrites that flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using FX972_DeviceCommunication.Interface;

namespace FX972_DeviceCommunication.Results
{
    public class SensorTemperatureResult: Response
    {
        public static SensorTemperatureResult Create(IReadOnlyList<byte> response, bool isFirstResponse) => new SensorTemperatureResult(response, isFirstResponse);

        private SensorTemperatureResult(IReadOnlyList<byte> response, bool isFirstResponse) : base(response)
        {
            SensorTemperatureList = new List<Tuple<string, string>>();
            
            if (DataBytes.Length == 0)
            {
                if (response[6] == (byte)CodeDefinitions.SubStatusCode.COM_NOT_EXEC)
                    IsSensorTempComNotExec = true;
                else
                    IsSensorTempComNotExec = false;

                return;
            }                

            IsSensorTempComNotExec = false;

            var loopCount = 0;
            if (isFirstResponse)
            {
                var byteSensorTempSize = DataBytes.Take(4).ToArray();
                if (BitConverter.IsLittleEndian)
                    Array.Reverse(byteSensorTempSize);

                DataLength = BitConverter.ToInt32(byteSensorTempSize, 0);
                // Blocks hold 126 bytes after the 4-byte size; e.g. a size of 256 gives (256 − 4)
                // / 126 + 1 = 3 blocks.
                BlockCount = (DataLength - 4) / 126 + 1;
                // The bound is count minus 4 while the loop also starts at 4; it still reaches
                // the start of the last 7-byte record.
                loopCount = DataBytes.Count() - 4;
            }
            else
            {
                loopCount = DataBytes.Count();
            }

            // Example: a first block of 18 bytes gives a bound of 14, so records start at 4 and 11
            // and two pairs are read.
            for (var i = isFirstResponse ? 4 : 0; i < loopCount; i += 7)
            {
                SensorTemperatureList.Add(Tuple.Create(
                    GetString(DataBytes, i, 2),
                    GetString(DataBytes, i + 2, 5)));
            }
        }
        
        private static string GetString(IEnumerable<byte> bytes, int offset, int size)
        {
            return Encoding.ASCII.GetString(bytes.Skip(offset).Take(size).ToArray()).Replace(" ", "");
        }

        public int DataLength { get; }
        
        public int BlockCount { get; }
        
        public List<Tuple<string, string>> SensorTemperatureList { get; }

        public static bool IsSensorTempComNotExec { get; set; }
    }
}
