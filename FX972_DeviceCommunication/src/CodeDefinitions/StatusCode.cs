/*
 * Main status byte of a device reply, where 0x00 means success and the values from 0xA1 to 0xAF
 * each name a failure.
 */
namespace FX972_DeviceCommunication.CodeDefinitions
{
    // ステータス
    public enum StatusCode
    {
        OK              = 0x00,
        COM_NOT_FOUND   = 0xA1,
        SCOM_INVALID    = 0xA2,
        DATA_INVALID    = 0xA3,
        CHECK_SUM_ERR   = 0xA4,
        COM_FORM_INVALID = 0xAF,
    }
}
