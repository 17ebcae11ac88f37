using System;
using System.Collections.Generic;

namespace IntegrationDeviceCommunication.CodeDefinitions
{
    /// <summary>
    /// 温度取得モード。
    /// </summary>
    public enum SensorTemperatureGetMode
    {
        /// <summary>Single</summary>
        Single = 0,
        /// <summary>List</summary>
        List = 1,
    }
}
