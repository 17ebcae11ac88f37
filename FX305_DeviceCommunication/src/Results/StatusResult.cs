using System.Collections.Generic;

namespace FX305_DeviceCommunication.Results
{
    /// <summary>
    /// 状態確認(check_status)の結果をカプセル化したクラスです
    /// </summary>
    public class StatusResult : Response
    {
        /// <summary>
        /// 状態確認(check_status)の結果からインスタンスを返します
        /// </summary>
        /// <param name="response"></param>
        /// <returns></returns>
        public static StatusResult Create(IReadOnlyList<byte> response)
            => new StatusResult(response);

        /// <summary>
        /// 引数のresponseのバイナリデータから、StatusResultを作成します
        /// </summary>
        /// <param name="response"></param>
        private StatusResult(IReadOnlyList<byte> response) : base(response)
        {
            // 特に絞込み処理なし
        }
    }
}
