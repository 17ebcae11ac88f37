/*
 * Temperature unit choice with two members, C and F; C is the zero default.
 */
namespace FX805_DeviceCommunication.CodeDefinitions
{
    public enum TempUnit
    {
        C,
        F,
    }
}
