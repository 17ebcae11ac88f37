/*
 * Splits an identification data block into fixed ASCII fields: equipment ID at bytes 0–11,
 * individual ID at 12–27, version at 28–31, active channel at 36–37 and selected channel at 38–39.
 * Bytes 32–35 are not read.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using FX972_DeviceCommunication.Interface;

namespace FX972_DeviceCommunication.Results
{
    public class IdResult: Response
    {

        public static IdResult Create(IReadOnlyList<byte> response) => new IdResult(response);

        private IdResult(IReadOnlyList<byte> response) : base(response)
        {
            EquipmentId = GetString(DataBytes, 0, 12);

            IndividualId = GetString(DataBytes, 12, 16);

            VersionInformation = GetString(DataBytes, 28, 4);

            ActiveChannel = GetString(DataBytes, 36, 2);

            var ch = GetString(DataBytes, 38, 2);
            switch (ch)
            {
                case "01":
                    SelectChannel = CodeDefinitions.ChannelStatus.CH1;
                    break;
                case "02":
                    SelectChannel = CodeDefinitions.ChannelStatus.CH2;
                    break;
                default:
                    // Unlike the other results here, an unrecognised selected-channel code falls
                    // back to CH1 rather than All.
                    SelectChannel = CodeDefinitions.ChannelStatus.CH1;
                    break;
            }            
        }

        private static string GetString(IEnumerable<byte> bytes, int offset, int size)
        {
            // Spaces are trimmed from both ends only, so spaces inside a field are kept; e.g. " AB
            // C " becomes "AB C".
            return Encoding.ASCII.GetString(bytes.Skip(offset).Take(size).ToArray()).TrimEnd(' ').TrimStart(' ');
        }

        public string EquipmentId { get; }

        public string IndividualId { get; }

        public string VersionInformation { get; }

        public string ActiveChannel { get; }

        public CodeDefinitions.ChannelStatus SelectChannel { get; }
    }
}
