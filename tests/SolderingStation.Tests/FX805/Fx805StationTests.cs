/*
 * Runs each job of the FX805 library end to end through Fx805Session, whose Connected waits until
 * a poll has set LastErrorStatus to NONE. Set calls are asserted right after they return, as they
 * write to the station and read its reply in the same call. Typed lines and notices reach the
 * models only through the poll, so those tests wait with StationLine.WaitFor. The notice theory
 * picks the model and property by reflection, sets the property to null, types its lines and waits
 * for the expected text.
 */
using System;
using System.Linq;
using FX805_DeviceCommunication.CodeDefinitions;
using FX805_DeviceCommunication.NotifyPropertyChanged;
using Xunit;

namespace SolderingStation.Tests.FX805
{
    /// <summary>
    /// Each job of the FX805 library end to end: DeviceCommunicator, MainProc and the model objects
    /// against the stand-in station (its first files: SettingTemp 0350C, OperatePreset 03, Normal power).
    /// </summary>
    public class Fx805StationTests
    {
        [Fact]
        public void HandshakeFillsTheModelsAndThePollKeepsStateTemperaturesAndTipCurrent()
        {
            // Connected ends after a full poll, so the temperatures, grip and tip below are
            // already filled.
            using (var s = new Fx805Session().Connected())
            {
                Assert.Equal("SN00000000000001", s.Status.Id);
                Assert.Equal("1.00", s.Status.StationVersionInfo);
                Assert.Equal(10, s.SystemParameter.SleepActiveTime);
                Assert.Equal(PowerMode.Normal, s.SystemParameter.PowerMode);
                Assert.Equal(PowerMode.Normal, s.Status.PowerMode);
                Assert.Equal(350, s.ChannelParameter.SettingTemp);
                Assert.Equal(3, s.ChannelParameter.OperatePreset);
                // The single entry is SettingTemp's 350 written as four digits and the unit
                // letter.
                Assert.Equal(new[] { "0350C" }, s.Sensor.TemperatureList);
                Assert.Equal("G805000000000001", s.Modify.GripId);
                Assert.Equal("T12-D08", s.Modify.TipType);
                Assert.Equal("TIP000000000000000000001", s.Modify.TipSerialNumber);
                Assert.Equal(ErrorStatus.NONE, s.Status.LastErrorStatus);

                // "state 11" maps to STOP, as in the FX305 tests.
                s.Line.Type("state 11");
                StationLine.WaitFor(() => s.Status.OperationStatus == OperationStatusCode.STOP);
            }
        }

        [Fact]
        public void SetIndividualIdWritesTheStationAndReadsItBack()
        {
            using (var s = new Fx805Session().Connected())
            {
                s.Status.SetIndividualId("BENCH-7");

                // The Id is read back within SetIndividualId, so no wait is needed.
                Assert.Equal("BENCH-7", s.Status.Id);
            }
        }

        [Fact]
        public void SetPresetSelectsThePresetAndRereadsTheChannelFile()
        {
            using (var s = new Fx805Session().Connected())
            {
                s.ChannelParameter.SetPreset("4");

                Assert.Equal(4, s.ChannelParameter.OperatePreset);
                // Preset 4 carries 380, which becomes SettingTemp in the same call that selects
                // the preset.
                Assert.Equal(380, s.ChannelParameter.SettingTemp);
            }
        }

        [Fact]
        public void SetChannelParameterWritesTheChannelFile()
        {
            using (var s = new Fx805Session().Connected())
            {
                s.ChannelParameter.SettingTemp = 365;
                s.ChannelParameter.TempOffset = -5;
                s.ChannelParameter.IsPreset2Enabled = false;

                // The shared model is both changed and passed as the argument, so the write sends
                // these three edits with every other field unchanged.
                s.ChannelParameter.SetChannelParameter(s.ChannelParameter);

                Assert.Equal(-5, s.ChannelParameter.TempOffset);
                Assert.False(s.ChannelParameter.IsPreset2Enabled);
                // The station reads its sensor at the stored setting temperature.
                StationLine.WaitFor(() => s.Sensor.TemperatureList.SequenceEqual(new[] { "0365C" }));
            }
        }

        [Fact]
        public void SetSystemParameterWritesTheSystemFileAndThePowerModeFollows()
        {
            using (var s = new Fx805Session().Connected())
            {
                s.SystemParameter.SleepActiveTime = 7;
                s.SystemParameter.PowerMode = PowerMode.Power;
                s.SystemParameter.OffsetLockOnPartialLock = true;

                s.SystemParameter.SetSystemParameter(s.SystemParameter);

                Assert.Equal(7, s.SystemParameter.SleepActiveTime);
                Assert.True(s.SystemParameter.OffsetLockOnPartialLock);
                // PowerModeIsPower and Status.PowerMode both follow the written PowerMode within
                // the call.
                Assert.True(s.SystemParameter.PowerModeIsPower);
                Assert.Equal(PowerMode.Power, s.Status.PowerMode);

                // SetPowerMode takes the mode from the system parameters read last.
                s.Status.SetPowerMode(PowerMode.Normal);
                // The Normal passed in does not reach Status while the system model still holds
                // Power from the write above.
                Assert.Equal(PowerMode.Power, s.Status.PowerMode);
            }
        }

