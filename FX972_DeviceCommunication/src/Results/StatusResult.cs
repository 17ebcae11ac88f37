/*
 * Exposes only the main status, sub status and data block that the base Response parses, adding no
 * fields of its own.
 */
using System.Collections.Generic;
using FX972_DeviceCommunication.Interface;

namespace FX972_DeviceCommunication.Results
{
    public class StatusResult: Response
    {
        public static StatusResult Create(IReadOnlyList<byte> response) => new StatusResult(response);

        private StatusResult(IReadOnlyList<byte> response) : base(response)
        {
        }
    }
}
