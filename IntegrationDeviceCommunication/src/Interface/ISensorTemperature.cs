using System.Collections.Generic;

namespace IntegrationDeviceCommunication.Interface
{
    /// <summary>
    /// 温度リスト取得
    /// </summary>
    public interface ISensorTemperature
    {
        /// <summary>
        /// temperatureCelsiusList 温度リスト[℃、℉]
        /// </summary>
        List<string> TemperatureList { get; set; }
    }
}
