/*
 * Wraps an IFxCommunicator so that device exchanges are serialized, logged and status-checked.
 * Each public method holds lockObj for its whole run and sends its call through
 * SendCommandWhenTimeOutThrow, which maps timeout, I/O and invalid-operation exceptions to
 * DisconnectException and hands the reply to CheckStatus. CheckStatus throws unless the main
 * status is OK and the sub-status is OK or MODIFY_OCCURED, first querying the error status when
 * the sub-status is ERR_OCCUR. GetAllSensorTemperature, GetFileAllText and PutFileAllText run a
 * series of block requests under one lock, so no other call from this adapter falls between the
 * blocks.
 */
using FX972_DeviceCommunication.CodeDefinitions;
using FX972_DeviceCommunication.Exceptions;
using FX972_DeviceCommunication.Interface;
using FX972_DeviceCommunication.Results;
using System;
using System.Collections.Generic;
using System.IO;


namespace FX972_DeviceCommunication
{
    public class FxCommunicatorAdapter : IFxCommunicatorAdapter, IFxCommunicator
    {
        private readonly IFxCommunicator _com;
        private readonly IDeviceCommunicationLogger _logger;

        private string ch_num;
        /// <summary>
        /// One lock per adapter instance, taken by every public exchange method except the two
        /// check helpers.
        /// </summary>
        readonly private object lockObj = new object();

        private const int BlockSize = 128; // 1Block(128バイト)
        /// <summary>
        /// Subtracted from the first reply's DataLength in GetFileAllText before dividing by
        /// BlockSize; it equals the four-byte size field FxCommunicator.PutFile inserts.
        /// </summary>
        private const int DataSizeLength = 4; // ファイルサイズを表すByte数

        /// <summary>
        /// The constructor is private, so instances come only from this factory.
        /// </summary>
        public static FxCommunicatorAdapter Create(IFxCommunicator com, IDeviceCommunicationLogger logger)
        {
            return new FxCommunicatorAdapter(com, logger);
        }

        private FxCommunicatorAdapter(IFxCommunicator com, IDeviceCommunicationLogger logger)
        {
            this._logger = logger;
            this._com = com;
        }

        #region Common Command
        public StatusResult CheckStatus()
        {
            lock (lockObj)
            {
                return this.SendCommandWhenTimeOutThrow<StatusResult>(() =>
                {
                    // The Info log runs only after the wrapped call returns, so a call that throws
                    // is not logged at Info; most single-command methods below follow this
                    // pattern.
                    var wk = this._com.CheckStatus();
                    this._logger.Info("CheckStatus");
                    return wk;
                });
            }
        }

        public OperationStatusResult GetOperationStatus()
        {
            lock (lockObj)
            {
                return this.SendCommandWhenTimeOutThrow<OperationStatusResult>(() =>
                {
                    var wk = this._com.GetOperationStatus();
                    this._logger.Info("GetOperationStatus");
                    return wk;
                });
            }
        }

        public IdResult GetId()
        {
            lock (lockObj)
            {
                return this.SendCommandWhenTimeOutThrow<IdResult>(() =>
                {
                    var wk = this._com.GetId();
                    this._logger.Info("GetId");
                    return wk;
                });
            }
        }

        public StatusResult PutId(string id)
        {
            lock (lockObj)
            {
                return this.SendCommandWhenTimeOutThrow<StatusResult>(() =>
                {
                    var wk = this._com.PutId(id);
                    this._logger.Info("PutId");
                    return wk;
                });
            }
        }

        public ChannelOperationStatusResult GetChannelOperationStatus(string channelNum)
        {
            lock (lockObj)
            {
                return this.SendCommandWhenTimeOutThrow<ChannelOperationStatusResult>(() =>
                {
                    var wk = this._com.GetChannelOperationStatus(channelNum);
                    this._logger.Info("GetChannelOperationStatus");
                    return wk;
                });
            }
        }

        public GripIdResult GetGripId(string channelNum)
        {
            this.ch_num = channelNum;
            lock (lockObj)
            {
                return this.SendCommandWhenTimeOutThrow<GripIdResult>(() =>
                {
                    var wk = this._com.GetGripId(channelNum);
                    this._logger.Info("GetGripId");
                    return wk;
                });
            }
        }

        public SensorTemperatureResult GetSensorTemperature(string sensorNum, SensorTemperatureGetMode mode, bool isFirstResponse)
        {
            lock (lockObj)
            {
                return this.SendCommandWhenTimeOutThrow<SensorTemperatureResult>(() =>
                {
                    var wk = this._com.GetSensorTemperature(sensorNum, mode, isFirstResponse);
                    this._logger.Info("GetSensorTemperature_1");
                    return wk;
                });
            }
        }

