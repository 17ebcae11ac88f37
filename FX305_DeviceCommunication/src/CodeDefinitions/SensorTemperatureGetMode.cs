using System;
using System.Collections.Generic;

namespace FX305_DeviceCommunication.CodeDefinitions
{
    /// <summary>
    /// センサ温度の取得方法
    /// </summary>
    public enum SensorTemperatureGetMode
    {
        /// <summary>
        /// 現在の測定温度：0x00
        /// </summary>
        Single = 0x00,

        /// <summary>
        /// オフセット自動校正結果データ：0x01
        /// </summary>
        List = 0x01,
    }
}
