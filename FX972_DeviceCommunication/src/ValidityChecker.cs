/*
 * Checks a received frame against the command that was sent. Byte 1 must be the response code
 * paired with that command, and the first and last bytes must be STX and ETX; either failure
 * throws FormatErrorException. Only after both pass is the checksum checked.
 */
using FX972_DeviceCommunication.Exceptions;
using System.Collections.Generic;
using FxCommandCode = FX972_DeviceCommunication.CodeDefinitions.FxCommandCode;
using FxCommandResponseCode = FX972_DeviceCommunication.CodeDefinitions.FxCommandResponseCode;

namespace FX972_DeviceCommunication
{
    public static class ValidityChecker
    {
        private const int Stx = 0x02;
        private const int Etx = 0x03;

        public static void ValidityCheck(FxCommandCode commandCode, byte[] bytes)
        {
            // Only NOP, GET and PUT are mapped; any other command makes the dictionary indexer
            // throw KeyNotFoundException.
            if (bytes[1] != (byte) FxCommandMap[commandCode])
            {
                throw new FormatErrorException();
            }
            if (!StxEtxCheck(bytes))
            {
                throw new FormatErrorException();
            }
            CheckSumCalculator.Check(bytes);
        }

        private static bool StxEtxCheck(byte[] bytes)
        {
            return (bytes[0] == Stx && bytes[bytes.Length - 1] == Etx);
        }

        private static readonly Dictionary<FxCommandCode, FxCommandResponseCode> FxCommandMap = new Dictionary<FxCommandCode, FxCommandResponseCode>
        {
            {FxCommandCode.NOP, FxCommandResponseCode.NOP_RET},
            {FxCommandCode.GET, FxCommandResponseCode.GET_RET},
            {FxCommandCode.PUT, FxCommandResponseCode.PUT_RET}
        };
    }
}
