namespace FX305_DeviceCommunication.Interface
{
    /// <summary>
    /// メイン機能
    /// </summary>
    public interface IMainProc
    {
        /// <summary>
        /// メイン処理
        /// </summary>
        /// <param name="tokenSource">キャンセルトークンソース</param>
        /// <param name="cancelToken">キャンセルトークン</param>
        /// <param name="isPortSearch">初回COMポート検索完了</param>
        void Run(System.Threading.CancellationTokenSource tokenSource, System.Threading.CancellationToken cancelToken, ref bool isPortSearch);
    }
}
