using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;

namespace FX305_DeviceCommunication.Results
{
    /// <summary>
    /// Wraps the get_id result: a 32-byte data part holding three fixed fields.
    /// </summary>
    public class IdResult : Response
    {
        /// <summary>
        /// ID取得 (get_id) の結果からインスタンスを返します
        /// </summary>
        /// <param name="response"></param>
        /// <returns></returns>
        public static IdResult Create(IReadOnlyList<byte> response)
            => new IdResult(response);

        /// <summary>
        /// 引数のresponseのバイナリデータから、IdResultを作成します
        /// </summary>
        /// <param name="response"></param>
        private IdResult(IReadOnlyList<byte> response) : base(response)
        {
            // The fields are contiguous: 12 + 16 + 4 bytes at offsets 0, 12 and 28. Padding is
            // trimmed at both ends, but inner spaces are kept.
            EquipmentId = GetString(DataBytes, 0, 12);
            IndividualId = GetString(DataBytes, 12, 16);
            VersionInformation = GetString(DataBytes, 28, 4);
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
                       .TrimEnd(' ')
                       .TrimStart(' ');

        /// <summary>
        /// 機器ID (半角英数12文字)
        /// </summary>
        public string EquipmentId { get; }

        /// <summary>
        /// 個体ID (半角英数16文字)
        /// </summary>
        public string IndividualId { get; }

        /// <summary>
        /// バージョン情報 (半角英数4文字)
        /// </summary>
        public string VersionInformation { get; }
    }
}
