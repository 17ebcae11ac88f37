/*
 * Passed to GetSensorTemperature to ask for either a single reading or a list.
 */
namespace FX972_DeviceCommunication.CodeDefinitions
{
    // センサ温度取得モード
    public enum SensorTemperatureGetMode
    {
        Single = 0,
        List = 1,
    }
}
