/*
 * Builds each FX305 request from a command code, a two-byte subcommand and a data block, sends it
 * through an IDeviceCommunicator, validates the reply and passes the raw bytes to a result class's
 * Create method for parsing. Every public method follows the same path: choose the subcommand,
 * build the data bytes (often ASCII text), call SendReceive, then wrap the response. GET methods
 * return specialised result types, while PUT and NOP replies are wrapped as StatusResult. The only
 * state is the wrapped communicator, and SendReceive serialises all calls on it.
 */
using FX305_DeviceCommunication.CodeDefinitions;
using FX305_DeviceCommunication.Interface;
using FX305_DeviceCommunication.Results;
using System.Text;
using System.Linq;

namespace FX305_DeviceCommunication
{
    public class FxCommunicator : IFxCommunicator
    {
        /// <summary>
        /// Transport that receives the command, subcommand and data pieces of each request
        /// separately.
        /// </summary>
        readonly IDeviceCommunicator _communicator;

        public FxCommunicator(IDeviceCommunicator deviceCommunicator)
        {
            _communicator = deviceCommunicator;
        }

        byte[] SendReceive(FxCommandCode commandCode, byte[] subCommand, byte[] dataBytes)
        {
            // The lock keeps each send together with its matching GetResponse, so two threads
            // sharing this instance cannot read each other's replies.
            lock (this)
            {
                _communicator.SendCmd(new [] { (byte)commandCode}, subCommand, dataBytes);
                var response = _communicator.GetResponse();
                // Throws before any parsing if the reply's command byte or framing is wrong or the
                // checksum check fails, so the result classes only ever see checked replies.
                ValidityChecker.ValidityCheck(commandCode, response);
                return response;
            }
        }

        public StatusResult CheckStatus()
        {
            // This is a NOP with subcommand 0x0000 and an empty data block; the reply is parsed as
            // a plain StatusResult.
            var subCommand = new byte[] { 0x00, 0x00 };
            var dataBytes = new byte[] { };
            return StatusResult.Create(SendReceive(FxCommandCode.NOP, subCommand, dataBytes));
        }

        public OperationStatusResult GetOperationStatus()
        {
            var subCommand = new byte[] { 0x00, 0x00 };
            var dataBytes = new byte[] { };
            return OperationStatusResult.Create(SendReceive(FxCommandCode.GET, subCommand, dataBytes));
        }

        public IdResult GetId()
        {
            var subCommand = new byte[] { 0x00, 0x01 };
            var dataBytes = new byte[] { };
            return IdResult.Create(SendReceive(FxCommandCode.GET, subCommand, dataBytes));
        }

        public StatusResult PutId(string id)
        {
            var subCommand = new byte[] { 0x00, 0x01 };
            // Pads the ID with spaces to 16 ASCII characters, so "A1" is sent followed by 14
            // spaces. A longer ID is sent unchanged, because PadRight never truncates.
            var dataBytes = Encoding.ASCII.GetBytes(id.PadRight(16,' '));
            return StatusResult.Create(SendReceive(FxCommandCode.PUT, subCommand, dataBytes));
        }

        public ChannelStatusResult GetChannelStatus()
        {
            var subCommand = new byte[] { 0x00, 0x02 };
            var dataBytes = Encoding.ASCII.GetBytes("01");
            return ChannelStatusResult.Create(SendReceive(FxCommandCode.GET, subCommand, dataBytes));
        }

        public GripIdResult GetGripId()
        {
            var subCommand = new byte[] { 0x00, 0x03 };
            var dataBytes = Encoding.ASCII.GetBytes("01");
            return GripIdResult.Create(SendReceive(FxCommandCode.GET, subCommand, dataBytes));
        }

        public SensorTemperatureResult GetSensorTemperature(SensorTemperatureGetMode mode)
        {
            var subCommand = new byte[] { 0x02, 0x02 };
            byte[] modebyteArray = null;
            switch (mode)
            {
                case SensorTemperatureGetMode.Single:
                    modebyteArray = new byte[] { 0x00 };
                    break;
                case SensorTemperatureGetMode.List:
                    modebyteArray = new byte[] { 0x01 };
                    break;
            }
            // The data block is ASCII "01" followed by one raw mode byte, so List gives 0x30 0x31
            // 0x01. Only Single and List are mapped to a mode byte.
            var dataBytes = Encoding.ASCII.GetBytes("01").Concat(modebyteArray).ToArray();
            return SensorTemperatureResult.Create(SendReceive(FxCommandCode.GET, subCommand, dataBytes));
        }

