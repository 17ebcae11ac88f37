using System.Linq;

namespace IntegrationDeviceCommunication
{
    /// <summary>
    /// Builds a request frame: STX, command, sub-command, data length, data, BCC, ETX.
    /// </summary>
    public static class CommandBytesCreator
    {
        const byte Stx = 0x02;
        const byte Etx = 0x03;

        public static byte[] CreateCommandBytes(byte[] commandCode, byte[] subCommand, byte[] dataBytes)
        {
            var body = commandCode.Concat(subCommand).Concat(new[] { (byte)dataBytes.Length }).Concat(dataBytes).ToArray();
            return new[] { Stx }.Concat(body).Concat(new[] { CheckSumCalculator.Calculate(body), Etx }).ToArray();
        }
    }
}
