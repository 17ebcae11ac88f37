/*
 * Builds binary request frames for the device and turns each reply into a typed result object.
 * Every public method picks a command code (NOP, GET or PUT), a two-byte subcommand and a payload,
 * usually ASCII digits or text. It passes them to SendReceive, which sends through the injected
 * IDeviceCommunicator, reads the reply, runs ValidityChecker on it and returns the raw bytes for
 * the matching result type's Create to parse. The two sensor-temperature methods also copy a flag
 * from SensorTemperatureResult into the static IsSensorComNotExec.
 */
using FX972_DeviceCommunication.CodeDefinitions;
using FX972_DeviceCommunication.Interface;
using FX972_DeviceCommunication.Results;
using System;
using System.Linq;
using System.Text;


namespace FX972_DeviceCommunication
{
    public class FxCommunicator : IFxCommunicator
    {
        #region Private Parameters
        /// <summary>
        /// The single transport; every request and reply in this class goes through it inside
        /// SendReceive.
        /// </summary>
        private readonly IDeviceCommunicator _communicator;

        // CommunicatorにInjectionして呼び出す
        public FxCommunicator(IDeviceCommunicator deviceCommunicator)
        {
            this._communicator = deviceCommunicator;
        }

        /// <summary>
        /// Commandを送信してResponseを受信する
        /// </summary>
        /// <param name="commandCode"></param>
        /// <param name="subCommand"></param>
        /// <param name="dataBytes"></param>
        /// <returns></returns>
        private byte[] SendReceive(FxCommandCode commandCode, byte[] subCommand, byte[] dataBytes)
        {
            // Holding the lock across send, receive and check keeps another thread's command from
            // going out before this reply is read, so each reply stays paired with its own
            // request. The command code is narrowed to one byte and sent as a one-element array.
            lock(this)
            {
                this._communicator.SendCmd(new byte[] { (byte)commandCode }, subCommand, dataBytes);
                var res = this._communicator.GetResponse();
                // Validation sees the command code and the raw reply before any result type parses
                // it; the unparsed bytes are returned so each public method picks its own parser.
                ValidityChecker.ValidityCheck(commandCode, res);
                return res;
            }
        }
        #endregion

        #region public method
        /// <summary>
        /// 64(40H):ステータスチェック
        /// </summary>
        /// <returns></returns>
        public StatusResult CheckStatus()
        {
            var subCom = new byte[] { 0x00, 0x00 };
            var data = new byte[0];
            return StatusResult.Create(this.SendReceive(FxCommandCode.NOP, subCom, data));
        }

        /// <summary>
        /// 64(40H):動作状態取得
        /// </summary>
        /// <returns></returns>
        public OperationStatusResult GetOperationStatus()
        {
            var subCom = new byte[] { 0x00, 0x00 };
            var data = new byte[0];

            return OperationStatusResult.Create(this.SendReceive(FxCommandCode.GET, subCom, data));
        }

        /// <summary>
        /// 64(40H):識別番号取得
        /// </summary>
        /// <returns></returns>
        public IdResult GetId()
        {
            // GetId and PutId share subcommand 00 01; only the command code, GET or PUT, tells
            // reading the identifier from writing it.
            var subCom = new byte[] { 0x00, 0x01 };
            var data = new byte[0];

            return IdResult.Create(this.SendReceive(FxCommandCode.GET, subCom, data));
        }

        /// <summary>
        /// 64(40H):識別番号入力
        /// </summary>
        /// <param name="id">指定識別番号 ※本仕様では16文字の入力のみ対応します。</param>
        /// <returns></returns>
        public StatusResult PutId(string id)
        {
            var subCom = new byte[] { 0x00, 0x01 };
            // PadRight fills a short id with spaces up to 16 characters, e.g. "ABC" becomes "ABC"
            // plus 13 spaces, a 16-byte payload; it never shortens, so a longer id is sent at its
            // full length.
            var asciiId = Encoding.ASCII.GetBytes(id.PadRight(16, ' '));

            var data = asciiId;
            return StatusResult.Create(this.SendReceive(FxCommandCode.PUT, subCom, data));
        }

        /// <summary>
        /// 64(40H):チャンネル毎運転状態取得
        /// </summary>
        /// <param name="channelNum">チャンネル番号</param>
        /// <returns></returns>
        public ChannelOperationStatusResult GetChannelOperationStatus(string channelNum)
        {
            // The channel travels as two ASCII digits, e.g. "3" becomes "03", bytes 0x30 0x33; a
            // string already two or more characters long is sent unchanged.
            var subCom = new byte[] { 0x00, 0x02 };
            //1桁の数字で来ても0埋めして2桁にする
            var asciiChannelNum = Encoding.ASCII.GetBytes(channelNum.PadLeft(2, '0'));

            var data = asciiChannelNum;
            return ChannelOperationStatusResult.Create(this.SendReceive(FxCommandCode.GET, subCom, data));
        }

