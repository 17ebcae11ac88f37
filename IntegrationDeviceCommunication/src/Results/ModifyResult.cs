using IntegrationDeviceCommunication.CodeDefinitions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;

namespace IntegrationDeviceCommunication.Results
{
    /// <summary>
    /// 修正通知取得(get_modify)の結果をカプセル化したクラスです
    /// </summary>
    public class ModifyResult : Response
    {
        /// <summary>
        /// 修正通知取得(get_modify)の結果からインスタンスを返します
        /// </summary>
        /// <param name="response"></param>
        /// <returns></returns>
        public static ModifyResult Create(IReadOnlyList<byte> response)
            => new ModifyResult(response);

        /// <summary>
        /// 引数のresponseのバイナリデータから、ModifyResultを作成します
        /// </summary>
        /// <param name="response"></param>
        private ModifyResult(IReadOnlyList<byte> response) : base(response)
        {
            // Empty data leaves ModifyCode at 0, which matches no defined code, so every Is*
            // method returns false.
            if (DataBytes.Length == 0)
                return;

            // 変更情報
            // The code is two big-endian bytes. For example, 0x04 0x01 gives 0x401 (1025, FILE).
            // At least two data bytes are required here, or indexing throws.
            var code = DataBytes[0] << 8 | DataBytes[1];
            // Enum.ToObject accepts undefined values without throwing. An unknown code is kept as
            // a number and matches no Is* method.
            ModifyCode = (ModifyResultCode)Enum.ToObject(typeof(ModifyResultCode), code);

            switch (ModifyCode)
            {
                // Only FILE notices carry a file name. For any other code, FileTypeCode keeps its
                // default, Sys, so it must be read only when IsFile() is true.
                case ModifyResultCode.FILE:
                    // Bytes 2 to 4 must spell the member name exactly, for example "Sys" or "Chn".
                    // The match is case-sensitive. Other text throws ArgumentException.
                    FileTypeCode = (FileTypeCode)Enum.Parse(typeof(FileTypeCode), GetString(DataBytes, 2, 3));
                    break;
            }
        }
        /// <summary>
        /// 文字列に整形します
        /// </summary>
        /// <param name="bytes"></param>
        /// <param name="offset"></param>
        /// <param name="size"></param>
        /// <returns></returns>
        private static string GetString(IEnumerable<byte> bytes, int offset, int size)
            => Encoding.ASCII.GetString(bytes
                                           .Skip(offset)
                                           .Take(size)
                                           .ToArray())
                       .Replace(" ", "");

        /// <summary>
        /// 修正通知名 (2バイト)
        /// </summary>
        public ModifyResultCode ModifyCode { get; }

        /// <summary>
        /// 修正ファイル名 (半角英数字拡張子3文字のみ)
        /// </summary>
        public FileTypeCode FileTypeCode { get; }

        /// <summary>
        /// チャンネル状態かどうか
        /// </summary>
        /// <returns></returns>
        public bool IsChannelState() => ModifyCode == ModifyResultCode.CHANNEL_STAT;

        /// <summary>
        /// IDチップかどうか
        /// </summary>
        /// <returns></returns>
        public bool IsGripType() => ModifyCode == ModifyResultCode.GRIP_TYPE;

        /// <summary>
        /// ファイルかどうか
        /// </summary>
        /// <returns></returns>
        public bool IsFile() => ModifyCode == ModifyResultCode.FILE;

        /// <summary>
        /// 測定温度かどうか
        /// </summary>
        /// <returns></returns>
        public bool IsMeasTemp() => ModifyCode == ModifyResultCode.MEAS_TEMP;

        /// <summary>
        /// リークボルトかどうか
        /// </summary>
        /// <returns></returns>
        public bool IsLeakVolt() => ModifyCode == ModifyResultCode.LEAK_VOLT;

        /// <summary>
        /// チップ-アース間抵抗かどうか
        /// </summary>
        /// <returns></returns>
        public bool IsTipEarthRes() => ModifyCode == ModifyResultCode.TIP_EARTH_RES;
    }
}
