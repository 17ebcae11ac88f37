/*
 * Turns an error-status reply into one ErrorStatus value by matching the text found in the reply
 * data against five known error names.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using IntegrationDeviceCommunication.CodeDefinitions;

namespace IntegrationDeviceCommunication.Results
{
    public class ErrorStatusResult : Response
    {
        public static ErrorStatusResult Create(IReadOnlyList<byte> response) => new ErrorStatusResult(response);

        private ErrorStatusResult(IReadOnlyList<byte> response) : base(response)
        {
            // Up to 16 bytes are read from offset 2 with every space removed, so "SENSOR_ERR"
            // padded with spaces still matches. Text that matches no case leaves Error at the
            // enum's zero value.
            var errorMsg = GetString(DataBytes, 2, 16);
            switch (errorMsg)
            {
                case "SENSOR_ERR":
                    Error = ErrorStatus.SENSOR;
                    break;
                case "GRIP_ERR":
                    Error = ErrorStatus.GRIP;
                    break;
                case "H-SHORT_ERR":
                    Error = ErrorStatus.H_SHORT;
                    break;
                case "BOT_LIM_ERR":
                    Error = ErrorStatus.BOT_LIM;
                    break;
                case "SYSTEM_ERR":
                    Error = ErrorStatus.SYSTEM;
                    break;
            }
        }

        /// <summary>
        /// Skip and Take stop at the end of the data, so a short reply gives a shorter or empty
        /// string and does not throw.
        /// </summary>
        static string GetString(IEnumerable<byte> bytes, int offset, int size)
            => Encoding.ASCII.GetString(bytes.Skip(offset).Take(size).ToArray()).Replace(" ", "");

        public ErrorStatus Error { get; }
    }
}
