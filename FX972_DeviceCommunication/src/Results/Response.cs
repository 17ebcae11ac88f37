/*
 * Base parse that each result type here derives from: byte 4 holds a length that counts the two
 * status bytes, bytes 5 and 6 are the main and sub status, and the data block starts at byte 7.
 */
using System.Collections.Generic;
using System.Linq;
using FX972_DeviceCommunication.Interface;

namespace FX972_DeviceCommunication.Results
{
    public class Response: IResponse
    {
        public Response(IReadOnlyList<byte> response)
        {
            var statusMainByte = response[5];
            var statusSubByte = response[6];
            byte dataLength = response[4];

            // Two is subtracted for the status bytes; e.g. a length of 5 yields the three bytes
            // 7–9. A length below 2 gives an empty block.
            var dataBytes = response.Skip(7).Take(dataLength - 2).ToArray();


            MainStatus = (CodeDefinitions.StatusCode)System.Enum.ToObject(typeof(CodeDefinitions.StatusCode), statusMainByte);
            SubStatus = (CodeDefinitions.SubStatusCode)System.Enum.ToObject(typeof(CodeDefinitions.SubStatusCode), statusSubByte);
            DataBytes = dataBytes;
        }

        /// <summary>
        /// Main Status
        /// </summary>
        public CodeDefinitions.StatusCode MainStatus { get;}

        /// <summary>
        /// Sub Status
        /// </summary>
        public CodeDefinitions.SubStatusCode SubStatus { get; }
        
        /// <summary>
        /// Response data : Binary bata
        /// </summary>
        public byte[] DataBytes { get; }
    }
}
