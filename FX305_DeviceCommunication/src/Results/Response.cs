/*
 * Base of every result class. It reads the data length, main status and sub status from fixed
 * positions in a raw reply frame and keeps the data part as a byte array, which subclass
 * constructors parse after this constructor has run.
 */
using FX305_DeviceCommunication.CodeDefinitions;
using FX305_DeviceCommunication.Interface;
using System;
using System.Collections.Generic;
using System.Linq;

namespace FX305_DeviceCommunication.Results
{
    /// <summary>
    /// 受信データをラップするクラスです
    /// </summary>
    public class Response : IResponse
    {
        /// <summary>
        /// 引数のresponseのバイナリデータから、responseを作成します
        /// </summary>
        /// <param name="response"></param>
        public Response(IReadOnlyList<byte> response)
        {
            // The fixed indexes need a frame of at least seven bytes, or the indexer throws.
            var readMainStatus = response[5];                                               // メインステータス
            var readSubStatus = response[6];                                                // サブステータス
            // The length byte counts the two status bytes plus the data, so length 7 gives five
            // data bytes at indexes 7 to 11; a length below 2 gives empty data.
            var dataLength = response[4];                                                   // データ長
            var dataBytes = response.Skip(7)                                                // データバイナリ
                                    .Take(dataLength - 2)
                                    .ToArray();

            // Enum.ToObject does not check the value, so an undefined code keeps its raw number.
            MainStatus = (StatusCode)Enum.ToObject(typeof(StatusCode), readMainStatus);
            SubStatus = (SubStatusCode)Enum.ToObject(typeof(SubStatusCode), readSubStatus);
            DataBytes = dataBytes;
        }

        /// <summary>
        /// メインステータス (1バイト)
        /// </summary>
        public StatusCode MainStatus { get; }

        /// <summary>
        /// サブステータス (1バイト)
        /// </summary>
        public SubStatusCode SubStatus { get; }

        /// <summary>
        /// データ部のバイナリデータ
        /// </summary>
        public byte[] DataBytes { get; }
    }
}
