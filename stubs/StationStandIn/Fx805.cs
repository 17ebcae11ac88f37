// Stand-in for the soldering station device (FX805 answers): the device itself is not rebuilt.
using System.Text;

namespace StationStandIn
{
    /// <summary>One channel ("01") with tip information; the station's own commands and first Sys/Chn files.</summary>
    sealed class Fx805 : Model
    {
        public override string FirstSys => Lines(
            "[FX805 Sys]",
            "IsSleepEnabled=ON",
            "SleepActiveTime=10",
            "SleepTemp=0200C",
            "IsAutoShutOffEnabled=OFF",
            "AutoShutOffActiveTime=30",
            "IsErrorAlarmEnabled=ON",
            "IsReadyAlarmEnabled=ON",
            "LowTempAlarm=0100C",
            "PowerMode=Normal",
            "PasswordLock=Unlock",
            "OffsetLockOnPartialLock=Unlock",
            "PresetSelectLockOnPartialLock=Unlock",
            "TempSetLockOnPartialLock=Unlock",
            "Password=---",
            "TempUnit=C");

        public override string FirstChn => OneChannelChn("FX805");

        public override string FirstGrip(string channel) => "G805000000000001";

        public override byte[] Answer(Station station, byte command, byte[] sub, byte[] data)
        {
            switch (command << 16 | sub[0] << 8 | sub[1])
            {
                case 0x540001:
                    return Encoding.ASCII.GetBytes(Station.Text("FX805", 12, false) + station.IndividualId + "1.00");
                case 0x540004:
                    return Encoding.ASCII.GetBytes(Station.Text(station.TipType, 8, false) + " " + Station.Text(station.TipSerial, 24, false));
                case 0x540202:
                    // Single (00) and List (01) both give the current reading of channel 01.
                    return station.Chunked(Encoding.ASCII.GetBytes(Record(station, "01", "01")), 126);
                case 0x540307:
                case 0x980307:
                    return Preset(station, command, data);
            }
            return null;
        }
    }
}
