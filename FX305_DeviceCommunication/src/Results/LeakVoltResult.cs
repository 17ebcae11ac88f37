using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;

namespace FX305_DeviceCommunication.Results
{
    /// <summary>
    /// リークボルト値の取得(get_leak_volt)の結果をカプセル化したクラスです
    /// </summary>
    public class LeakVoltResult : Response
    {
        /// <summary>
        /// リークボルト値の取得(get_leak_volt)の結果からインスタンスを返します
        /// </summary>
        /// <param name="response"></param>
        /// <returns></returns>
        public static LeakVoltResult Create(IReadOnlyList<byte> response)
            => new LeakVoltResult(response);

        /// <summary>
        /// 引数のresponseのバイナリデータから、LeakVoltResultを作成します
        /// </summary>
        /// <param name="response"></param>
        private LeakVoltResult(IReadOnlyList<byte> response) : base(response)
        {
            // The first two data bytes are skipped and bytes 2 to 5 give the value. Every space is
            // removed, including inner ones. Empty data yields an empty string rather than null.
            LeakVolt = GetString(DataBytes, 2, 4);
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
        /// リークボルト値 (半角数値4文字)
        /// 単位：V
        /// </summary>
        public string LeakVolt { get; }
    }
}
