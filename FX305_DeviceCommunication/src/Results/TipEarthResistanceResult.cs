/*
 * Wraps a get_tip_earth_resistance reply. The base Response strips the frame header and status
 * bytes. The constructor then takes four ASCII characters starting at data offset 2 and keeps them
 * as text, without converting them to a number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;

namespace FX305_DeviceCommunication.Results
{
    /// <summary>
    /// チップ-アース間抵抗値の取得(get_tip_earth_resistance)の結果をカプセル化したクラスです
    /// </summary>
    public class TipEarthResistanceResult : Response
    {
        /// <summary>
        /// チップ-アース間抵抗値の取得(get_tip_earth_resistance)の結果からインスタンスを返します
        /// </summary>
        /// <param name="response"></param>
        /// <returns></returns>
        public static TipEarthResistanceResult Create(IReadOnlyList<byte> response)
            => new TipEarthResistanceResult(response);

        /// <summary>
        /// 引数のresponseのバイナリデータから、TipEarthResistanceResultを作成します
        /// </summary>
        /// <param name="response"></param>
        private TipEarthResistanceResult(IReadOnlyList<byte> response) : base(response)
        {
            // Replace removes every space, inner ones too, so "  12" gives "12". Skip and Take
            // stop at the end of the data, so a reply with fewer than three data bytes yields an
            // empty string and a slightly short one yields fewer characters, in both cases without
            // an exception.
            TipEarthResistance = GetString(DataBytes, 2, 4);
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
        /// チップ-アース間抵抗値 (半角数値4文字)
        /// 単位：MΩ
        /// </summary>
        public string TipEarthResistance { get; }
    }
}
