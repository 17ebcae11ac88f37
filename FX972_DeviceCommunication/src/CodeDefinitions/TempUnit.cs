/*
 * Display temperature unit, with Celsius as 0 and Fahrenheit as 1.
 */
namespace FX972_DeviceCommunication.CodeDefinitions
{
    // 表示温度単位
    public enum TempUnit
    {
        C = 0,
        F=1,
    }
}
