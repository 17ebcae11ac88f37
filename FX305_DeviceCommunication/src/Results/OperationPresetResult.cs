/*
 * Parses a get_occ_preset reply, whose whole data part is the preset number written in ASCII
 * digits.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;

namespace FX305_DeviceCommunication.Results
{
    /// <summary>
    /// 動作プリセット番号取得(get_occ_preset)の結果をカプセル化したクラスです
    /// </summary>
    public class OperationPresetResult : Response
    {
        /// <summary>
        /// 動作プリセット番号取得(get_occ_preset)の結果からインスタンスを返します
        /// </summary>
        /// <param name="response"></param>
        /// <returns></returns>
        public static OperationPresetResult Create(IReadOnlyList<byte> response)
            => new OperationPresetResult(response);

        /// <summary>
        /// 引数のresponseのバイナリデータから、OperationPresetResultを作成します
        /// </summary>
        /// <param name="response"></param>
        private OperationPresetResult(IReadOnlyList<byte> response) : base(response)
        {
            // Empty data, or data that is exactly the two bytes 0xFF 0xFF, returns early and
            // leaves OperationPresetNumber at its default of 0.
            if (DataBytes.Length <= 0
             || DataBytes.SequenceEqual(new byte[] { 0xFF, 0xFF }))
                return;

            // Data of "03" gives 3; any non-digit content makes int.Parse throw FormatException.
            OperationPresetNumber = int.Parse(Encoding.ASCII.GetString(DataBytes));
        }

        /// <summary>
        /// プリセット番号（半角数値2文字)
        /// </summary>
        public int OperationPresetNumber { get; set; }
    }
}
