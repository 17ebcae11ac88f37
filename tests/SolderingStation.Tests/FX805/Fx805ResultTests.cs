using System.Linq;
using System.Text;
using FX805_DeviceCommunication.CodeDefinitions;
using FX805_DeviceCommunication.Results;
using Xunit;

namespace SolderingStation.Tests.FX805
{
    /// <summary>
    /// The reply rules where FX805 differs from FX305: its error table and its empty sensor reply;
    /// a file's short last block.
    /// </summary>
    public class Fx805ResultTests
    {
        /// <summary>A GET reply frame of PROTOCOL.md with main status OK (the BCC is not checked here).</summary>
        private static byte[] Reply(byte subStatus, byte[] data) =>
            new byte[] { 0x02, 0x55, 0x00, 0x00, (byte)(data.Length + 2), 0x00, subStatus }
                .Concat(data).Concat(new byte[] { 0x00, 0x03 }).ToArray();

        [Theory]
        [InlineData("TIP-TYPE_ERR", ErrorStatus.TIP_TYPE)]
        [InlineData("HEAT-UP_ERR", ErrorStatus.ABNORMAL_HEAT_UP)]
        [InlineData("LEAK_ERR", ErrorStatus.NOT_CONNECT)]
        public void ErrorTextMapsToTheFx805ErrorStatus(string text, ErrorStatus expected)
        {
            var result = ErrorStatusResult.Create(Reply(0x00, Encoding.ASCII.GetBytes("01" + text.PadRight(16))));

            Assert.Equal(expected, result.Error);
        }

        [Theory]
        [InlineData(0x00)]
        [InlineData(0x88)]
        public void EmptySensorReplyGivesAnEmptyList(byte subStatus)
        {
            // MainProc keeps the previous temperatures on an empty list; a null list threw each poll.
            Assert.Empty(SensorTemperatureResult.Create(Reply(subStatus, new byte[0])).SensorTemperatureList);
        }

        [Fact]
        public void FurtherFileBlockShorterThanTheSizeIsText()
        {
            // The last block of a 130-character file: 2 characters, fewer than the first block's 4 size bytes.
            Assert.Equal("\r\n", FileResult.Create(Reply(0x00, Encoding.ASCII.GetBytes("\r\n"))).DataText);
        }
    }
}
