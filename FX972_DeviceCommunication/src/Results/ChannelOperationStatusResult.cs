/*
 * Reads a channel operation status from the first data byte of a parsed reply and offers yes/no
 * checks against three of its values; an empty data block leaves OperationStatus at the enum's
 * default value.
 */
using System.Collections.Generic;
using FX972_DeviceCommunication.Interface;

namespace FX972_DeviceCommunication.Results
{
    public class ChannelOperationStatusResult: Response
    {
        public static ChannelOperationStatusResult Create(IReadOnlyList<byte> response) => new ChannelOperationStatusResult(response);

        private ChannelOperationStatusResult(IReadOnlyList<byte> response) : base(response)
        {
            if (DataBytes.Length == 0)
                return;

            // Enum.ToObject maps the raw byte without checking that it is a defined member, so an
            // unknown byte yields an undefined value for which all three checks return false.
            OperationStatus = (CodeDefinitions.ChannelOperationStatusCode)System.Enum.ToObject(typeof(CodeDefinitions.ChannelOperationStatusCode), DataBytes[0]);
        }

        public CodeDefinitions.ChannelOperationStatusCode OperationStatus { get; set; }

        public bool IsRun() => OperationStatus == CodeDefinitions.ChannelOperationStatusCode.RUN;
        
        public bool IsSleep() => OperationStatus == CodeDefinitions.ChannelOperationStatusCode.SLEEP;
        
        public bool IsChOFF() => OperationStatus == CodeDefinitions.ChannelOperationStatusCode.OFF;
    }
}
