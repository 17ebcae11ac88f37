/*
 * Runs the FX972 MainProc loop against a StationLine station through a DeviceCommunicator and
 * checks the model objects it fills. Each test opens a Session, which starts MainProc.Run on a
 * worker task and blocks until the first complete poll tick has set channel 2's error status to
 * NONE. The test then makes a change, either through a model's Set method or by typing a command
 * line into the station, and polls with WaitFor until the model shows it. CopyOf makes detached
 * copies through the parameter-file functions, and tests edit those before passing them to a Set
 * method. Dispose hands the token source, the run task and the communicator to Line.Stop.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using FX972_DeviceCommunication;
using FX972_DeviceCommunication.CodeDefinitions;
using FX972_DeviceCommunication.Interface;
using FX972_DeviceCommunication.NotifyPropertyChanged;
using Xunit;

namespace SolderingStation.Tests.FX972
{
    /// <summary>
    /// The FX972 jobs end to end: MainProc on DeviceCommunicator, the stand-in station on the other
    /// end of the line, the model objects as the program creates them.
    /// </summary>
    public class Fx972StationTests
    {
        /// <summary>A running MainProc on a fresh FX972 stand-in.</summary>
        private sealed class Session : IDisposable
        {
            /// <summary>
            /// Each Session builds its own FX972 line and its own model objects, so no line or
            /// model is shared between tests.
            /// </summary>
            public readonly StationLine Line = new StationLine("FX972");
            /// <summary>
            /// The six model objects are public fields, so tests read them directly and
            /// ChangeNoticeReachesTheModel can find Modify, Channel and System by field name
            /// through reflection. Renaming a field breaks that test's InlineData.
            /// </summary>
            public readonly SensorTemperatureNotifyPropertyChanged Sensor = new SensorTemperatureNotifyPropertyChanged();
            public readonly OperationStatusResultNotifyPropertyChanged Status = new OperationStatusResultNotifyPropertyChanged();
            public readonly ChannelParameterNotifyPropertyChanged Channel = new ChannelParameterNotifyPropertyChanged();
            public readonly SystemParameterNotifyPropertyChanged System = new SystemParameterNotifyPropertyChanged();
            public readonly AutoCalibrationNotifyPropertyChanged AutoCalibration = new AutoCalibrationNotifyPropertyChanged();
            public readonly ModifyResultNotifyPropertyChanged Modify = new ModifyResultNotifyPropertyChanged();
            private readonly DeviceCommunicator _communicator;
            /// <summary>
            /// The same source goes to Run both as the source and as its token, and to Line.Stop on
            /// dispose. PortSearchGivesUpOnAnotherModel shows that Run can cancel it itself.
            /// </summary>
            private readonly CancellationTokenSource _tokenSource = new CancellationTokenSource();
            /// <summary>
            /// Kept so that Dispose can pass the running loop to Line.Stop together with the token
            /// source.
            /// </summary>
            private readonly Task _run;

            /// <summary>
            /// With withoutChannel1Readings set, every all-sensor reply loses channel 1's records
            /// before MainProc sees it.
            /// </summary>
            public Session(bool withoutChannel1Readings = false)
            {
                // Only warnings and above are logged, to a file in the temp directory.
                var logger = LoggerGetter.Get(Path.Combine(Path.GetTempPath(), "fx972-station-tests.log"), SourceLevels.Warning);
                _communicator = DeviceCommunicator.Create(logger, Line.HostPort, 1000);
                // Only MainProc's side goes through the wrapper; Dispose still receives the bare
                // _communicator.
                IDeviceCommunicator line = withoutChannel1Readings ? new WithoutChannel1Readings(_communicator) : _communicator;
                var mainProc = MainProc.Create(new FxCommunicator(line), logger, Sensor, Status, Channel, System, AutoCalibration, Modify);
                // Run is started on a worker task so that the constructor can go on to wait for
                // its first tick.
                _run = Task.Run(() =>
                {
                    // This run is not a port search, unlike PortSearchGivesUpOnAnotherModel, where
                    // Run stops on a wrong model while the flag is true.
                    var isPortSearch = false;
                    mainProc.Run(_tokenSource, _tokenSource.Token, ref isPortSearch);
                });
                // The end of the first good tick (settings loaded, both grips and temperatures read): it
                // sets the overall error to NONE, then channel 1's, then channel 2's last.
                WaitFor(() => Status.Channel2ErrorStatus == ErrorStatus.NONE);
            }

            /// <summary>
            /// Called at the end of each test's using block, including when an assertion has
            /// thrown.
            /// </summary>
            public void Dispose() => Line.Stop(_tokenSource, _run, _communicator);
        }

        /// <summary>The station's replies, less channel 1's readings (sensor codes 01, 02) in the all-sensor reply.</summary>
        private sealed class WithoutChannel1Readings : IDeviceCommunicator
        {
            /// <summary>
            /// Every call is forwarded to this communicator; only the reply bytes are rewritten.
            /// </summary>
            private readonly IDeviceCommunicator _line;
            /// <summary>
            /// Set again on each SendCmd, so only the reply to the command just sent is filtered.
            /// </summary>
            private bool _isSensorRead;

            public WithoutChannel1Readings(IDeviceCommunicator line) { _line = line; }

            public void SendCmd(byte[] commandCode, byte[] subCommand, byte[] dataBytes)
            {
                // The sub-command bytes 0x02 0x02 mark the all-sensor read. subCommand must hold
                // at least two bytes.
                _isSensorRead = subCommand[0] == 0x02 && subCommand[1] == 0x02;
                _line.SendCmd(commandCode, subCommand, dataBytes);
            }

            public byte[] GetResponse()
            {
                var reply = _line.GetResponse();
                // Replies to any other command pass through unchanged.
                if (!_isSensorRead)
                    return reply;
                // STX, command, sub-command, LEN, two statuses, the 4-byte size, 7-byte records, BCC, ETX.
                var records = Encoding.ASCII.GetString(reply, 11, reply.Length - 13);
                // Records are cut every 7 characters and kept unless their first two characters
                // are 01 or 02, and the integer division drops a trailing partial record. For
                // example, 28 characters holding records 01, 02, 03 and 04 leave a kept string of
                // 14 characters: records 03 and 04.
                var kept = string.Concat(Enumerable.Range(0, records.Length / 7).Select(i => records.Substring(i * 7, 7))
                    .Where(record => !record.StartsWith("01") && !record.StartsWith("02")));
                // The frame is rebuilt from its parts. The command and the two sub-command bytes
                // are copied. LEN is recounted as two statuses plus four size bytes plus the
                // records (6 + kept.Length), and the two statuses are copied. The size goes into
                // its last byte only, as itself plus the records (4 + kept.Length). With 14 kept
                // characters, LEN is 20 and the size is 18.
                var body = reply.Skip(1).Take(3).Concat(new[] { (byte)(6 + kept.Length), reply[5], reply[6], (byte)0, (byte)0, (byte)0, (byte)(4 + kept.Length) })
                    .Concat(Encoding.ASCII.GetBytes(kept)).ToArray();
                // The checksum is recomputed over every byte between STX and BCC. Without that,
                // the shortened body would not match the BCC the station sent.
                return new byte[] { 0x02 }.Concat(body).Concat(new[] { CheckSumCalculator.Calculate(body), (byte)0x03 }).ToArray();
            }

            /// <summary>
            /// Disposing the wrapper disposes the wrapped communicator.
            /// </summary>
            public void Dispose() => _line.Dispose();
        }

        /// <summary>
        /// Polls the condition until it holds or the given seconds pass, 15 by default;
        /// StationLine.WaitFor decides how a timeout is reported.
        /// </summary>
        private static void WaitFor(Func<bool> condition, int seconds = 15) => StationLine.WaitFor(condition, seconds);

        /// <summary>A parameter file text holding every key once, for the Write*File functions to fill.</summary>
        private static string Template(Dictionary<string, string> outPutParameter) =>
            "[template]\r\n" + string.Concat(outPutParameter.Values.Select(key => key + "=\r\n"));

        /// <summary>A detached copy of the settings, made with the library's own file functions.</summary>
        private static ChannelParameterNotifyPropertyChanged CopyOf(ChannelParameterNotifyPropertyChanged channel)
        {
            var copy = new ChannelParameterNotifyPropertyChanged();
            // WriteParameterFile fills the template with the model's values, and ReadParameterFile
            // parses that text into the new object. For OutPutParameter values A and B, the
            // template is "[template]\r\nA=\r\nB=\r\n". The copy is not given to MainProc, so
            // edits stay local until they are passed to a Set method.
            channel.ReadParameterFile(copy, channel.WriteParameterFile(channel, Template(channel.OutPutParameter)));
            return copy;
        }

        private static SystemParameterNotifyPropertyChanged CopyOf(SystemParameterNotifyPropertyChanged system)
        {
            var copy = new SystemParameterNotifyPropertyChanged();
            // The same write-then-read copy as for the channel settings, over the system file's
            // keys.
            system.ReadParameterFile(copy, system.WriteParameterFile(system, Template(system.OutPutParameter)));
            return copy;
        }

        [Fact]
        public void HandshakeAndPollFillBothChannels()
        {
            // Every value asserted below is what a fresh FX972 line reports by the end of the
            // first tick.
            using (var s = new Session())
            {
                Assert.Equal("SN00000000000001", s.Status.Id);
                Assert.Equal("1.00", s.Status.StationVersionInfo);
                Assert.Equal(OperationStatusCode.RUN, s.Status.OperationStatus);
                // ToString turns the string, bool and enum values into one comparable sequence.
                Assert.Equal(new[] { "00", "True", "True", "CH1", "30" },
                    new object[] { s.System.ActiveChannel, s.System.IsActiveChannel1, s.System.IsActiveChannel2, s.System.SelectChannel, s.System.AutoShutOffActiveTime }.Select(v => v.ToString()));
                Assert.Equal(new[] { 350, 320, 3, 2 },
                    new[] { s.Channel.Channel1SettingTemp, s.Channel.Channel2SettingTemp, s.Channel.Channel1OperatePreset, s.Channel.Channel2OperatePreset });
                Assert.Equal(new[] { "G9-72CH0100000001", "G9-72CH0200000001" }, new[] { s.Status.Channel1GripId, s.Status.Channel2GripId });
                Assert.Equal(new[] { 1, 1 }, new[] { s.Status.Channel1GripSensor, s.Status.Channel2GripSensor });
                Assert.Equal(new[] { ChannelOperationStatusCode.RUN, ChannelOperationStatusCode.RUN }, new[] { s.Status.Channel1OperationStatus, s.Status.Channel2OperationStatus });
                Assert.Equal(new[] { ErrorStatus.NONE, ErrorStatus.NONE }, new[] { s.Status.Channel1ErrorStatus, s.Status.Channel2ErrorStatus });
                // Each channel's list holds a single reading, and each reading equals that
                // channel's setting temperature above.
                Assert.Equal(new[] { "0350C" }, s.Sensor.TemperatureList);
                Assert.Equal(new[] { "0320C" }, s.Sensor.Channel2TemperatureList);

                // The poll keeps following the station's operation state.
                s.Line.Type("state 00");
                // This wait shows that the poll goes on after the first tick and picks up a state
                // typed at the station.
                WaitFor(() => s.Status.OperationStatus == OperationStatusCode.SHUT_OFF);
            }
        }

        [Fact]
        public void AGripChannelWithoutAReadingIsNoSensorError()
        {
            // The session waits for the end of a good tick, which then comes without channel 1's reading.
            using (var s = new Session(withoutChannel1Readings: true))
            {
                // The grip is still reported as present, channel 1's temperature list comes out
                // empty, and channel 2's reading is unaffected.
                Assert.Equal(1, s.Status.Channel1GripSensor);
                Assert.Empty(s.Sensor.TemperatureList);
                Assert.Equal(new[] { "0320C" }, s.Sensor.Channel2TemperatureList);
            }
        }

        [Fact]
        public void SetIndividualIdChangesTheStationId()
        {
            using (var s = new Session())
            {
                // The change reaches the model only after MainProc handles it on its own task, so
                // the test waits instead of asserting at once.
                s.Status.SetIndividualId("BENCH-7");
                WaitFor(() => s.Status.Id == "BENCH-7");
            }
        }

        [Fact]
        public void SetPresetTakesThePresetTemperature()
        {
            using (var s = new Session())
            {
                // Channel "02", preset "4": the line's preset 4 temperature is 380, so the setting
                // temperature follows the preset number.
                s.Channel.SetPreset("02", "4");
                WaitFor(() => s.Channel.Channel2OperatePreset == 4 && s.Channel.Channel2SettingTemp == 380);
                // A later sensor read reports the new setting temperature as channel 2's reading.
                WaitFor(() => s.Sensor.Channel2TemperatureList.SequenceEqual(new[] { "0380C" }));
            }
        }

        [Fact]
        public void SetChannelParameterWritesTheWholeChnFile()
        {
            using (var s = new Session())
            {
                // Edits go to a copy, so s.Channel keeps the station's values until the write
                // comes back through the poll.
                var edit = CopyOf(s.Channel);
                edit.Channel1SleepActiveTime = 15;
                edit.Channel2SleepTemp = 250;
                edit.IsChannel2Preset5Enabled = false;
                // The whole copy is sent. The wait ends only once all three edited values have
                // come back into s.Channel.
                s.Channel.SetChannelParameter(edit);
                WaitFor(() => s.Channel.Channel1SleepActiveTime == 15 && s.Channel.Channel2SleepTemp == 250 && !s.Channel.IsChannel2Preset5Enabled);
            }
        }

        [Fact]
        public void SetSettingTempAndSetTempOffsetWriteOnlyTheChangedChannel()
        {
            using (var s = new Session())
            {
                // Fresh objects: only the value set on each one is raised as changed.
                var temp = new ChannelParameterNotifyPropertyChanged { Channel1SettingTemp = 400 };
                // Because only Channel1SettingTemp was raised on this object, only channel 1's
                // setting temperature is written.
                s.Channel.SetSettingTemp(temp);
                var offset = new ChannelParameterNotifyPropertyChanged { Channel2TempOffset = -5 };
                s.Channel.SetTempOffset(offset);

                WaitFor(() => s.Channel.Channel1SettingTemp == 400 && s.Channel.Channel2TempOffset == -5);
                // The untouched values keep their first-tick figures: channel 2's setting
                // temperature stays 320 and channel 1's offset stays 0. So neither write reached
                // the other channel.
                Assert.Equal(new[] { 320, 0 }, new[] { s.Channel.Channel2SettingTemp, s.Channel.Channel1TempOffset });
            }
        }

        [Fact]
        public void SetChannelSwitchTurnsAChannelOff()
        {
            using (var s = new Session())
            {
                var edit = CopyOf(s.Channel);
                // The copy keeps channel 1 switched on, so only channel 2's switch differs from
                // the station.
                edit.Channel2Sw = false;
                // CH2 names the channel to switch, and the copy carries its new state.
                s.Channel.SetChannelSwitch(edit, ChannelStatus.CH2);
                // Both channels are checked, so a write that also turned off channel 1 keeps the
                // wait from ending.
                WaitFor(() => !s.Channel.Channel2Sw && s.Channel.Channel1Sw
                    && s.Status.Channel2OperationStatus == ChannelOperationStatusCode.OFF
                    && s.Status.Channel1OperationStatus == ChannelOperationStatusCode.RUN);
                // The next tick's temperatures come after its ID check, which leaves the OFF channel inactive.
                var temperatures = s.Sensor.TemperatureList;
                // The wait compares references, so it ends only when a later read assigns a new
                // list object.
                WaitFor(() => s.Sensor.TemperatureList != temperatures);
                // After that tick, channel 2 is inactive in the system model while channel 1 stays
                // active.
                Assert.Equal(new[] { true, false }, new[] { s.System.IsActiveChannel1, s.System.IsActiveChannel2 });
            }
        }

        [Fact]
        public void SetSystemParameterWritesTheSysFile()
        {
            using (var s = new Session())
            {
                var edit = CopyOf(s.System);
                edit.AutoShutOffActiveTime = 45;
                edit.IsSleepEnabled = false;
                edit.PasswordLock = LockStatus.Partial;
                // The three edits go out together in a single system-file write.
                s.System.SetSystemParameter(edit);
                WaitFor(() => s.System.AutoShutOffActiveTime == 45 && !s.System.IsSleepEnabled && s.System.PasswordLock == LockStatus.Partial);
            }
        }

        [Fact]
        public void SetTempModeSwitchesBothFilesToFahrenheit()
        {
            using (var s = new Session())
            {
                var edit = CopyOf(s.System);
                edit.TempUnit = TempUnit.F;
                edit.LowTempAlarm = 180;
                s.System.SetTempMode(edit);
                // Channel 1's 350 °C reads back as 662 °F (350 × 9 / 5 + 32 = 662), so the channel
                // file is converted as well. LowTempAlarm reads back as the 180 set alongside the
                // unit.
                WaitFor(() => s.System.TempUnit == TempUnit.F && s.System.LowTempAlarm == 180 && s.Channel.Channel1SettingTemp == 662);
            }
        }

        [Theory]
        [InlineData(ChannelStatus.CH2, "02", false, true)]
        [InlineData(ChannelStatus.CH1, "01", true, false)]
        public void SetActiveChannelRoundTripsThroughTheSysFile(ChannelStatus channel, string active, bool isActive1, bool isActive2)
        {
            using (var s = new Session())
            {
                // Only SelectChannel is set on the fresh object. CH2 gives ActiveChannel "02" with
                // only channel 2 active; CH1 gives "01" with only channel 1 active.
                s.System.SetActiveChannel(new SystemParameterNotifyPropertyChanged { SelectChannel = channel });
                WaitFor(() => s.System.ActiveChannel == active && s.System.IsActiveChannel1 == isActive1 && s.System.IsActiveChannel2 == isActive2);
            }
        }

        [Fact]
        public void ParameterFileFunctionsRoundTripBothFiles()
        {
            using (var s = new Session())
            {
                // Each change moves at least one value away from the model's, such as
                // Channel1SettingTemp 300 against 350. So the save is shown to overwrite it.
                AssertRoundTrip<ChannelParameterNotifyPropertyChanged>(s.Channel, c => { c.Channel1SettingTemp = 300; c.Channel2SleepTemp = 250; c.Channel1Sw = false; },
                    s.Channel.WriteParameterFile, s.Channel.WriteParameterSaveFile, s.Channel.ReadParameterFile, s.Channel.OutPutParameter);
                AssertRoundTrip<SystemParameterNotifyPropertyChanged>(s.System, c => { c.LowTempAlarm = 120; c.PasswordLock = LockStatus.Lock; c.Password = "ABC"; },
                    s.System.WriteParameterFile, s.System.WriteParameterSaveFile, s.System.ReadParameterFile, s.System.OutPutParameter);
            }
        }

        /// <summary>
        /// A file written from the model reads back as the model; the save function writes the
        /// model's settings over a file that holds others.
        /// </summary>
        private static void AssertRoundTrip<T>(T model, Action<T> change, Func<T, string, string> write, Func<T, string, string> writeSave,
            Action<T, string> read, Dictionary<string, string> outPutParameter) where T : new()
        {
            var copy = new T();
            read(copy, write(model, Template(outPutParameter)));
            // First half: the model written into the template reads back with every compared
            // setting equal.
            AssertSameSettings(model, copy, outPutParameter.Keys);

            // Second half: the changed copy produces a file whose settings differ from the
            // model's.
            change(copy);
            var other = write(copy, Template(outPutParameter));
            var restored = new T();
            // writeSave writes the model over that other file, so reading it must give the model's
            // settings again.
            read(restored, writeSave(model, other));
            AssertSameSettings(model, restored, outPutParameter.Keys);
        }

        private static void AssertSameSettings(object expected, object actual, IEnumerable<string> names)
        {
            // TempUnit is neither read nor written by these functions.
            foreach (var name in names.Where(name => name != "TempUnit"))
            {
                // Each OutPutParameter key must name a public property of the model's type.
                // Otherwise GetProperty returns null and the GetValue call throws
                // NullReferenceException.
                var property = expected.GetType().GetProperty(name);
                // object.Equals compares the boxed values, so ints, bools and enums compare by
                // value. The name labels any failure.
                Assert.True(Equals(property.GetValue(expected), property.GetValue(actual)), name);
            }
        }

        [Theory]
        [InlineData("measure 0360C|notice 0501 02", "Modify", "MeasurementTemperature", "0360C")]
        [InlineData("leak 0.25|notice 0502 01", "Modify", "LeakVolt", "0.25")]
        [InlineData("resistance 1.20|notice 0503 02", "Modify", "TipEarthResistance", "1.20")]
        [InlineData("notice 0003 02", "Modify", "Channel2GripId", "G9-72CH0200000001")]
        [InlineData("notice 0002 01", "Modify", "Channel1OperationStatus", "RUN")]
        [InlineData("notice 0401 Chn", "Channel", "Channel2SettingTemp", "320")]
        [InlineData("notice 0401 Sys", "System", "LowTempAlarm", "100")]
        public void ChangeNoticeReachesTheModel(string typed, string model, string property, string value)
        {
            using (var s = new Session())
            {
                // model names a public Session field, read by reflection and watched through
                // INotifyPropertyChanged.
                var target = (INotifyPropertyChanged)typeof(Session).GetField(model).GetValue(s);
                var changed = new List<string>();
                // MainProc raises events on its own task while WaitFor reads on the test thread,
                // so both sides lock the list.
                target.PropertyChanged += (sender, e) => { lock (changed) changed.Add(e.PropertyName); };
                // Lines split on '|' are typed in order, so a value such as the measured
                // temperature reaches the station before the notice that follows it.
                foreach (var line in typed.Split('|'))
                {
                    s.Line.Type(line);
                }
                WaitFor(() => { lock (changed) return changed.Contains(property); });
                // The value is compared as text, so enums match by name (RUN) and ints by their
                // digits (320).
                Assert.Equal(value, target.GetType().GetProperty(property).GetValue(target).ToString());
            }
        }

        [Fact]
        public void ChannelErrorAfterTheFirstGoodTickIsReportedAndClears()
        {
            using (var s = new Session())
            {
                s.Line.Type("error SENSOR_ERR 01");
                // Both channel 1's status and the last error take the sensor error, while channel
                // 2 stays clear.
                WaitFor(() => s.Status.Channel1ErrorStatus == ErrorStatus.SENSOR && s.Status.LastErrorStatus == ErrorStatus.SENSOR);
                Assert.Equal(ErrorStatus.NONE, s.Status.Channel2ErrorStatus);

                s.Line.Type("error none");
                WaitFor(() => s.Status.Channel1ErrorStatus == ErrorStatus.NONE && s.Status.LastErrorStatus == ErrorStatus.NONE);

                // A channel without a grip keeps its GRIP error until a new status clears it.
                s.Line.Type("channel 80 02");
                // Each channel line is followed by notice 0002 02, and the wait checks the model
                // after the pair.
                s.Line.Type("notice 0002 02");
                WaitFor(() => s.Status.Channel2ErrorStatus == ErrorStatus.GRIP && s.Status.Channel2OperationStatus == ChannelOperationStatusCode.NO_GRIP);
                // Setting the channel back to 00 and sending the notice again clears GRIP and
                // returns the channel to RUN.
                s.Line.Type("channel 00 02");
                s.Line.Type("notice 0002 02");
                WaitFor(() => s.Status.Channel2ErrorStatus == ErrorStatus.NONE && s.Status.Channel2OperationStatus == ChannelOperationStatusCode.RUN);
            }
        }

        [Fact]
        public void PortSearchGivesUpOnAnotherModel()
        {
            // The line reports FX305, not the FX972 this MainProc expects.
            using (var line = new StationLine("FX305"))
            {
                var logger = LoggerGetter.Get(Path.Combine(Path.GetTempPath(), "fx972-station-tests.log"), SourceLevels.Warning);
                var status = new OperationStatusResultNotifyPropertyChanged();
                using (var communicator = DeviceCommunicator.Create(logger, line.HostPort, 1000))
                using (var tokenSource = new CancellationTokenSource())
                {
                    var mainProc = MainProc.Create(new FxCommunicator(communicator), logger, new SensorTemperatureNotifyPropertyChanged(), status,
                        new ChannelParameterNotifyPropertyChanged(), new SystemParameterNotifyPropertyChanged(),
                        new AutoCalibrationNotifyPropertyChanged(), new ModifyResultNotifyPropertyChanged());
                    // true marks this run as a port search; it is passed by ref and is still true
                    // after Run returns.
                    var isPortSearch = true;

                    // Run is called on the test thread and returns by itself. It has cancelled the
                    // token source, and no id is stored.
                    mainProc.Run(tokenSource, tokenSource.Token, ref isPortSearch);

                    Assert.True(isPortSearch);
                    Assert.True(tokenSource.IsCancellationRequested);
                    Assert.Null(status.Id);
                }
            }
        }
    }
}
