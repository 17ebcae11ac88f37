/*
 * Parses a get_sensor_temp reply into a list of temperature strings. The data starts with a
 * four-byte big-endian value. Records of seven bytes follow it, and the last five bytes of each
 * record hold an ASCII temperature.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;

namespace FX305_DeviceCommunication.Results
{
    /// <summary>
    /// センサ温度取得(get_sensor_temp)の結果をカプセル化したクラスです
    /// </summary>
    public class SensorTemperatureResult : Response
    {
        /// <summary>
        /// センサ温度取得(get_sensor_temp)の結果からインスタンスを返します
        /// </summary>
        /// <param name="response"></param>
        /// <returns></returns>
        public static SensorTemperatureResult Create(IReadOnlyList<byte> response)
            => new SensorTemperatureResult(response);

        /// <summary>
        /// 引数のresponseのバイナリデータから、SensorTemperatureResultを作成します
        /// </summary>
        /// <param name="response"></param>
        private SensorTemperatureResult(IReadOnlyList<byte> response) : base(response)
        {
            // 測定結果返却リストを初期化
            SensorTemperatureList = new List<string>();

            // Empty data leaves SensorTemperatureList empty.
            if (DataBytes.Length <= 0)
                return;

            // 先頭4バイトを取得
            var lengthBytes = DataBytes
                        .Take(4)
                        .ToArray();

            // BitConverter uses the machine's byte order, so the bytes are reversed on
            // little-endian machines to read them big-endian; 00 00 00 12 gives 18. Data shorter
            // than four bytes makes ToInt32 throw.
            if (BitConverter.IsLittleEndian)
                Array.Reverse(lengthBytes);

            // The loop compares this value with byte offsets that start at 4, so a record is read
            // only while its offset is below it. For example, 18 reads the records at offsets 4
            // and 11, and a value of 4 or less reads none.
            var measRetCnt = BitConverter.ToInt32(lengthBytes, 0);

            // 測定温度情報先頭セットインデックスから 7バイトずつスキップして測定温度取得
            for (int i = 4; i < measRetCnt; i += 5 + 2)
            {
                // The record at offset 4 yields data bytes 6 to 10 with spaces removed; a record
                // running past the end of the data gives a shorter or empty string.
                SensorTemperatureList.Add(GetString(DataBytes, i + 2, 5));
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
        /// センサ温度結果
        /// </summary>
        public List<string> SensorTemperatureList { get; }
    }
}
