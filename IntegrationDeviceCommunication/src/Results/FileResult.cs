/*
 * Reads a file reply: the first four data bytes are a big-endian size, and the whole data block is
 * decoded as ASCII text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace IntegrationDeviceCommunication.Results
{
    public class FileResult : Response
    {
        public int DataLength { get; }

        public string DataText { get; }

        public static FileResult Create(IReadOnlyList<byte> response)
        {
            return new FileResult(response);
        }

        private FileResult(IReadOnlyList<byte> response) : base(response)
        {
            // With empty data the constructor returns early, leaving DataLength at 0 and DataText
            // null.
            if (DataBytes.Length == 0)
            {
                return;
            }

            // Reversing on little-endian hosts reads the size most significant byte first: 00 00
            // 01 2C gives 300.
            var lengthBytes = DataBytes
                .Take(4)
                .ToArray();
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(lengthBytes);
            }

            // A further block of fewer than four bytes holds no size.
            DataLength = lengthBytes.Length < 4 ? 0 : BitConverter.ToInt32(lengthBytes, 0);

            // DataText decodes all data bytes, including the four size bytes at the front.
            DataText = GetString(DataBytes);
        }

        private static string GetString(IEnumerable<byte> bytes)
        {
            return Encoding.ASCII.GetString(
                        (bytes).ToArray());
        }
    }
}
