/*
 * Sub-status byte of a device reply, read next to the main status through IResponse.SubStatus.
 */
namespace FX972_DeviceCommunication.CodeDefinitions
{
    // サブステータス
    public enum SubStatusCode
    {
        OK              = 0x00,
        BUSY            = 0x08,
        ERR_OCCUR       = 0x80,
        COM_NOT_EXEC    = 0x88,
        MODIFY_OCCURED  = 0xFF,
    }
}
