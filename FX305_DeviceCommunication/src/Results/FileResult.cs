using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;

namespace FX305_DeviceCommunication.Results
{
    /// <summary>
    /// ファイル取得(get_file)の結果をカプセル化したクラスです
    /// </summary>
    public class FileResult : Response
    {
        /// <summary>
        /// ファイル取得(get_file)の結果からインスタンスを返します
        /// </summary>
        /// <param name="response"></param>
        /// <returns></returns>
        public static FileResult Create(IReadOnlyList<byte> response)
            => new FileResult(response);

        /// <summary>
        /// 引数のresponseのバイナリデータから、FileResultを作成します
        /// </summary>
        /// <param name="response"></param>
        private FileResult(IReadOnlyList<byte> response) : base(response)
        {
            // Empty data leaves DataLength at 0 and DataText null, so callers must check DataText
            // for null before using it.
            if (DataBytes.Length <= 0)
                return;

            // 4byteが実データ長
            var lengthBytes = DataBytes
                        .Take(4)
                        .ToArray();

            // The first four bytes hold a big-endian length. BitConverter reads in host order, so
            // they are reversed on little-endian hosts. For example, 00 00 01 2C gives 300.
            if (BitConverter.IsLittleEndian)
                Array.Reverse(lengthBytes);

            // A further block of fewer than four bytes holds no size.
            DataLength = lengthBytes.Length < 4 ? 0 : BitConverter.ToInt32(lengthBytes, 0);
            // The whole data part is decoded as ASCII, including the four length bytes at its
            // start.
            DataText = GetString(DataBytes);
        }

        /// <summary>
        /// データ長
        /// </summary>
        public int DataLength { get; }

        /// <summary>
        /// データ(テキスト)
        /// </summary>
        public string DataText { get; }

        /// <summary>
        /// バイナリデータから文字列に整形します
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        private static string GetString(IEnumerable<byte> bytes)
            => Encoding.ASCII.GetString(bytes.ToArray());
    }
}
