/*
 * Command bytes sent to the device and the codes it replies with, where each reply code is its
 * command code plus one.
 */
namespace FX972_DeviceCommunication.CodeDefinitions
{
    // FX972のコマンドコード
    public enum FxCommandCode
    {
        NOP = 0x10,
        GET = 0x54,
        PUT = 0x98,
    }

    // FX972の返答コマンドコード
    public enum FxCommandResponseCode
    {
        NOP_RET = 0x11,
        GET_RET = 0x55,
        PUT_RET = 0x99,
    }
}
