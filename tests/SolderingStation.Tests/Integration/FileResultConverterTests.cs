/*
 * Drives FileResultConverter against an FX805 StationLine and against hand-built replies. The two
 * round-trip tests read a file into a small local implementation of the parameter interface and
 * change a few values. They write the file back with a Put*File call and read it into a fresh
 * object to compare. The last test feeds block replies through a getFile delegate to check how
 * reads join blocks.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using IntegrationDeviceCommunication;
using IntegrationDeviceCommunication.CodeDefinitions;
using IntegrationDeviceCommunication.Interface;
using IntegrationDeviceCommunication.Results;
using Xunit;

namespace SolderingStation.Tests.Integration
{
    /// <summary>
    /// 006 joins the 128-character blocks of a file itself when it reads, and splits the edited
    /// text into blocks (the size in the first only) when it writes; a round trip through the
    /// stand-in station shows both.
    /// </summary>
    public class FileResultConverterTests
    {
        /// <summary>
        /// SourceLevels.Off turns logging off; the file path is the same one MainProcTests uses.
        /// </summary>
        static readonly IDeviceCommunicationLogger Logger =
            new DeviceCommunicationLogger(Path.Combine(Path.GetTempPath(), "IntegrationTests.log"), SourceLevels.Off);

        [Fact]
        public void SystemFile_WrittenValues_AreReadBack()
        {
            using (var line = new StationLine("FX805"))
            using (var communicator = DeviceCommunicator.Create(Logger, line.HostPort, 1000))
            {
                var com = new FxCommunicator(communicator);
                var requests = 0;
                // The wrapper counts GetFile calls. More than one shows that the system file
                // arrives in several block requests, which the converter joins.
                Func<FileTypeCode, FileResult> getFile = code => { requests++; return com.GetFile(code); };
                var system = new SystemParameter();
                FileResultConverter.FileResultSystemParameterConver(getFile, system);
                Assert.True(requests > 1);

                // Toggling between 200 and 210 makes the written value always differ from the one
                // just read.
                system.SleepTemp = system.SleepTemp == 200 ? 210 : 200;
                system.OffsetLockOnPartialLock = !system.OffsetLockOnPartialLock;
                system.Password = "ABF";
                // The whole edited object is written, so the read-back also checks values left
                // alone, such as TempUnit.
                FileResultConverter.PutSystemParameterFile(com, system);

                var readBack = new SystemParameter();
                FileResultConverter.FileResultSystemParameterConver(com.GetFile, readBack);
                Assert.Equal(system.SleepTemp, readBack.SleepTemp);
                Assert.Equal(system.OffsetLockOnPartialLock, readBack.OffsetLockOnPartialLock);
                Assert.Equal("ABF", readBack.Password);
                Assert.Equal(system.TempUnit, readBack.TempUnit);
            }
        }

        [Fact]
        public void ChannelFile_WrittenValues_AreReadBack()
        {
            using (var line = new StationLine("FX805"))
            using (var communicator = DeviceCommunicator.Create(Logger, line.HostPort, 1000))
            {
                var com = new FxCommunicator(communicator);
                var system = new SystemParameter();
                // The system file is read first. Its TempUnit seeds the channel object and is
                // passed to both channel reads.
                FileResultConverter.FileResultSystemParameterConver(com.GetFile, system);
                var channel = new ChannelParameter { TempUnit = system.TempUnit };
                FileResultConverter.FileResultChannelParameterConver(com.GetFile, channel, system.TempUnit);

                // The same toggle as the system test: 400 becomes 410, and anything else becomes
                // 400.
                channel.Preset5 = channel.Preset5 == 400 ? 410 : 400;
                channel.TempOffset = -5;
                channel.IsPreset2Enabled = !channel.IsPreset2Enabled;
                FileResultConverter.PutChannelParameterFile(com, channel);

                var readBack = new ChannelParameter();
                FileResultConverter.FileResultChannelParameterConver(com.GetFile, readBack, system.TempUnit);
                Assert.Equal(channel.Preset5, readBack.Preset5);
                Assert.Equal(-5, readBack.TempOffset);
                Assert.Equal(channel.IsPreset2Enabled, readBack.IsPreset2Enabled);
                // SettingTemp was not edited and must come through the write unchanged.
                Assert.Equal(channel.SettingTemp, readBack.SettingTemp);
            }
        }

        [Fact]
        public void ReadJoinsALastBlockShorterThanTheSize()
        {
            // 130 characters: the second reply holds the last 2, fewer than the first reply's 4 size bytes.
            var text = new string('a', 128) + "\r\n";
            // The first data block opens with the 4-byte size 0, 0, 0, 134, which counts itself
            // plus the 130 characters, followed by the first 128 characters. The second block
            // carries the remaining 2.
            var replies = new Queue<byte[]>(new[]
            {
                new byte[] { 0, 0, 0, 4 + 130 }.Concat(Encoding.ASCII.GetBytes(text.Substring(0, 128))).ToArray(),
                Encoding.ASCII.GetBytes("\r\n"),
            });
            // Each call dequeues the next block in order. A third call would throw
            // InvalidOperationException from the empty queue, so the converter must stop once the
            // size's 130 characters are in.
            Func<FileTypeCode, FileResult> getFile = code =>
            {
                var data = replies.Dequeue();
                // The frame is STX, the three command and sub-command bytes as given, LEN counting
                // two zero status bytes plus the data (134 for the first block, 4 for the second),
                // the data, a zero BCC byte and ETX.
                return FileResult.Create(new byte[] { 0x02, 0x55, 0x04, 0x01, (byte)(data.Length + 2), 0x00, 0x00 }.Concat(data).Concat(new byte[] { 0x00, 0x03 }).ToArray());
            };

            // The joined text starts with the four size bytes as characters. Substring(4) drops
            // them, so the rest must equal the 130 characters.
            Assert.Equal(text, FileResultConverter.FileResultConver(getFile, FileTypeCode.Sys).Substring(4));
        }

        /// <summary>
        /// Type.GetProperties on an interface lists the properties that interface declares. Each
        /// name maps to itself, so keys and values are both property names.
        /// </summary>
        static Dictionary<string, string> KeysOf(Type type) => type.GetProperties().ToDictionary(p => p.Name, p => p.Name);

        /// <summary>
        /// Plain auto-properties with constant limits. The tests set none of the delegate
        /// properties, so only the converter reads and writes the values.
        /// </summary>
        sealed class SystemParameter : ISystemParameter
        {
            public bool IsSleepEnabled { get; set; }
            public int SleepActiveTime { get; set; }
            public int SleepTemp { get; set; }
            /// <summary>
            /// The sleep temperature limits span 0 to 9999, which covers the 200 and 210 written.
            /// </summary>
            public int SleepTempMin => 0;
            public int SleepTempMax => 9999;
            public bool IsAutoShutOffEnabled { get; set; }
            public int AutoShutOffActiveTime { get; set; }
            public bool IsErrorAlarmEnabled { get; set; }
            public bool IsReadyAlarmEnabled { get; set; }
            public int LowTempAlarm { get; set; }
            public int LowTempAlarmMin => 0;
            public int LowTempAlarmMax => 9999;
            public LockStatus PasswordLock { get; set; }
            public bool OffsetLockOnPartialLock { get; set; }
            public bool PresetSelectLockOnPartialLock { get; set; }
            public bool TempSetLockOnPartialLock { get; set; }
            public string Password { get; set; }
            public bool IsPasswordSet { get; set; }
            public TempUnit TempUnit { get; set; }
            public Action<ISystemParameter> SetSystemParameter { get; set; }
            public Action<ISystemParameter, string> ReadParameterFile { get; set; }
            public Action<ISystemParameter> SetTempMode { get; set; }
            public Func<ISystemParameter, string, string> WriteParameterFile { get; set; }
            public Func<ISystemParameter, string, string> WriteParameterSaveFile { get; set; }
            public Dictionary<string, string> OutPutParameter { get; } = KeysOf(typeof(ISystemParameter));
        }

        /// <summary>
        /// The channel counterpart. Its offset limits span -999 to 999, which covers the -5
        /// written.
        /// </summary>
        sealed class ChannelParameter : IChannelParameter
        {
            public int SettingTemp { get; set; }
            public int SettingTempMax => 9999;
            public int SettingTempMin => 0;
            public int TempOffsetMin => -999;
            public int TempOffsetMax => 999;
            public int TempOffset { get; set; }
            public int Preset1 { get; set; }
            public int Preset2 { get; set; }
            public int Preset3 { get; set; }
            public int Preset4 { get; set; }
            public int Preset5 { get; set; }
            public int OperatePreset { get; set; }
            public bool IsPreset1Enabled { get; set; }
            public bool IsPreset2Enabled { get; set; }
            public bool IsPreset3Enabled { get; set; }
            public bool IsPreset4Enabled { get; set; }
            public bool IsPreset5Enabled { get; set; }
            public int PresetTempMin => 0;
            public int PresetTempMax => 9999;
            public TempUnit TempUnit { get; set; }
            public Action<string> SetPreset { get; set; }
            public Action<IChannelParameter> SetChannelParameter { get; set; }
            public Action<IChannelParameter, string> ReadParameterFile { get; set; }
            public Func<IChannelParameter, string, string> WriteParameterFile { get; set; }
            public Func<IChannelParameter, string, string> WriteParameterSaveFile { get; set; }
            public Dictionary<string, string> OutPutParameter { get; } = KeysOf(typeof(IChannelParameter));
        }
    }
}
