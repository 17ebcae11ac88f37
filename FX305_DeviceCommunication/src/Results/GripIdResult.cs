using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;

namespace FX305_DeviceCommunication.Results
{
    /// <summary>
    /// IDチップ情報取得 (get_grip_id) の結果をカプセル化したクラスです
    /// </summary>
    public class GripIdResult : Response
    {
        /// <summary>
        /// チップID情報取得 (get_grip_id) の結果からインスタンスを返します
        /// </summary>
        /// <param name="response"></param>
        /// <returns></returns>
        public static GripIdResult Create(IReadOnlyList<byte> response)
            => new GripIdResult(response);

        /// <summary>
        /// 引数のresponseのバイナリデータから、GripIdResultを作成します
        /// </summary>
        /// <param name="response"></param>
        private GripIdResult(IReadOnlyList<byte> response) : base(response)
        {
            // The ID is in bytes 0 to 15. Only trailing space padding is removed. Short data gives
            // a shorter string, not an exception.
            GripId = GetString(DataBytes, 0, 16);
            // Byte 16 is skipped and the interval is read from bytes 17 to 21. It stays a string,
            // so any parsing is left to the caller.
            TemperatureUpdateInterval = GetString(DataBytes, 17, 5);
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
                       .TrimEnd(' ');

        /// <summary>
        /// IDチップID (半角英数16文字)
        /// </summary>
        public string GripId { get; }

        /// <summary>
        /// IDチップ温度更新時間 (半角数値5文字)
        /// </summary>
        public string TemperatureUpdateInterval { get; }
    }
}
