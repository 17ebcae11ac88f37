using System.Collections.Generic;
using System.Text;

namespace FX305_DeviceCommunication.Results
{
    /// <summary>
    /// ヒータ動作時間取得(get_heater_opr_time)の結果をカプセル化したクラスです
    /// </summary>
    public class HeaterOprTimeResult : Response
    {
        /// <summary>
        /// ヒータ動作時間取得(get_heater_opr_time)の結果からインスタンスを返します
        /// </summary>
        /// <param name="response"></param>
        /// <returns></returns>
        public static HeaterOprTimeResult Create(IReadOnlyList<byte> response)
            => new HeaterOprTimeResult(response);

        /// <summary>
        /// 引数のresponseのバイナリデータから、HeaterOprTimeResultを作成します
        /// </summary>
        /// <param name="response"></param>
        private HeaterOprTimeResult(IReadOnlyList<byte> response) : base(response)
        {
            // Empty data leaves HeaterOprTime at 0, which looks the same as a real zero seconds.
            if (DataBytes.Length <= 0)
                return;

            // int.Parse allows surrounding spaces and a sign, but throws FormatException on other
            // text and OverflowException beyond the int range.
            HeaterOprTime = int.Parse(Encoding.ASCII.GetString(DataBytes));
        }

        /// <summary>
        /// ヒータ動作時間 (半角符号付き整数10文字)
        /// 単位 秒
        /// </summary>
        public int HeaterOprTime { get; }
    }
}
