using FX305_DeviceCommunication.CodeDefinitions;

namespace FX305_DeviceCommunication.Interface
{
    /// <summary>
    /// IFxCommunicatorを継承したFX305である場合の宣言をします
    /// </summary>
    public interface IFxCommunicatorAdapter : IFxCommunicator
    {
        /// <summary>
        /// データファイルを文字列として返します
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        string GetFileAllText(FileTypeCode code);

        /// <summary>
        /// ファイルの内容で、データファイル(ReadFileData, ReadFileFieldData)を更新し、
        /// 内部状態をこのファイルの内容に合わせる
        /// </summary>
        /// <param name="fileData"></param>
        /// <param name="code"></param>
        void PutFileAllText(string fileData, FileTypeCode code);
    }
}
