/*
 * Byte codes that identify the soldering station model, numbered 0x00 to 0x03.
 */
namespace FX972_DeviceCommunication.CodeDefinitions
{
    // 機種特定データ
    public enum SolderingStationApp
    {
        FX805 = 0x00,
        FX305 = 0x01,
        FX971 = 0x02,
        FX972 = 0x03,
    }
}
