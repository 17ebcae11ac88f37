/*
 * Wraps a get_meas_temp reply. The base Response splits out the status bytes and the data part.
 * The constructor then reads five ASCII characters starting at data offset 2, removes every space,
 * and keeps the result as text without parsing it to a number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;

namespace FX305_DeviceCommunication.Results
{
    /// <summary>
    /// 測定温度取得(get_meas_temp)の結果をカプセル化したクラスです
    /// </summary>
    public class MeasurementTemperatureResult : Response
    {
        /// <summary>
        /// 測定温度取得(get_meas_temp)の結果からインスタンスを返します
        /// </summary>
        /// <param name="response"></param>
        /// <returns></returns>
        public static MeasurementTemperatureResult Create(IReadOnlyList<byte> response)
            => new MeasurementTemperatureResult(response);

        /// <summary>
        /// 引数のresponseのバイナリデータから、MeasurementTemperatureResultを作成します
        /// </summary>
        /// <param name="response"></param>
        private MeasurementTemperatureResult(IReadOnlyList<byte> response) : base(response)
        {
            // Skip and Take stop quietly at the end of the data, so short or empty data gives a
            // shorter or empty string instead of an exception; for example, data whose bytes 2 to
            // 6 spell "  250" gives "250".
            MeasurementTemperature = GetString(DataBytes, 2, 5);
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
        /// 測定温度 (半角符号付き整数5文字)
        /// 単位：摂氏
        /// </summary>
        public string MeasurementTemperature { get; }
    }
}