        /// <summary>
        /// 64(40H):チャンネル毎グリップ識別番号取得
        /// </summary>
        /// <param name="channelNum"></param>
        /// <returns></returns>
        public GripIdResult GetGripId(string channelNum)
        {
            var subCom = new byte[] { 0x00, 0x03 };
            //1桁の数字で来ても0埋めして2桁にする
            var asciiChannelNum = Encoding.ASCII.GetBytes(channelNum.PadLeft(2, '0'));

            var data = asciiChannelNum;
            return GripIdResult.Create(this.SendReceive(FxCommandCode.GET, subCom, data));
        }

        /// <summary>
        /// 64(40H):温度センサー測定温度取得（単一測定温度）
        /// </summary>
        /// <param name="sensorNum">センサー番号(01～16)</param>
        /// <returns></returns>
        public SensorTemperatureResult GetSensorTemperature(string sensorNum, SensorTemperatureGetMode mode, bool isFirstResponse)
        {
            // Both sensor-temperature overloads use subcommand 02 02; here the payload is two
            // ASCII sensor digits plus one mode byte, 0x00 for Single and 0x01 for List, e.g.
            // sensor "7" in List mode sends 0x30 0x37 0x01.
            var subCom = new byte[] { 0x02, 0x02 };
            byte[] bMode = null;
            switch (mode)
            {
                case SensorTemperatureGetMode.Single:
                    bMode = new byte[] { 0x00 };
                    break;
                case SensorTemperatureGetMode.List:
                    bMode = new byte[] { 0x01 };
                    break;
            }
            var asciiSensorNum = Encoding.ASCII.GetBytes(sensorNum.PadLeft(2, '0'));

            var data = asciiSensorNum.Concat(bMode).ToArray();
            var res = SensorTemperatureResult.Create(this.SendReceive(FxCommandCode.GET, subCom, data), isFirstResponse);

            // The flag is read from a static on SensorTemperatureResult after parsing and stored
            // in this class's static property, so it reflects the latest sensor reply parsed by
            // any instance.
            IsSensorComNotExec = SensorTemperatureResult.IsSensorTempComNotExec;

            return res;
        }

        /// <summary>
        /// 64(40H):温度センサー測定温度取得（複数測定温度）
        /// </summary>
        /// <param name="isFirstResponse"></param>
        /// <returns></returns>
        public SensorTemperatureResult GetSensorTemperature(bool isFirstResponse)
        {
            var subCom = new byte[] { 0x02, 0x02 };
            // In place of sensor digits this sends 0xFF 0xFF, then 0x01, the same byte the other
            // overload uses for List mode.
            var data = new byte[] { 0xFF, 0xFF, 0x01 };
            var res = SensorTemperatureResult.Create(this.SendReceive(FxCommandCode.GET, subCom, data), isFirstResponse);

            IsSensorComNotExec = SensorTemperatureResult.IsSensorTempComNotExec;

            return res;
        }

        /// <summary>
        /// 64(40H):プリセット番号取得
        /// </summary>
        /// <param name="channelNum">チャンネル番号</param>
        /// <returns></returns>
        public OperationPresetResult GetOperationPreset(string channelNum)
        {
            var subCom = new byte[] { 0x03, 0x07 };
            //1桁の数字で来ても0埋めして2桁にする
            var asciiChannelNum = Encoding.ASCII.GetBytes(channelNum.PadLeft(2, '0'));

            var data = asciiChannelNum;
            return OperationPresetResult.Create(this.SendReceive(FxCommandCode.GET, subCom, data));
        }

        /// <summary>
        /// 64(40H):プリセット番号読込
        /// </summary>
        /// <param name="channelNum">チャンネル番号</param>
        /// <param name="presetNum">プリセット番号</param>
        /// <returns></returns>
        public StatusResult PutOperationPreset(string channelNum, string presetNum)
        {
            var subCom = new byte[] { 0x03, 0x07 };
            //1桁の数字で来ても0埋めして2桁にする
            var asciiChannelNum = Encoding.ASCII.GetBytes(channelNum.PadLeft(2, '0'));
            // The two numbers are padded separately, so channel "1" and preset "5" give the
            // four-byte payload "0105".
            var asciiPresetNum = Encoding.ASCII.GetBytes(presetNum.PadLeft(2, '0'));

            //1.チャンネル番号 + 2.プリセット番号
            var data = asciiChannelNum.Concat(asciiPresetNum).ToArray();
            return StatusResult.Create(this.SendReceive(FxCommandCode.PUT, subCom, data));
        }

