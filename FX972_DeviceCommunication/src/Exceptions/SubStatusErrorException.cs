/*
 * Defines a serializable communication exception for an external device's error state, optionally
 * carrying the device's ErrorStatus and a nullable ChannelStatus. The message-only constructor
 * sets ErrorStatus to NONE and leaves ChannelStatus null, so code that catches this exception
 * should check ChannelStatus.HasValue before reading it.
 */
using FX972_DeviceCommunication.CodeDefinitions;
using System;
using System.Runtime.Serialization;

namespace FX972_DeviceCommunication.Exceptions
{
    /// <summary>
    /// 外部機器がエラー状態になった時にスローする例外
    /// </summary>
    [Serializable]
    public class SubStatusErrorException : CommunicationErrorException
    {
        /// <summary>
        /// エラーステータス
        /// </summary>
        public ErrorStatus ErrorStatus { get; }

        /// <summary>
        /// チャンネルステータス
        /// </summary>
        public ChannelStatus? ChannelStatus { get; }

        /// <param name="message">エラーメッセージ</param>
        public SubStatusErrorException(string message) : base(message)
        {
            // Callers can compare against NONE to tell that no device status came with this error.
            ErrorStatus = ErrorStatus.NONE;
        }

        /// <param name="message">エラーメッセージ</param>
        /// <param name="errorStatus">エラー状態</param>
        /// <param name="channelStatus">チャンネル状態</param>
        public SubStatusErrorException(string message, ErrorStatus errorStatus, ChannelStatus channelStatus) : base(message)
        {
            ErrorStatus = errorStatus;
            // The non-nullable argument is stored in a nullable property, so null is left only for
            // the message-only case.
            ChannelStatus = channelStatus;
        }

        /// <summary>
        /// 指定された情報とコンテキストを使用して
        /// SubStatusErrorException クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="info">スローされている例外に関する、シリアル化されたオブジェクト データを保持する
        ///	SerializationInfo。</param>
        /// <param name="context">転送元または転送先に関する、コンテキスト情報を含む
        ///	StreamingContext。</param>
        protected SubStatusErrorException(
            SerializationInfo info,
            StreamingContext context
        ) : base(info, context)
        {
        }
    }
}
