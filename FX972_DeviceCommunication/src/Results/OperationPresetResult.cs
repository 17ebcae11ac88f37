/*
 * Reads the operation preset number from the reply's data bytes, taken as ASCII decimal text.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using FX972_DeviceCommunication.Interface;

namespace FX972_DeviceCommunication.Results
{
    public class OperationPresetResult: Response
    {
        public static OperationPresetResult Create(IReadOnlyList<byte> response) => new OperationPresetResult(response);

        private OperationPresetResult(IReadOnlyList<byte> response) : base(response)
        {
            // An empty block or the two-byte pattern FF FF leaves OperationPresetNumber at 0. Any
            // other content must parse as an integer, or int.Parse throws.
            if (DataBytes.Length == 0 || DataBytes.SequenceEqual(new byte[] { 0xFF, 0xFF }))
                return;

            OperationPresetNumber = int.Parse(Encoding.ASCII.GetString(DataBytes));
        }

        /// <summary>
        /// Operation Preset Number
        /// </summary>
        public int OperationPresetNumber { get; set; }
    }
}
