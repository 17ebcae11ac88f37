/*
 * Names of soldering station models; FX805 is first, so it is the default value.
 */
namespace FX805_DeviceCommunication.CodeDefinitions
{
    public enum SolderingStationApp
    {
        FX805,
        FX305,
        FX971,
        FX972,
    }
}
