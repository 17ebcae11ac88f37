/*
 * Drives the FX305 library end to end. Each connected fact builds a Session, which links the six
 * model objects into MainProc, opens a DeviceCommunicator on StationLine's host port and runs
 * MainProc.Run on a worker task; Connected then blocks until the handshake and first poll have
 * filled the models. Setter calls are asserted straight after they return. Lines typed to the
 * station reach the models only through the poll, so those tests wait with StationLine.WaitFor.
 * One test builds a Session with a null model, which creates MainProc without a line so only the
 * file read and write functions run. Dispose hands the token source, task and communicator to
 * Line.Stop.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using FX305_DeviceCommunication;
using FX305_DeviceCommunication.CodeDefinitions;
using FX305_DeviceCommunication.NotifyPropertyChanged;
using Xunit;

namespace SolderingStation.Tests.FX305
{
    /// <summary>
    /// 001 joined as a program joins it: DeviceCommunicator on one end of a serial line, the
    /// stand-in station on the other, the model objects and MainProc.Run on a worker thread.
    /// </summary>
    public class Fx305StationTests
    {
        [Fact]
        public void HandshakeFillsTheModelsAndThePollKeepsThemCurrent()
        {
            // Connected returns only once Status.Id and Sensor.DisplayTemperature are both
            // non-null, so every assertion below reads values set by the handshake or the first
            // poll.
            using (var s = new Session().Connected())
            {
                Assert.Equal("SN00000000000001", s.Status.Id);
                Assert.Equal("1.00", s.Status.StationVersionInfo);
                Assert.Equal(SolderType.Sn_Ag_Cu, s.System.SolderTypeParam);
                Assert.Equal(120, s.System.LifeTimerTime);
                Assert.Equal(500, s.Channel.SettingTempMax);
                Assert.Equal(350, s.Status.SettingTemperature);
                Assert.Equal(3, s.Channel.OperatePreset);
                // DisplayTemperature is text, with four digits and the unit letter, while
                // SettingTemperature holds the same 350 as a number.
                Assert.Equal("0350C", s.Sensor.DisplayTemperature);
                Assert.Equal(OperationStatusCode.RUN, s.Status.OperationStatus);

                // The poll on the worker task carries each typed change into the models, so every
                // change is followed by WaitFor rather than an immediate assert.
                s.Line.Type("state 11");
                StationLine.WaitFor(() => s.Status.OperationStatus == OperationStatusCode.STOP);
                s.Line.Type("channel 10");
                StationLine.WaitFor(() => s.Status.ChannelStatus == ChannelStatusCode.SLEEP);
                // SetPreset returns once the station has taken the preset, but the sensor strings
                // change only on a later poll; preset 2's 320 shows as "0320C" in both
                // DisplayTemperature and the first list entry.
                s.Channel.SetPreset("2");
                StationLine.WaitFor(() => s.Sensor.DisplayTemperature == "0320C" && s.Sensor.TemperatureList[0] == "0320C");
            }
        }

        [Fact]
        public void SettersChangeTheStationAndReadItBack()
        {
            using (var s = new Session().Connected())
            {
                s.Status.SetIndividualId("BENCH-7");
                // The new Id is read back within SetIndividualId, so no wait is needed.
                Assert.Equal("BENCH-7", s.Status.Id);

                // The station takes the preset's temperature as its set temperature.
                s.Channel.SetPreset("5");
                // Preset 5 carries 400, so SettingTemperature moves from the handshake's 350 to
                // 400 in the same call.
                Assert.Equal(5, s.Channel.OperatePreset);
                Assert.Equal(400, s.Status.SettingTemperature);

                s.Channel.TempOffset = 30;
                s.Channel.IsPreset2Enabled = false;
                // Both setters send the whole object they are given, so the fields are changed on
                // the shared models first and each model then passes itself.
                s.Channel.SetChannelParameter(s.Channel);
                s.System.SolderTypeParam = SolderType.Sn_Bi;
                s.System.SolderPotSizeParam = "100";
                s.System.Password = "CAB";
                s.System.SetSystemParameter(s.System);
                // The pot size sets the highest set temperature.
                Assert.Equal(450, s.Channel.SettingTempMax);

                // Forget the values here: only the station's files can bring them back.
                s.Channel.TempOffset = 0;
                // Each value set here differs from the one written above (0 against 30, true
                // against false, Sn against Sn_Bi, "---" against "CAB"), so a WaitFor that passes
                // shows the file was reread.
                s.Channel.IsPreset2Enabled = true;
                s.System.SolderTypeParam = SolderType.Sn;
                s.System.Password = "---";
                // Notice 0401 with Chn makes MainProc reread the channel file; with Sys, the
                // system file.
                s.Line.Type("notice 0401 Chn");
                StationLine.WaitFor(() => s.Channel.TempOffset == 30 && !s.Channel.IsPreset2Enabled);
                s.Line.Type("notice 0401 Sys");
                StationLine.WaitFor(() => s.System.SolderTypeParam == SolderType.Sn_Bi && s.System.Password == "CAB");
                // The poll goes on to write the file's unit and the highest temperature; a new
                // temperature list comes after, so wait for it before the unit is changed here.
                var temperatures = s.Sensor.TemperatureList;
                // The list is compared by reference, so the wait ends when the poll assigns a new
                // list, even one with the same strings.
                StationLine.WaitFor(() => s.Sensor.TemperatureList != temperatures);

                s.System.TempUnit = TempUnit.F;
                s.System.SetTempMode(s.System);
                Assert.Equal(850, s.Channel.SettingTempMax);
                // The set temperature is preset 5's 400 in Fahrenheit: 400 × 9 / 5 + 32 = 752.
                Assert.Equal(752, s.Channel.SettingTemp);
                // Status.TempUnit changes in the same call, without a poll.
                Assert.Equal(TempUnit.F, s.Status.TempUnit);
            }
        }

        [Fact]
        public void ParameterFilesRoundTripThroughTheModels()
        {
            // With a null model no line or communicator exists and Running stays null. Dispose
            // would call Stop on the null Line, so this Session is not wrapped in using.
            var s = new Session(model: null);
            // Each key appears once with a value. The header and the CRLF endings are part of the
            // text the writers must reproduce.
            var sysText = "[FX305 Sys]\r\nSolderTypeParam=Sn_Cu\r\nSolderPotSizeParam=050\r\nIsLifeTimerEnabled=ON\r\nLifeTimerTime=034\r\nIsReadyAlarmEnabled=OFF\r\nPasswordLock=Partial\r\nOffsetLockOnPartialLock=Lock\r\nPresetSelectLockOnPartialLock=Unlock\r\nTempSetLockOnPartialLock=Lock\r\nPassword=ABC\r\nTempUnit=C\r\n";
            var chnText = "[FX305 Chn]\r\nSettingTemp=0410C\r\nTempOffset=-007C\r\nPreset1=0250C\r\nPreset2=0270C\r\nPreset3=0290C\r\nPreset4=0310C\r\nPreset5=0330C\r\nOperatePreset=01\r\nIsPreset1Enabled=OFF\r\nIsPreset2Enabled=ON\r\nIsPreset3Enabled=OFF\r\nIsPreset4Enabled=ON\r\nIsPreset5Enabled=OFF\r\n";
            var system = new SystemParameterNotifyPropertyChanged();
            var channel = new ChannelParameterNotifyPropertyChanged();

            // The functions are called through the session's models but read into, and later write
            // from, the objects passed as the first argument.
            s.System.ReadParameterFile(system, sysText);
            s.Channel.ReadParameterFile(channel, chnText);

            // Written into files of the same keys with no values: TempUnit (and the save file's
            // OperatePreset) are left as they were.
            var sysKeys = "[FX305 Sys]\r\n" + string.Concat(system.OutPutParameter.Values.Select(key => key + "=\r\n"));
            var chnKeys = "[FX305 Chn]\r\n" + string.Concat(channel.OutPutParameter.Values.Select(key => key + "=\r\n"));
            // TempUnit stays empty in both system outputs, as the template had it, while every
            // other key gets the value read above.
            Assert.Equal(sysText.Replace("TempUnit=C", "TempUnit="), s.System.WriteParameterFile(system, sysKeys));
            Assert.Equal(sysText.Replace("TempUnit=C", "TempUnit="), s.System.WriteParameterSaveFile(system, sysKeys));
            Assert.Equal(chnText, s.Channel.WriteParameterFile(channel, chnKeys));
            // Only the channel save file leaves OperatePreset empty; the plain channel file
            // reproduces all of chnText.
            Assert.Equal(chnText.Replace("OperatePreset=01", "OperatePreset="), s.Channel.WriteParameterSaveFile(channel, chnKeys));
        }

        [Fact]
        public void ChangeNoticesReachTheModels()
        {
            using (var s = new Session().Connected())
            {
                // The value is reported first and the notice after it; the notice code picks the
                // Modify field MainProc refreshes: 0501 temperature, 0502 leak voltage, 0503 earth
                // resistance.
                s.Line.Type("measure 361");
                s.Line.Type("notice 0501");
                StationLine.WaitFor(() => s.Modify.MeasurementTemperature == "361");
                s.Line.Type("leak 1.25");
                s.Line.Type("notice 0502");
                StationLine.WaitFor(() => s.Modify.LeakVolt == "1.25");
                s.Line.Type("resistance 2.00");
                s.Line.Type("notice 0503");
                StationLine.WaitFor(() => s.Modify.TipEarthResistance == "2.00");

                // A grip (or file) notice also refreshes the calibration from what has been reported.
                s.Line.Type("grip G305000000000002");
                s.Line.Type("notice 0003");
                // Notice 0003 refreshes the grip id, the update interval and the calibration's
                // display state in one go, so the wait needs all three.
                StationLine.WaitFor(() => s.Modify.GripId == "G305000000000002" && s.Modify.TemperatureUpdateInterval == "00060"
                    && s.AutoCalibration.DisplayState == AutoCalibrationProgressState.FirstJudgmentDisplay);
                // 361 and "1.25" are the values reported above, read through the Modify and Status
                // models that the constructor linked into AutoCalibration.
                Assert.Equal(361, s.AutoCalibration.MeasurementTemp);
                Assert.Equal(0, s.AutoCalibration.Offset);
                Assert.Equal("1.25", s.AutoCalibration.LeakVolt);
            }
        }

        [Fact]
        public void AStationErrorSetsLastErrorStatusUntilItClears()
        {
            using (var s = new Session().Connected())
            {
                // SENSOR_ERR maps to ErrorStatus.SENSOR, and "error none" returns LastErrorStatus
                // to NONE on a later poll.
                s.Line.Type("error SENSOR_ERR");
                StationLine.WaitFor(() => s.Status.LastErrorStatus == ErrorStatus.SENSOR);
                s.Line.Type("error none");
                StationLine.WaitFor(() => s.Status.LastErrorStatus == ErrorStatus.NONE);
            }
        }

        [Fact]
        public void APortSearchGivesUpOnAnotherModel()
        {
            // The station answers as FX805 while MainProc expects FX305; isPortSearch set to true
            // makes Run end by itself rather than keep polling.
            using (var s = new Session("FX805", isPortSearch: true))
            {
                // Run must end within 10000 ms, leaving IsPortSearch true, the token cancelled and
                // no Id filled.
                Assert.True(s.Running.Wait(10000));
                Assert.True(s.IsPortSearch);
                Assert.True(s.TokenSource.IsCancellationRequested);
                Assert.Null(s.Status.Id);
            }
        }

        /// <summary>
        /// Session gathers one station, one communicator and the model objects MainProc fills; all
        /// are public fields so tests reach them directly.
        /// </summary>
        sealed class Session : IDisposable
        {
            public readonly StationLine Line;
            public readonly SensorTemperatureNotifyPropertyChanged Sensor = new SensorTemperatureNotifyPropertyChanged();
            public readonly OperationStatusResultNotifyPropertyChanged Status = new OperationStatusResultNotifyPropertyChanged();
            public readonly ChannelParameterNotifyPropertyChanged Channel = new ChannelParameterNotifyPropertyChanged();
            public readonly SystemParameterNotifyPropertyChanged System = new SystemParameterNotifyPropertyChanged();
            public readonly AutoCalibrationNotifyPropertyChanged AutoCalibration = new AutoCalibrationNotifyPropertyChanged();
            public readonly ModifyResultNotifyPropertyChanged Modify = new ModifyResultNotifyPropertyChanged();
            public readonly CancellationTokenSource TokenSource = new CancellationTokenSource();
            public readonly Task Running;
            /// <summary>
            /// IsPortSearch is a field because Run takes it by ref, and tests read it after Run has
            /// ended.
            /// </summary>
            public bool IsPortSearch;
            readonly DeviceCommunicator _communicator;

            /// <summary>The errors MainProc logs help when a test fails.</summary>
            static readonly IDeviceCommunicationLogger Logger =
                LoggerGetter.Get(Path.Combine(Path.GetTempPath(), "fx305-tests.log"), SourceLevels.Warning);

            /// <summary>With a null model only the models and MainProc are made, and nothing runs.</summary>
            public Session(string model = "FX305", bool isPortSearch = false)
            {
                // AutoCalibration reads the status, channel and modify models, so these links are
                // set before either MainProc.Create call.
                AutoCalibration.OperationStatus = Status;
                AutoCalibration.ChannelParameter = Channel;
                AutoCalibration.ModifyResult = Modify;
                if (model == null)
                {
                    // Only the file functions are used on this path, so MainProc is created over a
                    // communicator given null and Run is never started.
                    MainProc.Create(new FxCommunicator(null), Logger, Sensor, Status, Channel, System, AutoCalibration, Modify);
                    return;
                }
                Line = new StationLine(model);
                _communicator = DeviceCommunicator.Create(Logger, Line.HostPort, 1000);
                var mainProc = MainProc.Create(new FxCommunicator(_communicator), Logger, Sensor, Status, Channel, System, AutoCalibration, Modify);
                IsPortSearch = isPortSearch;
                // The lambda passes the field itself by ref, so what Run writes to IsPortSearch is
                // visible to the test afterwards.
                Running = Task.Run(() => mainProc.Run(TokenSource, TokenSource.Token, ref IsPortSearch));
            }

            /// <summary>Waits until the handshake has filled the models and the poll has read the temperatures.</summary>
            public Session Connected()
            {
                StationLine.WaitFor(() => Status.Id != null && Sensor.DisplayTemperature != null, 20);
                return this;
            }

            /// <summary>
            /// Valid only for sessions made with a model, because Line and _communicator stay null
            /// otherwise.
            /// </summary>
            public void Dispose() => Line.Stop(TokenSource, Running, _communicator);
        }
    }
}
