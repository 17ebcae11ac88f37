/*
 * Reads an operation state from the first data byte of a reply and offers tests of that state and
 * of the base reply's sub status. An empty payload leaves the state at the enum's default value of
 * 0.
 */
using IntegrationDeviceCommunication.CodeDefinitions;
using System;
using System.Collections.Generic;

namespace IntegrationDeviceCommunication.Results
{
    public class OperationStatusResult : Response
    {
        public OperationStatusCode OperationStatus { get; set; }

        public static OperationStatusResult Create(IReadOnlyList<byte> response)
        {
            return new OperationStatusResult(response);
        }

        private OperationStatusResult(IReadOnlyList<byte> response) : base(response)
        {
            if (DataBytes.Length == 0)
            {
                return;
            }

            // The first data byte is the state.
            OperationStatus = (OperationStatusCode)(Enum.ToObject(typeof(OperationStatusCode), DataBytes[0]));
        }

        /// <summary>
        /// True only for RUN or STOP; any other code, including a byte with no named member, gives
        /// false.
        /// </summary>
        public bool IsRunOrStop()
        {
            return (IsRun() || IsStop());
        }

        public bool IsRun()
        {
            return OperationStatus == OperationStatusCode.RUN;
        }

        public bool IsStop()
        {
            return OperationStatus == OperationStatusCode.STOP;
        }

        public bool IsMeasComp()
        {
            return OperationStatus == OperationStatusCode.MEAS_COMP;
        }

        /// <summary>
        /// Tests the sub status parsed by the base class, not the operation state, so it still
        /// works when the payload was empty.
        /// </summary>
        public bool IsModifyOccured()
        {
            return SubStatus == SubStatusCode.MODIFY_OCCURED;
        }
    }
}
