/*
 * Checks a received frame against the command that was sent. The response code in byte 1 must
 * match the command, and the frame must start with STX and end with ETX. The checksum must also
 * pass, or an exception is thrown.
 */
using System.Collections.Generic;
using IntegrationDeviceCommunication.CodeDefinitions;
using IntegrationDeviceCommunication.Exceptions;

namespace IntegrationDeviceCommunication
{
    public static class ValidityChecker
    {
        private const int Stx = 0x02;
        private const int Etx = 0x03;

        /// <summary>
        /// Only these three commands have a response code; passing any other command makes the
        /// lookup throw KeyNotFoundException.
        /// </summary>
        private static readonly Dictionary<FxCommandCode, FxCommandResponseCode> FxCommandMap =
            new Dictionary<FxCommandCode, FxCommandResponseCode>
            {
                { FxCommandCode.NOP, FxCommandResponseCode.NOP_RET },
                { FxCommandCode.GET, FxCommandResponseCode.GET_RET },
                { FxCommandCode.PUT, FxCommandResponseCode.PUT_RET },
            };

        public static void ValidityCheck(FxCommandCode commandCode, byte[] bytes)
        {
            if(bytes[1] != (byte)FxCommandMap[commandCode])
            {
                throw new FormatErrorException();
            }

            if(!StxEtxCheck(bytes))
            {
                throw new FormatErrorException();
            }

            CheckSumCalculator.Check(bytes);
        }

        private static bool StxEtxCheck(byte[] bytes)
        {
            return (bytes[0] == Stx && bytes[bytes.Length - 1] == Etx);
        }
    }
}