        public SensorTemperatureResult GetSensorTemperature(bool isFirstResponse)
        {
            lock (lockObj)
            {
                return this.SendCommandWhenTimeOutThrow<SensorTemperatureResult>(() =>
                {
                    var wk = this._com.GetSensorTemperature(isFirstResponse);
                    this._logger.Info("GetSensorTemperature_2");
                    return wk;
                });
            }
        }

        public List<Tuple<string, string>> GetAllSensorTemperature()
        {
            lock (lockObj)
            {
                this._logger.Info("GetAllSensorTemperature");
                int i = 1;
                // The first request passes true and later ones false, so the parser reads the
                // four length bytes only at the start of the first reply.
                var res = SendCommandWhenTimeOutThrow<SensorTemperatureResult>(() => this._com.GetSensorTemperature(true));

                // Copied once, right after the first request, from the static FxCommunicator sets
                // while parsing; the later block requests do not refresh this copy.
                IsSensorComNotExec = FxCommunicator.IsSensorComNotExec;

                // BlockCount comes from the first reply, which is block one, so the loop starts at
                // 1; e.g. BlockCount 3 sends two more requests. Each later list is appended to the
                // first result's own list, which is the one returned.
                var bCount = res.BlockCount;
                var tmpRes = res.SensorTemperatureList;
                for (; i < bCount; ++i)
                {
                    tmpRes.AddRange(SendCommandWhenTimeOutThrow<SensorTemperatureResult>(() => this._com.GetSensorTemperature(false)).SensorTemperatureList);
                }
                return tmpRes;
            }
        }

        public OperationPresetResult GetOperationPreset(string channelNum)
        {
            lock (lockObj)
            {
                return this.SendCommandWhenTimeOutThrow<OperationPresetResult>(() =>
                {
                    var wk = this._com.GetOperationPreset(channelNum);
                    this._logger.Info("GetOperationPreset");
                    return wk;
                });
            }
        }

        public StatusResult PutOperationPreset(string channelNum, string presetNum)
        {
            lock (lockObj)
            {
                return this.SendCommandWhenTimeOutThrow<StatusResult>(() =>
                {
                    var wk = this._com.PutOperationPreset(channelNum, presetNum);
                    this._logger.Info("PutOperationPreset");
                    return wk;
                });
            }
        }

        public FileResult GetFile(FileTypeCode fileType)
        {
            lock (lockObj)
            {
                return this.SendCommandWhenTimeOutThrow<FileResult>(() =>
                {
                    var wk = this._com.GetFile(fileType);
                    this._logger.Info("GetFile");
                    return wk;
                });
            }
        }
        
        public string GetFileAllText(FileTypeCode code)
        {
            lock(lockObj)
            {
                this._logger.Info("GetFileAllText");
                int i = 1;
                var res = SendCommandWhenTimeOutThrow<FileResult>(() => this._com.GetFile(code));
                // Subtract the four size bytes, divide by 128 with integer division and add one;
                // e.g. DataLength 300 gives 296 / 128 = 2, plus 1 = 3 blocks, so two more reads
                // follow.
                var bCount = (res.DataLength - DataSizeLength) / BlockSize + 1;
                var tmpRes = res.DataText;
                for (; i < bCount; ++i)
                {
                    // Each follow-up sends the same GetFile request as the first and appends its
                    // DataText in reply order.
                    tmpRes += SendCommandWhenTimeOutThrow<FileResult>(() => this._com.GetFile(code)).DataText;
                }
                return tmpRes;
            }
        }

        public StatusResult PutFile(string fileData, FileTypeCode fileType, int fileSize)
        {
            lock (lockObj)
            {
                return this.SendCommandWhenTimeOutThrow<StatusResult>(() =>
                {
                    var wk = this._com.PutFile(fileData, fileType, fileSize);
                    this._logger.Info("PutFile");
                    return wk;
                });
            }
        }

        public void PutFileAllText(string fileData, FileTypeCode code)
        {
            lock(lockObj)
            {
                this._logger.Info("PutFileAllText");

                // The character count of the whole text, sent once as the total size.
                var fileSize = fileData.Length;
                // E.g. 300 characters gives 300 / 128 + 1 = 3 blocks: characters 0–127, 128–255
                // and 256–299, the last taking the remainder through one-argument Substring.
                var count = fileData.Length / BlockSize + 1;

                var tmpFileData = "";

                var resultList = new List<string>();
                for (int i = 0; i < count; ++i)
                {
                    tmpFileData = (i + 1 == count) ?
                        fileData.Substring(BlockSize * i) :
                        fileData.Substring(BlockSize * i, BlockSize);

                    resultList.Add(tmpFileData);
                }

                foreach (var data in resultList)
                {
                    // The lambda captures fileSize itself and runs before the reset below, so only
                    // the first block carries the size; moving the reset earlier would send zero
                    // for every block. A failing block throws out of the loop and later blocks are
                    // not sent.
                    SendCommandWhenTimeOutThrow<StatusResult>(() => this._com.PutFile(data, code, fileSize));
                    fileSize = 0;
                }
            }
        }

