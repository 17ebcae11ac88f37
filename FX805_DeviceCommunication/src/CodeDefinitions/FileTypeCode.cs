/*
 * File kinds; ModifyResult parses the exact, case-sensitive names Sys and Chn from payload text.
 */
namespace FX805_DeviceCommunication.CodeDefinitions
{
    public enum FileTypeCode
    {
        Sys,
        Chn
    }
}
