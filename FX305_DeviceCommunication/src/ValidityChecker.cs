/*
 * Rejects a reply unless its second byte is the response code mapped to the sent command and it
 * starts with STX and ends with ETX, then runs CheckSumCalculator.Check on it.
 */
using FX305_DeviceCommunication.CodeDefinitions;
using FX305_DeviceCommunication.Exceptions;
using System.Collections.Generic;

namespace FX305_DeviceCommunication
{
    public static class ValidityChecker
    {
        const byte Stx = 0x02;
        const byte Etx = 0x03;

        /// <summary>
        /// Only NOP, GET and PUT are mapped; any other command code makes the lookup throw
        /// KeyNotFoundException.
        /// </summary>
        static readonly Dictionary<FxCommandCode, FxCommandResponseCode> FxCommandMap = new Dictionary<FxCommandCode, FxCommandResponseCode>
        {
            {FxCommandCode.NOP , FxCommandResponseCode.NOP_RET },
            {FxCommandCode.GET , FxCommandResponseCode.GET_RET },
            {FxCommandCode.PUT , FxCommandResponseCode.PUT_RET }
        };

        /// <summary>
        /// The response-code byte sits at index 1, right after STX at index 0, and is checked
        /// before the framing bytes.
        /// </summary>
        public static void ValidityCheck(FxCommandCode commandCode ,byte[] bytes)
        {
            //応答コマンドの正当性及びサムチェック
            if (bytes[1] != (byte)FxCommandMap[commandCode])
            {
                throw new FormatErrorException();
            }

            if(!StxEtxCheck(bytes))
            {
                throw new FormatErrorException();
            }

            CheckSumCalculator.Check(bytes);
        }

        static bool StxEtxCheck(byte[] bytes) => bytes[0] == Stx && bytes[bytes.Length - 1] == Etx;

    }

}
