// Stand-in for the soldering station device (FX305 answers): the device itself is not rebuilt.
using System;
using System.Text;

namespace StationStandIn
{
    /// <summary>One channel ("01"); the station's own commands and first Sys/Chn files.</summary>
    sealed class Fx305 : Model
    {
        public override string FirstSys => Lines(
            "[FX305 Sys]",
            "SolderTypeParam=Sn_Ag_Cu",
            "SolderPotSizeParam=075",
            "IsLifeTimerEnabled=OFF",
            "LifeTimerTime=012",
            "IsReadyAlarmEnabled=ON",
            "PasswordLock=Unlock",
            "OffsetLockOnPartialLock=Unlock",
            "PresetSelectLockOnPartialLock=Unlock",
            "TempSetLockOnPartialLock=Unlock",
            "Password=---",
            "TempUnit=C");

        public override string FirstChn => OneChannelChn("FX305");

        public override string FirstGrip(string channel) => "G305000000000001";

        public override byte[] Answer(Station station, byte command, byte[] sub, byte[] data)
        {
            switch (command << 16 | sub[0] << 8 | sub[1])
            {
                case 0x540001:
                    return Encoding.ASCII.GetBytes(Station.Text("FX305", 12, false) + station.IndividualId + "1.00");
                case 0x540202:
                    // Single (00) and List (01) both give the current reading of channel 01.
                    return station.Chunked(Encoding.ASCII.GetBytes(Record(station, "01", "01")), 126);
                case 0x540307:
                case 0x980307:
                    return Preset(station, command, data);
                case 0x540533:
                    return Encoding.ASCII.GetBytes(((int)(DateTime.UtcNow - station.Started).TotalSeconds).ToString());
            }
            return null;
        }
    }
}