        public MeasurementTemperatureResult GetMeasurementTemperature()
        {
            lock (lockObj)
            {
                return this.SendCommandWhenTimeOutThrow<MeasurementTemperatureResult>(() =>
                {
                    var wk = this._com.GetMeasurementTemperature();
                    this._logger.Info("GetMeasurementTemperature");
                    return wk;
                });
            }
        }

        public LeakVoltResult GetLeakVolt()
        {
            lock (lockObj)
            {
                return this.SendCommandWhenTimeOutThrow<LeakVoltResult>(() => this._com.GetLeakVolt());
            }
        }

        public TipEarthResistanceResult GetTipEarthResistance()
        {
            lock (lockObj)
            {
                return this.SendCommandWhenTimeOutThrow<TipEarthResistanceResult>(() => this._com.GetTipEarthResistance());
            }
        }

        public ModifyResult GetModify()
        {
            lock (lockObj)
            {
                return this.SendCommandWhenTimeOutThrow<ModifyResult>(() =>
                {
                    var wk = this._com.GetModify();
                    // Logs the parsed modify code instead of the method name.
                    this._logger.Info(string.Format("ModifyCode:{0}", wk.ModifyCode));
                    return wk;
                });
            }
        }

        public ErrorStatusResult GetErrorStatus()
        {
            lock (lockObj)
            {
                // Unlike the direct call inside CheckStatus, this path runs the full status check
                // on the error-status reply.
                return this.SendCommandWhenTimeOutThrow<ErrorStatusResult>(() => this._com.GetErrorStatus());
            }
        }

        #endregion

        #region Check Status
        /// <summary>
        /// Both the call and the status check sit inside the try, so a timeout, I/O or
        /// invalid-operation failure in either, including the error-status query CheckStatus may
        /// make, becomes DisconnectException carrying only the message; exceptions of other types
        /// pass through unchanged.
        /// </summary>
        public TResponse SendCommandWhenTimeOutThrow<TResponse>(Func<TResponse> sendCommand)
            where TResponse : IResponse
        {
            try
            {
                var response = sendCommand();

                return CheckStatus(response);
            }
            catch (Exception e) when (e is TimeoutException || e is InvalidOperationException || e is IOException)
            {
                // タイムアウト/InvalidOperation/IO例外は切断として扱う
                throw new DisconnectException(e.Message);
            }
        }

        /// <summary>
        /// レスポンスのメインステータスとサブステータスを確認する
        /// サブステータスがエラー発生の場合はエラーステータスを取得して判定する
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="response"></param>
        /// <returns></returns>
        /// <exception cref="MainStatusErrorException"></exception>
        /// <exception cref="SubStatusErrorException"></exception>
        public TResponse CheckStatus<TResponse>(TResponse response)
            where TResponse : IResponse
        {
            // Logged at Debug before any check, so a rejected reply's codes still reach the log.
            this._logger.Debug(string.Format("MainStatus:{0} SubStatus:{1}", response.MainStatus, response.SubStatus));

            // メインステータスチェック
            if (response.MainStatus != StatusCode.OK) throw new MainStatusErrorException(String.Format("MainStatus:{0}", response.MainStatus));

            // サブステータスチェック
            if (response.SubStatus == SubStatusCode.OK ||
                response.SubStatus == SubStatusCode.MODIFY_OCCURED)
            {
                // OK and MODIFY_OCCURED both count as success and return the reply unchanged.
                return response;
            }

            // On ERR_OCCUR the error status is queried directly, past this status check, so an
            // error reply to it cannot recurse.
            if (response.SubStatus == SubStatusCode.ERR_OCCUR)
            {
                var res = this._com.GetErrorStatus();

                // A zero third byte in the error-status reply lets the original reply pass despite
                // ERR_OCCUR; any other value raises SubStatusErrorException with the reported
                // error and channel.
                if (res.DataBytes[2] == 0x00)
                {
                    return response;
                }
                else
                {
                    throw new SubStatusErrorException(String.Format("SubStatus:{0}", response.SubStatus), res.Error, res.Channel);
                }
            }
            else
            {
                // Any other sub-status throws at once, without querying the error status.
                throw new SubStatusErrorException(String.Format("SubStatus:{0}", response.SubStatus));
            }
        }
        #endregion

        /// <summary>
        /// Set only by GetAllSensorTemperature; the single-request sensor methods leave it
        /// unchanged.
        /// </summary>
        public static bool IsSensorComNotExec { get; set; }
    }
}
