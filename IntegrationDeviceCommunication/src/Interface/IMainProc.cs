using IntegrationDeviceCommunication.Results;
using System.Threading;

namespace IntegrationDeviceCommunication.Interface
{
    /// <summary>
    /// Main画面プロシージャ
    /// </summary>
    public interface IMainProc
    {
        /// <summary>
        /// メイン画面処理
        /// </summary>
        /// <param name="tokenSource">キャンセルトークンソース</param>
        /// <param name="cancelToken">キャンセルトークン</param>
        /// <returns>
        /// 成功：AppID
        /// 失敗：null
        /// </returns>
        IdResult Run(CancellationTokenSource tokenSource, CancellationToken cancelToken);
    }
}
