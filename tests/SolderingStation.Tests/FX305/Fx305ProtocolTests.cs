/*
 * Checks the client side of the station protocol against hand-built frames: the request builder
 * and its BCC check, how the adapter handles status bytes, lost lines and multi-block files, and
 * the logger's level filter. Adapter tests replace the serial communicator with FakeStation, a
 * DispatchProxy that records each interface call by name. It answers each call with a frame from a
 * per-test lambda, parsed into the call's return type by that type's static Create. Frame fills in
 * only LEN, the two statuses and the data; its command, sub and BCC bytes are fixed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using FX305_DeviceCommunication;
using FX305_DeviceCommunication.CodeDefinitions;
using FX305_DeviceCommunication.Exceptions;
using FX305_DeviceCommunication.Interface;
using Xunit;

namespace SolderingStation.Tests.FX305
{
    /// <summary>The protocol pieces of 001: the request frame and its BCC, the adapter, the logger.</summary>
    public class Fx305ProtocolTests
    {
        /// <summary>
        /// SourceLevels.Off is the level the logger test expects to write nothing, so the adapter
        /// tests leave no log text.
        /// </summary>
        static readonly IDeviceCommunicationLogger Quiet = LoggerGetter.Get(Path.GetTempPath(), SourceLevels.Off);

        [Fact]
        public void RequestFrameCarriesLengthAndBccThatCheckAccepts()
        {
            // Worked BCC: 54^03 = 57, ^07 = 50, ^02 = 52, ^30 = 62, ^31 = 53; with STX and ETX the
            // frame is nine bytes.
            var frame = CommandBytesCreator.CreateCommandBytes(new byte[] { 0x54 }, new byte[] { 0x03, 0x07 }, Encoding.ASCII.GetBytes("01"));

            // BCC = 54 ^ 03 ^ 07 ^ 02 ^ 30 ^ 31
            Assert.Equal(new byte[] { 0x02, 0x54, 0x03, 0x07, 0x02, 0x30, 0x31, 0x53, 0x03 }, frame);
            // Check returns nothing, so this passes when no exception is thrown.
            CheckSumCalculator.Check(frame);
        }

        /// <summary>
        /// Index 1 is the command, 6 the last data byte and 7 the BCC itself (0x53); flipping bit
        /// 0x10 in any of them breaks the XOR.
        /// </summary>
        [Theory]
        [InlineData(1)]
        [InlineData(6)]
        [InlineData(7)]
        public void CheckRefusesAFrameWithOneChangedByte(int index)
        {
            var frame = CommandBytesCreator.CreateCommandBytes(new byte[] { 0x54 }, new byte[] { 0x03, 0x07 }, Encoding.ASCII.GetBytes("01"));
            frame[index] ^= 0x10;

            Assert.Throws<FormatErrorException>(() => CheckSumCalculator.Check(frame));
        }

        /// <summary>
        /// A nonzero main status (A4) and a sub status (88) that is neither the 80 nor the FF used
        /// below each map to their own exception.
        /// </summary>
        [Theory]
        [InlineData(0xA4, 0x00, typeof(MainStatusErrorException))]
        [InlineData(0x00, 0x88, typeof(SubStatusErrorException))]
        public void AdapterTurnsAnErrorStatusIntoItsException(byte main, byte sub, Type expected)
        {
            // The lambda ignores which call is made and answers every call with status data 10.
            var station = FakeStation.Create((name, args) => Frame(main, sub, 0x10));

            // The cast through object reaches the FakeStation behind the interface, whose Calls
            // list keeps the method names in call order.
            Assert.Throws(expected, () => FxCommunicatorAdapter.Create(station, Quiet).GetOperationStatus());
            // Only ERR_OCCUR asks the station for its error.
            Assert.Equal(new[] { "GetOperationStatus" }, ((FakeStation)(object)station).Calls);
        }

        [Fact]
        public void AdapterAsksTheErrorOnceAndThrowsIt()
        {
            // The error reply itself says ERR_OCCUR too: asking again through the check would recurse.
            var station = FakeStation.Create((name, args) => name == "GetErrorStatus"
                ? Frame(0x00, 0x80, Encoding.ASCII.GetBytes("00SENSOR_ERR      "))
                : Frame(0x00, 0x80, 0x10));

            // The error data is two channel characters ("00") and then the error text padded to
            // 16, which is expected to parse as SENSOR.
            var e = Assert.Throws<SubStatusErrorException>(() => FxCommunicatorAdapter.Create(station, Quiet).GetOperationStatus());

            Assert.Equal(ErrorStatus.SENSOR, e.ErrorStatus);
            Assert.Equal(new[] { "GetOperationStatus", "GetErrorStatus" }, ((FakeStation)(object)station).Calls);
        }

        [Theory]
        [InlineData(0xFF)]
        [InlineData(0x80)]
        public void AdapterPassesANoticeAndAnErrorThatIsGone(byte sub)
        {
            // The error read answers channel "00" and a single zero byte, meaning no error
            // remains, so both a notice (FF) and a cleared error (80) let the status 40 through as
            // MEAS_COMP.
            var station = FakeStation.Create((name, args) => name == "GetErrorStatus"
                ? Frame(0x00, 0x00, 0x30, 0x30, 0x00)
                : Frame(0x00, sub, 0x40));

            var result = FxCommunicatorAdapter.Create(station, Quiet).GetOperationStatus();

            Assert.Equal(OperationStatusCode.MEAS_COMP, result.OperationStatus);
        }

        [Theory]
        [InlineData(typeof(TimeoutException))]
        [InlineData(typeof(IOException))]
        [InlineData(typeof(InvalidOperationException))]
        public void AdapterTurnsALostLineIntoDisconnect(Type lost)
        {
            // Activator builds each exception with no arguments; the lambda throws before any
            // frame exists, so only the adapter's mapping is tested.
            var station = FakeStation.Create((name, args) => throw (Exception)Activator.CreateInstance(lost));

            Assert.Throws<DisconnectException>(() => FxCommunicatorAdapter.Create(station, Quiet).GetId());
        }

        [Fact]
        public void AdapterMovesAWholeFileIn128CharacterBlocks()
        {
            // 258 characters: two full 128-character blocks and a 2-character tail, so a read
            // takes three replies.
            var text = new string('a', 128) + new string('b', 128) + "cc";
            // A file read: the first reply carries D = 4 + 258 = 0x106 and the first block, each
            // further reply the next block; the last is shorter than the 4 size bytes.
            var blocks = new Queue<byte[]>(new[]
            {
                new byte[] { 0, 0, 1, 6 }.Concat(Encoding.ASCII.GetBytes(text.Substring(0, 128))).ToArray(),
                Encoding.ASCII.GetBytes(text.Substring(128, 128)),
                Encoding.ASCII.GetBytes("cc"),
            });
            // Holds each put as "size:text", with args[2] as the size field and args[0] as the
            // block, in call order.
            var sent = new List<string>();
            var station = FakeStation.Create((name, args) =>
            {
                // Each GetFile call takes the next prepared reply, so the three blocks are
                // answered in order.
                if (name == "GetFile")
                {
                    return Frame(0x00, 0x00, blocks.Dequeue());
                }
                sent.Add($"{args[2]}:{args[0]}");
                return Frame(0x00, 0x00);
            });
            var adapter = FxCommunicatorAdapter.Create(station, Quiet);

            // The returned text is expected to keep the four size bytes 00 00 01 06 ahead of the
            // 258 characters.
            Assert.Equal("\0\0\u0001\u0006" + text, adapter.GetFileAllText(FileTypeCode.Sys));
            adapter.PutFileAllText(text, FileTypeCode.Sys);
            // The put also goes out in three calls with the same 128, 128, 2 split; only the first
            // carries the total 258, and the others carry 0.
            Assert.Equal(new[] { "258:" + new string('a', 128), "0:" + new string('b', 128), "0:cc" }, sent);
        }

        /// <summary>
        /// "boom" can appear only through the exception passed to Error, so its presence shows that
        /// the exception message is logged.
        /// </summary>
        [Theory]
        [InlineData(SourceLevels.Verbose, "debug info warn error boom fatal")]
        [InlineData(SourceLevels.Warning, "warn error boom fatal")]
        [InlineData(SourceLevels.Off, "")]
        public void LoggerWritesOnlyTheLevelsAskedFor(SourceLevels level, string expected)
        {
            var path = Path.Combine(Path.GetTempPath(), $"fx305-{Guid.NewGuid():N}.log");
            try
            {
                var logger = LoggerGetter.Get(path, level);
                logger.Debug("debug");
                logger.Info("info");
                logger.Warn("warn");
                logger.Error("error", new InvalidOperationException("boom"));
                logger.Fatal("fatal");

                // A level that writes nothing may leave no file, which counts as empty text.
                var text = File.Exists(path) ? ReadShared(path) : "";
                // Only which words appear is checked, listed in this fixed order, not their order
                // in the file.
                var found = "debug info warn error boom fatal".Split(' ').Where(text.Contains);
                Assert.Equal(expected, string.Join(" ", found));
            }
            finally
            {
                File.Delete(path);
            }
        }

        static string ReadShared(string path)
        {
            // FileShare.ReadWrite lets the read open a file the logger may still hold open for
            // writing.
            using (var reader = new StreamReader(new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                return reader.ReadToEnd();
            }
        }

        /// <summary>A reply frame as the station sends it (only LEN, the statuses and the data matter here).</summary>
        static byte[] Frame(byte main, byte sub, params byte[] data)
            => new byte[] { 0x02, 0x55, 0x00, 0x00, (byte)(data.Length + 2), main, sub }.Concat(data).Concat(new byte[] { 0x00, 0x03 }).ToArray();

        /// <summary>Records each IFxCommunicator call and answers it with Answer's frame, parsed by the result's Create.</summary>
        public class FakeStation : DispatchProxy
        {
            public Func<string, object[], byte[]> Answer;
            public readonly List<string> Calls = new List<string>();

            public static IFxCommunicator Create(Func<string, object[], byte[]> answer)
            {
                // The returned proxy derives from FakeStation and implements IFxCommunicator, so
                // the cast through object sets this instance's Answer.
                var station = DispatchProxy.Create<IFxCommunicator, FakeStation>();
                ((FakeStation)(object)station).Answer = answer;
                return station;
            }

            protected override object Invoke(MethodInfo method, object[] args)
            {
                Calls.Add(method.Name);
                var frame = Answer(method.Name, args);
                // GetMethod finds only a public static Create; a return type without one gives
                // null here, and the call then fails.
                return method.ReturnType.GetMethod("Create").Invoke(null, new object[] { frame });
            }
        }
    }
}
