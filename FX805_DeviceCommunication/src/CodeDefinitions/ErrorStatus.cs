/*
 * Error kinds for a station; ErrorStatusResult sets SENSOR through SYSTEM, and NOT_CONNECT is the
 * zero default.
 */
namespace FX805_DeviceCommunication.CodeDefinitions
{
    public enum ErrorStatus
    {
        NOT_CONNECT,
        NONE,
        SENSOR,
        GRIP,
        TIP_TYPE,
        H_SHORT,
        BOT_LIM,
        ABNORMAL_HEAT_UP,
        SYSTEM
    }
}