        /// <summary>
        /// 64(40H):ファイル読込
        /// </summary>
        /// <param name="fileType">取得するファイル名</param>
        /// <returns></returns>
        public FileResult GetFile(FileTypeCode fileType)
        {
            var subCom = new byte[] { 0x04, 0x01 };
            var asciiCmdDtType = Encoding.ASCII.GetBytes(fileType.ToString());

            // The read request is the enum member's name as ASCII followed by two zero bytes;
            // FxCommunicatorAdapter.GetFileAllText uses the reply's DataLength to decide how many
            // more reads to send.
            var data = asciiCmdDtType.Concat(new byte[] { 0x00, 0x00 }).ToArray();
            return FileResult.Create(this.SendReceive(FxCommandCode.GET, subCom, data));
        }

        /// <summary>
        /// 64(40H):ファイル書込
        /// </summary>
        /// <param name="fileData"></param>
        /// <param name="fileType"></param>
        /// <param name="fileSize"></param>
        /// <returns></returns>
        public StatusResult PutFile(string fileData, FileTypeCode fileType, int fileSize)
        {
            var subCom = new byte[] { 0x04, 0x01 };
            var asciiCmdDtType = Encoding.ASCII.GetBytes(fileType.ToString());
            var asciiData = Encoding.ASCII.GetBytes(fileData);
            byte[] data;
            // A non-zero size marks a block that carries the total size;
            // FxCommunicatorAdapter.PutFileAllText passes the size with its first block only and
            // zero afterward, so later blocks take the shorter layout.
            if (fileSize != 0)
            {
                var fileSizeBytes = BitConverter.GetBytes(fileSize);
                // BitConverter yields host byte order; reversing on little-endian hosts sends the
                // size most significant byte first, e.g. 300 becomes 00 00 01 2C.
                if (BitConverter.IsLittleEndian)
                {
                    Array.Reverse(fileSizeBytes);
                }

                // Layout: file name, one zero byte, four size bytes, then the text.
                data = asciiCmdDtType.Concat(new byte[] { 0x00 }.Concat(fileSizeBytes.Concat(asciiData))).ToArray();
            }
            else
            {
                // Continuation layout: file name, one zero byte, then the text with no size field.
                data = asciiCmdDtType.Concat(new byte[] { 0x00 }.Concat(asciiData)).ToArray();
            }

            return StatusResult.Create(this.SendReceive(FxCommandCode.PUT, subCom, data));
        }

        /// <summary>
        /// 64(40H):測定温度取得
        /// </summary>
        /// <returns></returns>
        public MeasurementTemperatureResult GetMeasurementTemperature()
        {
            var subCom = new byte[] { 0x05, 0x01 };
            var data = new byte[0];

            return MeasurementTemperatureResult.Create(this.SendReceive(FxCommandCode.GET, subCom, data));
        }

        /// <summary>
        /// 64(40H):漏れ電圧値取得
        /// </summary>
        /// <returns></returns>
        public LeakVoltResult GetLeakVolt()
        {
            var subCom = new byte[] { 0x05, 0x02 };
            var data = new byte[0];

            return LeakVoltResult.Create(this.SendReceive(FxCommandCode.GET, subCom, data));
        }

        /// <summary>
        /// 64(40H):先端～アース間抵抗値取得
        /// </summary>
        /// <returns></returns>
        public TipEarthResistanceResult GetTipEarthResistance()
        {
            var subCom = new byte[] { 0x05, 0x03 };
            var data = new byte[0];

            return TipEarthResistanceResult.Create(this.SendReceive(FxCommandCode.GET, subCom, data));
        }

        /// <summary>
        /// 64(40H):仕様変更番号取得
        /// </summary>
        /// <returns></returns>
        public ModifyResult GetModify()
        {
            var subCom = new byte[] { 0x08, 0x00 };
            var data = new byte[0];

            return ModifyResult.Create(this.SendReceive(FxCommandCode.GET, subCom, data));
        }

        /// <summary>
        /// エラーステータスを返す
        /// </summary>
        /// <returns></returns>
        public ErrorStatusResult GetErrorStatus()
        {
            // FxCommunicatorAdapter.CheckStatus calls this method directly when a reply reports
            // ERR_OCCUR and reads the error and channel from its result.
            var subCom = new byte[] { 0xFF, 0xFF };
            var data = new byte[0];

            return ErrorStatusResult.Create(this.SendReceive(FxCommandCode.GET, subCom, data));
        }
        #endregion
        /// <summary>
        /// Static, so shared by all instances; written by both GetSensorTemperature overloads and
        /// read by FxCommunicatorAdapter.GetAllSensorTemperature after its first request.
        /// </summary>
        public static bool IsSensorComNotExec { get; set; }
    }
}
