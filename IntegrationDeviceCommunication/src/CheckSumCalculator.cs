using IntegrationDeviceCommunication.Exceptions;

namespace IntegrationDeviceCommunication
{
    /// <summary>
    /// The BCC is the XOR of every byte after STX and before the BCC itself.
    /// </summary>
    public static class CheckSumCalculator
    {
        public static byte Calculate(byte[] bytes)
        {
            byte bcc = 0;
            foreach (var b in bytes)
            {
                bcc ^= b;
            }
            return bcc;
        }

        /// <summary>
        /// Recomputes the BCC of a whole frame (STX .. ETX) and throws when it differs.
        /// </summary>
        public static void Check(byte[] frame)
        {
            if (frame.Length < 3 || Calculate(frame[1..^2]) != frame[frame.Length - 2])
            {
                throw new FormatErrorException();
            }
        }
    }
}
