/*
 * Holds a list of temperature strings beside a single display temperature string.
 */
using System.Collections.Generic;

namespace FX305_DeviceCommunication.Interface
{
    public interface ISensorTemperature
    {
        List<string> TemperatureList { get; set; }
        string DisplayTemperature { get; set; }
    }
}