        public OperationPresetResult GetOperationPreset()
        {
            var subCommand = new byte[] { 0x03, 0x07 };
            var dataBytes = Encoding.ASCII.GetBytes("01");
            return OperationPresetResult.Create(SendReceive(FxCommandCode.GET, subCommand, dataBytes));
        }

        public StatusResult PutOperationPreset(string presetNum)
        {
            var subCommand = new byte[] { 0x03, 0x07 };
            // Sends "01" plus the preset number left-padded to two digits, so preset "3" becomes
            // "0103" and "12" becomes "0112".
            var dataBytes = Encoding.ASCII.GetBytes("01" + presetNum.PadLeft(2, '0'));
            return StatusResult.Create(SendReceive(FxCommandCode.PUT, subCommand, dataBytes));
        }

        public FileResult GetFile(FileTypeCode fileType)
        {
            var subCommand = new byte[] { 0x04, 0x01 };
            // Requests the file by the enum member's name as ASCII text, followed by two zero
            // bytes. The name, not the numeric enum value, is what goes on the wire.
            var dataBytes = Encoding.ASCII.GetBytes(fileType.ToString()).Concat(new byte[]{ 0x00, 0x00 }).ToArray();
            return FileResult.Create(SendReceive(FxCommandCode.GET, subCommand, dataBytes));
        }

        public StatusResult PutFile(string fileData,FileTypeCode fileType,int fileSize)
        {
            var subCommand = new byte[] { 0x04, 0x01 };
            var dataBytes = Encoding.ASCII.GetBytes(fileType.ToString());
            var fileBytes = Encoding.ASCII.GetBytes(fileData);

            // A non-zero fileSize adds a four-byte size field. With zero, the size is left out and
            // the file text follows the separator directly.
            if (fileSize != 0)
            {
                byte[] dataSizeByte = System.BitConverter.GetBytes(fileSize);
                // BitConverter returns the host's byte order, so on little-endian machines the
                // bytes are reversed to send the size big-endian; 300 goes out as 00 00 01 2C.
                if (System.BitConverter.IsLittleEndian)
                {
                    System.Array.Reverse(dataSizeByte);
                }
                // The final layout is the type name, a 0x00 separator, the size, then the file
                // text as ASCII.
                dataBytes = dataBytes.Concat(new byte[] { 0x00 }).Concat(dataSizeByte).Concat(fileBytes).ToArray();
            }
            else
            {
                dataBytes = dataBytes.Concat(new byte[] { 0x00 }).Concat(fileBytes).ToArray();
            }
            return StatusResult.Create(SendReceive(FxCommandCode.PUT, subCommand, dataBytes));
        }

        public MeasurementTemperatureResult GetMeasurementTemperature()
        {
            var subCommand = new byte[] { 0x05, 0x01 };
            var dataBytes = new byte[] { };
            return MeasurementTemperatureResult.Create(SendReceive(FxCommandCode.GET, subCommand, dataBytes));
        }

        public LeakVoltResult GetLeakVolt()
        {
            var subCommand = new byte[] { 0x05, 0x02 };
            var dataBytes = new byte[] { };
            return LeakVoltResult.Create(SendReceive(FxCommandCode.GET, subCommand, dataBytes));
        }

        public TipEarthResistanceResult GetTipEarthResistance()
        {
            var subCommand = new byte[] { 0x05, 0x03 };
            var dataBytes = new byte[] { };
            return TipEarthResistanceResult.Create(SendReceive(FxCommandCode.GET, subCommand, dataBytes));
        }

        public HeaterOprTimeResult GetHeaterOprTime()
        {
            var subCommand = new byte[] { 0x05, 0x33 };
            var dataBytes = Encoding.ASCII.GetBytes("01");
            return HeaterOprTimeResult.Create(SendReceive(FxCommandCode.GET, subCommand, dataBytes));
        }
        
        public ModifyResult GetModify()
        {
            var subCommand = new byte[] { 0x08, 0x00 };
            var dataBytes = new byte[] { };
            return ModifyResult.Create(SendReceive(FxCommandCode.GET, subCommand, dataBytes));
        }

        /// <summary>
        /// [GET] エラー状態取得
        /// 送信コマンド:0xFFFF
        /// </summary>
        public ErrorStatusResult GetErrorStatus()
        {
            var subCommand = new byte[] { 0xFF, 0xFF };
            var dataBytes = new byte[] { };
            return ErrorStatusResult.Create(SendReceive(FxCommandCode.GET, subCommand, dataBytes));
        }
    }
}
