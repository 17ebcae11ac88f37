/*
 * Splits a raw reply frame into main status, sub status and data payload, the base that each
 * result class here extends.
 */
using IntegrationDeviceCommunication.CodeDefinitions;
using IntegrationDeviceCommunication.Interface;
using System.Collections.Generic;
using System.Linq;

namespace IntegrationDeviceCommunication.Results
{
    public class Response : IResponse
    {

        public StatusCode MainStatus { get; }

        public SubStatusCode SubStatus { get; }

        public byte[] DataBytes { get; }

        public Response(IReadOnlyList<byte> response)
        {
            var mainStatus = response[5];
            var subStatus = response[6];
            // Byte 4 counts the two status bytes plus the payload, so the payload is that count
            // minus 2 bytes from byte 7; for example, a count of 5 gives bytes 7 to 9.
            var dataBytesLength = response[4];
            var dataBytes = response
                                .Skip(7)
                                .Take(dataBytesLength - 2)
                                .ToArray();

            MainStatus = (StatusCode)System.Enum.ToObject(typeof(StatusCode), mainStatus);

            SubStatus = (SubStatusCode)System.Enum.ToObject(typeof(SubStatusCode), subStatus);

            DataBytes = dataBytes;
        }
    }
}
