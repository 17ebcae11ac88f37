/*
 * Parses a data block whose first four bytes are a big-endian size, and also decodes the whole
 * block, size bytes included, as ASCII text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using FX972_DeviceCommunication.Interface;

namespace FX972_DeviceCommunication.Results
{
    public class FileResult: Response
    {
        public static FileResult Create(IReadOnlyList<byte> response) => new FileResult(response);
        
        private FileResult(IReadOnlyList<byte> response) : base(response)
        {
            if (DataBytes.Length == 0)
                return;

            var byteDataLength = DataBytes.Take(4).ToArray();
            // BitConverter reads in machine byte order, so on little-endian hosts the bytes are
            // reversed first; e.g. 00 00 01 00 gives 256.
            if(BitConverter.IsLittleEndian)
                Array.Reverse(byteDataLength);
            
            // A further block of fewer than four bytes holds no size.
            DataLength = byteDataLength.Length < 4 ? 0 : BitConverter.ToInt32(byteDataLength, 0);
            DataText = GetString(DataBytes);
        }

        public int DataLength { get; }

        public string DataText { get; }

        private static string GetString(IEnumerable<byte> bytes)
        {
            return Encoding.ASCII.GetString(bytes.ToArray());
        }
    }
}
