/*
 * Temperature readings kept as lists of strings, split by sensor and by channel into four lists.
 */
using FX972_DeviceCommunication.CodeDefinitions;
using System.Collections.Generic;

namespace FX972_DeviceCommunication.Interface
{
    public interface ISensorTemperature
    {
        List<string> TemperatureList { get; set; }

        List<string> Sensor2TempList { get; set; }

        List<string> Channel2TemperatureList { get; set; }

        List<string> Sensor2Channel2TemperatureList { get; set; }
    }
}
