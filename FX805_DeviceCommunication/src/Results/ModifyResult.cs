/*
 * Reads a change notice sent by the device. The first two payload bytes form a ModifyResultCode.
 * When that code is FILE, the next three bytes name the file kind. Callers then use the Is methods
 * to branch on which value changed. FileTypeCode is meaningful only when IsFile is true; otherwise
 * it stays at its default, Sys.
 */
using FX805_DeviceCommunication.CodeDefinitions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace FX805_DeviceCommunication.Results
{
    public class ModifyResult : Response
    {
        public ModifyResultCode ModifyCode { get; }

        public FileTypeCode FileTypeCode { get; }

        public static ModifyResult Create(IReadOnlyList<byte> response)
        {
            return new ModifyResult(response);
        }

        private ModifyResult(IReadOnlyList<byte> response) : base(response)
        {
            // An empty payload leaves ModifyCode at 0. That is not a named member, so every Is
            // method returns false.
            if (DataBytes.Length == 0)
            {
                return;
            }

            int modifyCode;
            // Big-endian 16-bit code: bytes 05 01 give 0x0501, MEAS_TEMP. A payload with data must
            // have at least two bytes, or indexing throws.
            modifyCode = (DataBytes[0] << 8) | DataBytes[1];
            ModifyCode = (ModifyResultCode)Enum.ToObject(typeof(ModifyResultCode), modifyCode);

            switch (ModifyCode)
            {
                case ModifyResultCode.FILE:
                    // Enum.Parse matches the text exactly, for example "Chn". Text that matches no
                    // member makes it throw ArgumentException.
                    FileTypeCode = (FileTypeCode)Enum.Parse(typeof(FileTypeCode), GetString(DataBytes, 2, 3));
                    return;
                default:
                    break;
            }
        }

        private static string GetString(IEnumerable<byte> bytes, int offset, int size)
        {
            return Encoding.ASCII.GetString(
                        bytes
                        .Skip(offset)
                        .Take(size)
                        .ToArray())
                                .Replace(" ", "");
        }

        /// <summary>
        /// チャンネル状態が変更されたかどうかを返します
        /// </summary>
        public bool IsChannelState()
        {
            // Codes outside the enum are kept as raw values, so all of these checks return false
            // for them.
            return ModifyCode == ModifyResultCode.CHANNEL_STAT;
        }

        /// <summary>
        /// グリップ接続状態が変更されたかどうかを返します
        /// </summary>
        public bool IsGripType()
        {
            return ModifyCode == ModifyResultCode.GRIP_TYPE;
        }

        /// <summary>
        /// チップ接続状態が変更されたかどうかを返します
        /// </summary>
        public bool IsTipInfo()
        {
            return ModifyCode == ModifyResultCode.TIP_INFO;
        }

        /// <summary>
        /// ファイルの内容が変更されたかどうかを返します
        /// </summary>
        public bool IsFile()
        {
            return ModifyCode == ModifyResultCode.FILE;
        }

        /// <summary>
        /// こて先温度、センサー温度が変更されたかどうかを返します
        /// </summary>
        public bool IsMeasTemp()
        {
            return ModifyCode == ModifyResultCode.MEAS_TEMP;
        }

        /// <summary>
        /// リーク電圧が変更されたかどうかを返します
        /// </summary>
        public bool IsLeakVolt()
        {
            return ModifyCode == ModifyResultCode.LEAK_VOLT;
        }

        /// <summary>
        /// チップ-アース抵抗値が変更されたかどうかを返します
        /// </summary>
        public bool IsTipEarthRes()
        {
            return ModifyCode == ModifyResultCode.TIP_EARTH_RES;
        }
    }
}
