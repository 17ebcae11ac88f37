/*
 * Splits an id reply into three ASCII fields laid out back to back: 12 bytes of equipment id at
 * offset 0, 16 bytes of individual id at 12 and 4 bytes of version at 28.
 */
using IntegrationDeviceCommunication.CodeDefinitions;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace IntegrationDeviceCommunication.Results
{
    public class IdResult : Response
    {
        public string EquipmentId { get; }

        public string IndividualId { get; }

        public string VersionInformation { get; }

        public static IdResult Create(IReadOnlyList<byte> response)
        {
            return new IdResult(response);
        }

        private IdResult(IReadOnlyList<byte> response) : base(response)
        {
            EquipmentId = GetString(DataBytes, 0, 12);

            IndividualId = GetString(DataBytes, 12, 16);

            VersionInformation = GetString(DataBytes, 28, 4);
        }

        /// <summary>
        /// Both ends are trimmed, so a space-padded equipment id can match a SolderingStationApp
        /// member name in MainProc's check; a short reply gives shorter or empty strings.
        /// </summary>
        private static string GetString(IEnumerable<byte> bytes, int offset, int size)
        {
            return Encoding.ASCII.GetString(
                        bytes
                        .Skip(offset)
                        .Take(size)
                        .ToArray()).TrimEnd(' ')
                                   .TrimStart(' ');
        }
    }
}
