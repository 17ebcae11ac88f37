/*
 * Checks MainProc.Run's identification step. Against StationLine stations it returns an IdResult
 * naming each model, and it returns null when nothing answers, when the token is already
 * cancelled, or when the id reply is bad. Identify builds a new MainProc for each call with its
 * own token source. CannedStation answers commands with queued replies built by Reply, which adds
 * an XOR checksum.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using IntegrationDeviceCommunication;
using IntegrationDeviceCommunication.Interface;
using IntegrationDeviceCommunication.Results;
using Xunit;

namespace SolderingStation.Tests.Integration
{
    public class MainProcTests
    {
        static readonly IDeviceCommunicationLogger Logger =
            new DeviceCommunicationLogger(Path.Combine(Path.GetTempPath(), "IntegrationTests.log"), SourceLevels.Off);

        static IdResult Identify(IDeviceCommunicator communicator, bool cancelled = false)
        {
            using (var tokenSource = new CancellationTokenSource())
            {
                // With cancelled set, the token is cancelled before Run is called.
                if (cancelled) tokenSource.Cancel();
                return MainProc.Create(new FxCommunicator(communicator), Logger).Run(tokenSource, tokenSource.Token);
            }
        }

        [Theory]
        [InlineData("FX305")]
        [InlineData("FX805")]
        [InlineData("FX972")]
        public void Run_IdentifiesEachStationModel(string model)
        {
            using (var line = new StationLine(model))
            using (var communicator = DeviceCommunicator.Create(Logger, line.HostPort, 1000))
            {
                var id = Identify(communicator);

                // EquipmentId must equal the model string the line was created with.
                Assert.Equal(model, id.EquipmentId);
                Assert.NotEmpty(id.VersionInformation);
            }
        }

        [Fact]
        public void Run_ReturnsNull_WhenNothingAnswersWithinTheTimeout()
        {
            // A line created with no model answers nothing, and the 300 timeout keeps the wait
            // short.
            using (var line = new StationLine(null))
            using (var communicator = DeviceCommunicator.Create(Logger, line.HostPort, 300))
            {
                Assert.Null(Identify(communicator));
            }
        }

        [Fact]
        public void Run_ReturnsNull_WhenTheTokenIsCancelled()
        {
            using (var line = new StationLine("FX305"))
            using (var communicator = DeviceCommunicator.Create(Logger, line.HostPort, 1000))
            {
                Assert.Null(Identify(communicator, cancelled: true));
            }
        }

        /// <summary>
        /// A reply to GET 00 01 with a failed main status, an id that names no SolderingStationApp,
        /// or a wrong BCC identifies nothing.
        /// </summary>
        [Theory]
        [InlineData(0xA3, "FX305", 0)]
        [InlineData(0x00, "FX999", 0)]
        [InlineData(0x00, "FX305", 1)]
        public void Run_ReturnsNull_ForAnIdReplyThatNamesNoStation(byte mainStatus, string equipmentId, byte bccFlip)
        {
            // 32 bytes: a 12-character equipment id, a 16-character serial and four version
            // characters, each padded with spaces.
            var idData = Encoding.ASCII.GetBytes(equipmentId.PadRight(12) + "SERIAL".PadRight(16) + "0100");
            // The first queued reply carries one data byte and a correct checksum; the second
            // carries the id data under test.
            var station = new CannedStation(Reply(0x00, new byte[] { 0x10 }, 0), Reply(mainStatus, idData, bccFlip));

            Assert.Null(Identify(station));
        }

        static byte[] Reply(byte mainStatus, byte[] data, byte bccFlip)
        {
            // The body is 0x55, two sub-command bytes, LEN counting the two status bytes plus the
            // data, the main status, a zero sub status, then the data.
            var body = new byte[] { 0x55, 0x00, 0x00, (byte)(data.Length + 2), mainStatus, 0x00 }.Concat(data).ToArray();
            // BCC is the XOR of every body byte. XOR with bccFlip 1 flips its lowest bit, so the
            // checksum no longer matches.
            var bcc = body.Aggregate((byte)0, (x, b) => (byte)(x ^ b));
            return new byte[] { 0x02 }.Concat(body).Concat(new[] { (byte)(bcc ^ bccFlip), (byte)0x03 }).ToArray();
        }

        sealed class CannedStation : IDeviceCommunicator
        {
            /// <summary>
            /// Replies are handed out in queue order. Once the queue is empty, Dequeue throws
            /// InvalidOperationException.
            /// </summary>
            readonly Queue<byte[]> _replies;

            public CannedStation(params byte[][] replies)
            {
                _replies = new Queue<byte[]>(replies);
            }

            /// <summary>
            /// Commands are ignored, so only the reply order decides what Run reads.
            /// </summary>
            public void SendCmd(byte[] commandCode, byte[] subCommand, byte[] dataBytes) { }

            public byte[] GetResponse() => _replies.Dequeue();

            public void Dispose() { }
        }
    }
}