        [Fact]
        public void SetTempModeWritesTheUnitAndRereadsBothFilesInIt()
        {
            using (var s = new Fx805Session().Connected())
            {
                s.SystemParameter.TempUnit = TempUnit.F;
                s.SystemParameter.SleepTemp = 392;
                s.SystemParameter.LowTempAlarm = 212;

                // SleepTemp and LowTempAlarm are given in Fahrenheit: 392 °F is 200 °C and 212 °F
                // is 100 °C. SettingTemp becomes 350 × 9 / 5 + 32 = 662.
                s.SystemParameter.SetTempMode(s.SystemParameter);

                Assert.Equal(TempUnit.F, s.SystemParameter.TempUnit);
                Assert.Equal(392, s.SystemParameter.SleepTemp);
                Assert.Equal(662, s.ChannelParameter.SettingTemp);
            }
        }

        [Fact]
        public void ParameterFileFunctionsRoundTripAFilesText()
        {
            using (var s = new Fx805Session().Connected())
            {
                // A file as a user keeps it: a header line, then every key once.
                string Template(System.Collections.Generic.Dictionary<string, string> keys) =>
                    "[saved]\r\n" + string.Concat(keys.Values.Select(key => key + "=?\r\n"));
                // Both changes stay on the local models and are never written to the station, so
                // the text below shows model values.
                s.ChannelParameter.Preset5 = 420;
                s.SystemParameter.Password = "ACF";

                // Each write fills the "[saved]" template, whose values are all "?"; a key the
                // writer skips stays "?".
                var chn = s.ChannelParameter.WriteParameterFile(s.ChannelParameter, Template(s.ChannelParameter.OutPutParameter));
                var chnSave = s.ChannelParameter.WriteParameterSaveFile(s.ChannelParameter, Template(s.ChannelParameter.OutPutParameter));
                var sys = s.SystemParameter.WriteParameterFile(s.SystemParameter, Template(s.SystemParameter.OutPutParameter));
                var sysSave = s.SystemParameter.WriteParameterSaveFile(s.SystemParameter, Template(s.SystemParameter.OutPutParameter));

                var channel = new ChannelParameterNotifyPropertyChanged();
                s.ChannelParameter.ReadParameterFile(channel, chn);
                // SettingTemp 350 and OperatePreset 3 come from the station's first files; Preset5
                // 420 from the local change.
                Assert.Equal((350, 420, 3), (channel.SettingTemp, channel.Preset5, channel.OperatePreset));
                Assert.Contains("OperatePreset=?\r\n", chnSave);
                Assert.Contains("Preset5=0420C\r\n", chnSave);

                var system = new SystemParameterNotifyPropertyChanged();
                s.SystemParameter.ReadParameterFile(system, sys);
                // SleepTemp 200 and Normal mode are the station's first values; Password is the
                // local "ACF".
                Assert.Equal(("ACF", 200, PowerMode.Normal), (system.Password, system.SleepTemp, system.PowerMode));
                // Only the temp-mode write touches the unit; reading a file keeps the reader's unit.
                Assert.Contains("TempUnit=?\r\n", sys);
                Assert.Contains("TempUnit=?\r\n", sysSave);
                Assert.Contains("Password=ACF\r\n", sysSave);
            }
        }

        [Theory]
        [InlineData(new[] { "measure 0345C", "notice 0501" }, "Modify", "MeasurementTemperature", "0345C")]
        [InlineData(new[] { "leak 1.25", "notice 0502" }, "Modify", "LeakVolt", "1.25")]
        [InlineData(new[] { "resistance 2.50", "notice 0503" }, "Modify", "TipEarthResistance", "2.50")]
        [InlineData(new[] { "notice 0003" }, "AutoCalibration", "MeasurementTemp", "350")]
        [InlineData(new[] { "tip T9 SER9", "notice 0004" }, "Modify", "TipSerialNumber", "SER9")]
        [InlineData(new[] { "notice 0401 Chn" }, "AutoCalibration", "Offset", "0")]
        public void ChangeNoticeReachesTheModel(string[] lines, string model, string property, string expected)
        {
            using (var s = new Fx805Session().Connected())
            {
                // GetField finds only public fields, and every model member of Fx805Session is
                // one.
                var target = typeof(Fx805Session).GetField(model).GetValue(s);
                var read = target.GetType().GetProperty(property);
                // The property is set to null before any line is typed, so the wait compares what
                // it holds after the lines with the expected string.
                read.SetValue(target, null);

                foreach (var line in lines)
                {
                    s.Line.Type(line);
                }

                // Convert.ToString gives the text form of numeric properties, so MeasurementTemp
                // compares as "350".
                StationLine.WaitFor(() => Convert.ToString(read.GetValue(target)) == expected);
            }
        }

        [Fact]
        public void StationErrorSetsLastErrorStatusUntilCleared()
        {
            using (var s = new Fx805Session().Connected())
            {
                // FX805's table maps TIP-TYPE_ERR to TIP_TYPE.
                s.Line.Type("error TIP-TYPE_ERR");
                StationLine.WaitFor(() => s.Status.LastErrorStatus == ErrorStatus.TIP_TYPE);

                s.Line.Type("error none");
                StationLine.WaitFor(() => s.Status.LastErrorStatus == ErrorStatus.NONE);
            }
        }

        [Fact]
        public void PortSearchGivesUpOnAStationOfAnotherModel()
        {
            // An FX305 station answers the FX805 library, so a port search ends Run by itself.
            using (var s = new Fx805Session("FX305", isPortSearch: true))
            {
                // The wait ends once Run's task completes; the assertions then read what Run left
                // behind.
                StationLine.WaitFor(() => s.Running.IsCompleted);
                Assert.True(s.IsPortSearch);
                Assert.True(s.TokenSource.IsCancellationRequested);
                Assert.Null(s.Status.Id);
            }
        }
    }
}
