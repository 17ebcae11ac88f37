using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using FX972_DeviceCommunication;
using FX972_DeviceCommunication.CodeDefinitions;
using FX972_DeviceCommunication.Exceptions;
using FX972_DeviceCommunication.Interface;
using Xunit;

namespace SolderingStation.Tests.FX972
{
    /// <summary>
    /// The adapter rules where FX972 differs from FX305, through FxCommunicator on a scripted line.
    /// </summary>
    public class Fx972AdapterTests
    {
        /// <summary>Answers each request (command, sub-command, data) with the reply data the script gives.</summary>
        private sealed class ScriptedLine : IDeviceCommunicator
        {
            private readonly Func<byte[], Tuple<byte, byte[]>> _answer;
            private byte[] _request;
            public readonly List<byte[]> Requests = new List<byte[]>();

            public ScriptedLine(Func<byte[], Tuple<byte, byte[]>> answer) { _answer = answer; }

            public void SendCmd(byte[] commandCode, byte[] subCommand, byte[] dataBytes)
            {
                _request = commandCode.Concat(subCommand).Concat(dataBytes).ToArray();
                Requests.Add(_request);
                if (Requests.Count > 10)
                {
                    throw new InvalidOperationException("the adapter keeps asking");
                }
            }

            /// <summary>The reply frame of PROTOCOL.md: sub-command echoed, main status OK.</summary>
            public byte[] GetResponse()
            {
                var answer = _answer(_request);
                var body = new byte[] { (byte)(_request[0] + 1), _request[1], _request[2], (byte)(2 + answer.Item2.Length), 0x00, answer.Item1 }
                    .Concat(answer.Item2).ToArray();
                return new byte[] { 0x02 }.Concat(body).Concat(new[] { CheckSumCalculator.Calculate(body), (byte)0x03 }).ToArray();
            }

            public void Dispose() { }
        }

        private static bool IsErrorStatusRequest(byte[] request) => request[1] == 0xFF && request[2] == 0xFF;

        private static IFxCommunicatorAdapter Adapter(ScriptedLine line) =>
            FxCommunicatorAdapter.Create(new FxCommunicator(line),
                new DeviceCommunicationLogger(Path.Combine(Path.GetTempPath(), "fx972-adapter-tests.log"), SourceLevels.Off));

        [Theory]
        [InlineData("01", ChannelStatus.CH1)]
        [InlineData("02", ChannelStatus.CH2)]
        [InlineData("00", ChannelStatus.All)]
        public void ErrorReplyAsksErrorStatusOnceAndCarriesItsChannel(string channel, ChannelStatus expected)
        {
            // Every reply, the one to GET FF FF included, says ERR_OCCUR: the adapter asks once and
            // does not check the error reply again (that recursed until the stack overflowed).
            var line = new ScriptedLine(request => Tuple.Create((byte)0x80, IsErrorStatusRequest(request)
                ? Encoding.ASCII.GetBytes(channel + "SENSOR_ERR".PadRight(16))
                : new byte[] { 0x00 }));

            var e = Assert.Throws<SubStatusErrorException>(() => Adapter(line).GetOperationStatus());

            Assert.Equal(ErrorStatus.SENSOR, e.ErrorStatus);
            Assert.Equal(expected, e.ChannelStatus);
            Assert.Equal(1, line.Requests.Count(IsErrorStatusRequest));
        }

        [Fact]
        public void AllSensorReadJoinsTheFurtherRepliesInOrder()
        {
            // 20 records: the first reply carries the size and 18 records (126 bytes), the second the rest.
            var records = Enumerable.Range(0, 20).Select(i => $"0{i % 4 + 1}0{300 + i}C").ToList();
            var replies = 0;
            var line = new ScriptedLine(request =>
            {
                var data = replies++ == 0
                    ? new byte[] { 0, 0, 0, 4 + 7 * 20 }.Concat(Encoding.ASCII.GetBytes(string.Concat(records.Take(18)))).ToArray()
                    : Encoding.ASCII.GetBytes(string.Concat(records.Skip(18)));
                return Tuple.Create((byte)0x00, data);
            });

            var result = Adapter(line).GetAllSensorTemperature();

            Assert.Equal(records, result.Select(r => r.Item1 + r.Item2));
            Assert.All(line.Requests, r => Assert.Equal(new byte[] { 0x54, 0x02, 0x02, 0xFF, 0xFF, 0x01 }, r));
        }

        [Fact]
        public void FileReadJoinsALastBlockShorterThanTheSize()
        {
            // 130 characters: the second reply holds the last 2, fewer than the first reply's 4 size bytes.
            var text = new string('a', 128) + "\r\n";
            var replies = new Queue<byte[]>(new[]
            {
                new byte[] { 0, 0, 0, 4 + 130 }.Concat(Encoding.ASCII.GetBytes(text.Substring(0, 128))).ToArray(),
                Encoding.ASCII.GetBytes("\r\n"),
            });
            var line = new ScriptedLine(request => Tuple.Create((byte)0x00, replies.Dequeue()));

            Assert.Equal(text, Adapter(line).GetFileAllText(FileTypeCode.Sys).Substring(4));
        }
    }
}
