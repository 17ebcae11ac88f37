/*
 * Wraps a reply that needs only the base class's main status, sub status and raw payload; it adds
 * no parsing of its own.
 */
using System.Collections.Generic;

namespace IntegrationDeviceCommunication.Results
{
    public class StatusResult : Response
    {

        public static StatusResult Create(IReadOnlyList<byte> response)
        {
            return new StatusResult(response);
        }

        private StatusResult(IReadOnlyList<byte> response) : base(response)
        {
        }
    }
}
