/*
 * Decodes a 16-bit modify code from the data block and, depending on that code, reads either a
 * file kind or a channel number from the following bytes. The Is… methods each compare the code
 * with one member, so callers can branch without touching the enum. An empty data block leaves
 * every property at its default.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using FX972_DeviceCommunication.Interface;
using ModifyResultCode = FX972_DeviceCommunication.CodeDefinitions.ModifyResultCode;
using FileTypeCode = FX972_DeviceCommunication.CodeDefinitions.FileTypeCode;
using System;

namespace FX972_DeviceCommunication.Results
{
    public class ModifyResult : Response
    {
        public static ModifyResult Create(IReadOnlyList<byte> response) => new ModifyResult(response);

        private ModifyResult(IReadOnlyList<byte> response) : base(response)
        {
            if (DataBytes.Length == 0)
                return;
            // Bytes 0 and 1 form a big-endian value; e.g. 0x01, 0x02 gives 0x0102 (258).
            // Enum.ToObject does not check that the value is a defined member.
            var code = DataBytes[0] << 8 | DataBytes[1];
            ModifyCode = (ModifyResultCode)Enum.ToObject(typeof(ModifyResultCode), code);

            // Codes not listed below, such as ID or TEST_RESULT, leave FileTypeCode and
            // ChannelNumber unset.
            switch (ModifyCode) 
            {
                case ModifyResultCode.FILE:
                    // Enum.Parse matches the text of bytes 2–4, spaces removed, against member
                    // names and throws if none matches.
                    FileTypeCode = (FileTypeCode)Enum.Parse(typeof(FileTypeCode), GetString(DataBytes, 2, 3));
                    break;
                case ModifyResultCode.CHANNEL_STAT:
                case ModifyResultCode.GRIP_TYPE:
                case ModifyResultCode.TIP_INFO:
                case ModifyResultCode.OFFSET:
                case ModifyResultCode.PRESET:
                case ModifyResultCode.MEAS_TEMP:
                case ModifyResultCode.LEAK_VOLT:
                case ModifyResultCode.TIP_EARTH_RES:
                    // For these codes the channel number is read from bytes 3–4, not from byte 2
                    // onward.
                    ChannelNumber = GetString(DataBytes, 3, 2);
                    break;
            }
        }

        private static string GetString(IEnumerable<byte> bytes, int offset, int size)
        {
            return Encoding.ASCII.GetString(bytes.Skip(offset).Take(size).ToArray()).Replace(" ", "");
        }

        /// <summary>
        /// Operation Code
        /// </summary>
        public ModifyResultCode ModifyCode { get; }

        /// <summary>
        /// File kind
        /// </summary>
        public FileTypeCode FileTypeCode { get; }

        public string ChannelNumber { get; }

        public bool IsID()
            => ModifyCode == ModifyResultCode.ID;

        public bool IsChannelState()
            => ModifyCode == ModifyResultCode.CHANNEL_STAT;

        public bool IsGripType()
            => ModifyCode == ModifyResultCode.GRIP_TYPE;

        public bool IsOffset()
            => ModifyCode == ModifyResultCode.OFFSET;

        public bool IsFile()
            => ModifyCode == ModifyResultCode.FILE;

        public bool IsMeasTemp()
            => ModifyCode == ModifyResultCode.MEAS_TEMP;

        public bool IsLeakVolt()
            => ModifyCode == ModifyResultCode.LEAK_VOLT;

        public bool IsTipEarthRes()
            => ModifyCode == ModifyResultCode.TIP_EARTH_RES;

        public bool IsTestResult()
            => ModifyCode == ModifyResultCode.TEST_RESULT;
    }
}
