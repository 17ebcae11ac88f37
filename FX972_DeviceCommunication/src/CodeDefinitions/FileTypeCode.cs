/*
 * Byte codes that choose which of three device files GetFile or PutFile transfers.
 */
namespace FX972_DeviceCommunication.CodeDefinitions
{
    // ファイルタイプコード
    public enum FileTypeCode
    {
        Sys = 0x00,    // システムファイル
        Chn = 0x01,    // 動作補正データファイル
        Frm = 0x02,    // 動作プリセットデータファイル
    }
}
