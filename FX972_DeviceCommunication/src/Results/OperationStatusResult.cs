using System.Collections.Generic;
using FX972_DeviceCommunication.Interface;

namespace FX972_DeviceCommunication.Results
{
    public class OperationStatusResult: Response
    {
        public static OperationStatusResult Create(IReadOnlyList<byte> response) => new OperationStatusResult(response);

        /// <summary>
        /// Reads the overall device state from the first data byte; with no data the default enum
        /// value is kept.
        /// </summary>
        private OperationStatusResult(IReadOnlyList<byte> response) : base(response)
        {
            if (DataBytes.Length == 0)
                return;

            // Any byte is accepted, including values with no named member.
            OperationStatus = (CodeDefinitions.OperationStatusCode)System.Enum.ToObject(typeof(CodeDefinitions.OperationStatusCode), DataBytes[0]);
        }

        public CodeDefinitions.OperationStatusCode OperationStatus { get; set; }

        public bool IsRun() => OperationStatus == CodeDefinitions.OperationStatusCode.RUN;
        
        public bool IsMeasComp() => OperationStatus == CodeDefinitions.OperationStatusCode.MEAS_COMP;

        /// <summary>
        /// Get judge is firmware uodate or not
        /// </summary>
        /// <returns>
        /// Return 'true' if is firmware update
        /// reuturn 'false' if is not firmware update
        /// </returns>
        public bool IsFirmUpdate() => OperationStatus == CodeDefinitions.OperationStatusCode.FIRM_UPDATE;

        /// <summary>
        /// Get judge is modify parametor occured or not
        /// </summary>
        public bool IsModifyOccured() => SubStatus == CodeDefinitions.SubStatusCode.MODIFY_OCCURED; 
    }
}
