using FX305_DeviceCommunication.CodeDefinitions;
using System;
using System.Collections.Generic;

namespace FX305_DeviceCommunication.Results
{
    /// <summary>
    /// チャンネル状態取得 (get_channel_status) の結果をカプセル化したクラスです
    /// </summary>
    public class ChannelStatusResult : Response
    {
        /// <summary>
        /// チャンネル状態取得 (get_channel_status) の結果からインスタンスを返します
        /// </summary>
        /// <param name="response"></param>
        /// <returns></returns>
        public static ChannelStatusResult Create(IReadOnlyList<byte> response)
            => new ChannelStatusResult(response);

        /// <summary>
        /// 引数のresponseのバイナリデータから、ChannelStatusResultを作成します
        /// </summary>
        /// <param name="response"></param>
        private ChannelStatusResult(IReadOnlyList<byte> response) : base(response)
        {
            // Empty data leaves ChannelStatus at its default of 0, which reads as RUN.
            if (DataBytes.Length <= 0)
                return;

            // The first data byte is the status. Values outside the enum are kept as plain
            // numbers.
            ChannelStatus = (ChannelStatusCode)Enum.ToObject(typeof(ChannelStatusCode), DataBytes[0]);
        }

        /// <summary>
        /// チャンネル状態 (1バイト)
        /// </summary>
        public ChannelStatusCode ChannelStatus { get; set; }
    }
}
