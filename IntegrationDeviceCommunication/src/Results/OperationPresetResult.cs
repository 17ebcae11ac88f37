/*
 * Turns a reply's data bytes into an operation preset number, read as ASCII decimal text; an empty
 * payload or the two bytes 0xFF 0xFF leave it at its default of 0.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace IntegrationDeviceCommunication.Results
{
    public class OperationPresetResult : Response
    {
        public int OperationPresetNumber { get; set; }

        public static OperationPresetResult Create(IReadOnlyList<byte> response)
        {
            return new OperationPresetResult(response);
        }

        private OperationPresetResult(IReadOnlyList<byte> response) : base(response)
        {
            byte[] noPresetBytes = { 0xff, 0xff };
            if (DataBytes.Length == 0 || DataBytes.SequenceEqual(noPresetBytes))
            {
                return;
            }
            // For example, the bytes "12" give 12; text that is not a number makes int.Parse
            // throw.
            OperationPresetNumber = int.Parse(Encoding.ASCII.GetString(DataBytes));
        }
    }
}
