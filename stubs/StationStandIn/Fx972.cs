// Stand-in for the soldering station device (FX972 answers): the device itself is not rebuilt.
using System;
using System.Linq;
using System.Text;

namespace StationStandIn
{
    /// <summary>
    /// Two channels ("01", "02"), two sensors each (codes 01/02 on channel 1, 03/04 on channel 2);
    /// the station's own commands and first Sys/Chn files.
    /// </summary>
    sealed class Fx972 : Model
    {
        public override string FirstSys => Lines(
            "[FX972 Sys]",
            "IsSleepEnabled=ON",
            "IsAutoShutOffEnabled=OFF",
            "AutoShutOffActiveTime=30",
            "IsErrorAlarmEnabled=ON",
            "IsReadyAlarmEnabled=ON",
            "LowTempAlarm=0100C",
            "PasswordLock=Unlock",
            "OffsetLockOnPartialLock=Unlock",
            "PresetSelectLockOnPartialLock=Unlock",
            "TempSetLockOnPartialLock=Unlock",
            "Password=---",
            "TempUnit=C",
            "ActiveChannel=ALL",
            "AutoChannelChange=OFF");

        public override string FirstChn => "[FX972 Chn]\r\n" + Channel("1", "0350C", "03") + Channel("2", "0320C", "02");

        static string Channel(string c, string settingTemp, string operatePreset) => Lines(
            "Channel" + c + "SettingTemp=" + settingTemp,
            "Channel" + c + "TempOffset= 000C",
            "Channel" + c + "Preset1=0300C",
            "Channel" + c + "Preset2=0320C",
            "Channel" + c + "Preset3=0350C",
            "Channel" + c + "Preset4=0380C",
            "Channel" + c + "Preset5=0400C",
            "Channel" + c + "OperatePreset=" + operatePreset,
            "IsChannel" + c + "Preset1Enabled=ON",
            "IsChannel" + c + "Preset2Enabled=ON",
            "IsChannel" + c + "Preset3Enabled=ON",
            "IsChannel" + c + "Preset4Enabled=ON",
            "IsChannel" + c + "Preset5Enabled=ON",
            "Channel" + c + "SleepActiveTime=10",
            "Channel" + c + "SleepTemp=0200C",
            "Channel" + c + "Sw=ON");

        public override string FirstGrip(string channel) => "G972CH" + channel + "00000001";

        protected override string Key(string channel, string name) => "Channel" + channel.Substring(1) + name;

        public override byte[] Answer(Station station, byte command, byte[] sub, byte[] data)
        {
            var channel = Encoding.ASCII.GetString(data.Take(2).ToArray());
            switch (command << 16 | sub[0] << 8 | sub[1])
            {
                case 0x540001:
                    // Active channel from the Sys file (ALL/Ch1/Ch2 -> 00/01/02); the station shows (selects) the active one, channel 1 when both are.
                    var active = station.Value("Sys", "ActiveChannel") == "Ch1" ? "01" : station.Value("Sys", "ActiveChannel") == "Ch2" ? "02" : "00";
                    return Encoding.ASCII.GetBytes(Station.Text("FX972", 12, false) + station.IndividualId + "1.00" + "    " + active + (active == "02" ? "02" : "01"));
                case 0x540202:
                    // FF FF 01: every sensor, in 126-byte blocks; "<sensor> <mode>": that sensor only.
                    var records = Record(station, "01", "01") + Record(station, "02", "01") + Record(station, "03", "02") + Record(station, "04", "02");
                    if (data[0] != 0xFF)
                        records = Record(station, channel, channel == "01" || channel == "02" ? "01" : "02");
                    return station.Chunked(Encoding.ASCII.GetBytes(records), 126);
                case 0x540307:
                case 0x980307:
                    return Preset(station, command, data);
            }
            return null;
        }
    }
}
