/*
 * Turns each station operation into a GET, PUT or NOP request, which is made of a command-code
 * byte, a two-byte sub-command and a data block, and sends it through the injected
 * IDeviceCommunicator. All operations go through SendReceive, which sends, reads the reply and
 * runs ValidityChecker against the command code. The matching Result type's Create then parses the
 * reply bytes. Several requests carry the ASCII bytes of "01" as data. The static
 * IsSensorComNotExec flag is shared by every instance, and only GetSensorTemperature updates it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using IntegrationDeviceCommunication.CodeDefinitions;
using IntegrationDeviceCommunication.Interface;
using IntegrationDeviceCommunication.Results;

namespace IntegrationDeviceCommunication
{
    public class FxCommunicator : IFxCommunicator
    {
        private readonly IDeviceCommunicator _communicator;

        public FxCommunicator(IDeviceCommunicator deviceCommunicator)
        {
            this._communicator = deviceCommunicator;
        }

        /// <summary>
        /// Holding the lock across sending and reading pairs each reply with its own request when
        /// one instance is used from several threads. The validity check runs before any Create
        /// sees the bytes, so a failing reply surfaces as an exception, and no half-filled result
        /// is returned.
        /// </summary>
        private byte[] SendReceive(FxCommandCode commandCode, byte[] subCommand, byte[] dataBytes)
        {
            lock(this)
            {
                // The enum value is cast to a single byte, so each command code must fit in 0 to
                // 255.
                _communicator.SendCmd(new[] { (byte)commandCode }, subCommand, dataBytes);
                var result = _communicator.GetResponse();
                ValidityChecker.ValidityCheck(commandCode, result);
                return result;
            }
        }

        /// <summary>
        /// Check status.
        /// </summary>
        /// <returns>Status result</returns>
        public StatusResult CheckStatus()
        {
            var subCommand = new byte[] { 0x00, 0x00 };
            var dataBytes = new byte[0];
            return StatusResult.Create(SendReceive(FxCommandCode.NOP, subCommand, dataBytes));
        }

        /// <summary>
        /// Get Operation Status.
        /// </summary>
        /// <returns>Operation Status Result</returns>
        public OperationStatusResult GetOperationStatus()
        {
            var subCommand = new byte[] { 0x00, 0x00 };
            var dataBytes = new byte[0];
            return OperationStatusResult.Create(SendReceive(FxCommandCode.GET, subCommand, dataBytes));
        }

        /// <summary>
        /// Get Form command.
        /// </summary>
        /// <returns>Id Result</returns>
        public IdResult GetId()
        {
            var subCommand = new byte[] { 0x00, 0x01 };
            var dataBytes = new byte[0];
            return IdResult.Create(SendReceive(FxCommandCode.GET, subCommand, dataBytes));
        }

        public StatusResult PutId(string id)
        {
            var subCommand = new byte[] { 0x00, 0x01 };
            // PadRight only lengthens the string: "ABC" is sent as 16 bytes with 13 trailing
            // spaces, while a 20-character id is sent whole as 20 bytes. Encoding.ASCII turns any
            // non-ASCII character into '?'.
            var dataBytes = Encoding.ASCII.GetBytes(id.PadRight(16, ' '));
            return StatusResult.Create(SendReceive(FxCommandCode.PUT, subCommand, dataBytes));
        }

        /// <summary>
        /// Get Channel Operaton Status.
        /// </summary>
        /// <returns>Operation Status Result</returns>
        public OperationStatusResult GetChannelOperationStatus()
        {
            var subCommand = new byte[] { 0x00, 0x02 };
            var dataBytes = Encoding.ASCII.GetBytes("01");
            return OperationStatusResult.Create(SendReceive(FxCommandCode.GET, subCommand, dataBytes));
        }

        /// <summary>
        /// Get Grip Id.
        /// </summary>
        /// <returns>Grip Id Result</returns>
        public GripIdResult GetGripId()
        {
            var subCommand = new byte[] { 0x00, 0x03 };
            var dataBytes = Encoding.ASCII.GetBytes("01");
            return GripIdResult.Create(SendReceive(FxCommandCode.GET, subCommand, dataBytes));
        }

        /// <summary>
        /// Get Sensor Temperature.
        /// </summary>
        /// <param name="mode">Mode</param>
        /// <returns>Sensor Temperature Result</returns>
        public SensorTemperatureResult GetSensorTemperature(SensorTemperatureGetMode mode)
        {
            // Sub-command 0x02 0x02 with mode Single builds the data 0x30 0x31 0x00, which is the
            // ASCII "01" followed by the mode byte; List ends in 0x01 instead.
            var subCommand = new byte[] { 0x02, 0x02 };
            byte[] modeBytes = null;
            switch(mode)
            {
                case SensorTemperatureGetMode.Single:
                    modeBytes = new byte[] { 0x00 };
                    break;
                case SensorTemperatureGetMode.List:
                    modeBytes = new byte[] { 0x01 };
                    break;
            }

            var dataBytes = Encoding.ASCII.GetBytes("01").Concat(modeBytes).ToArray();
            var ret = SensorTemperatureResult.Create(SendReceive(FxCommandCode.GET, subCommand, dataBytes));
            // The flag is read from SensorTemperatureResult after Create returns and stored
            // statically, so it reflects the most recent call made through any instance.
            IsSensorComNotExec = SensorTemperatureResult.IsSensorTempComNotExec;
            return ret;
        }

        /// <summary>
        /// Get Operation Preset.
        /// </summary>
        /// <returns>Operation Preset</returns>
        public OperationPresetResult GetOperationPreset()
        {
            var subCommand = new byte[] { 0x03, 0x07 };
            var dataBytes = Encoding.ASCII.GetBytes("01");
            return OperationPresetResult.Create(SendReceive(FxCommandCode.GET, subCommand, dataBytes));
        }

        public StatusResult PutOperationPreset(string presetNum)
        {
            var subCommand = new byte[] { 0x03, 0x07 };
            // The preset is left-padded to two characters after "01": "5" is sent as "0105" and
            // "12" as "0112"; a longer value is not cut.
            var dataBytes = Encoding.ASCII.GetBytes("01" + presetNum.PadLeft(2, '0'));
            return StatusResult.Create(SendReceive(FxCommandCode.PUT, subCommand, dataBytes));
        }

        /// <summary>
        /// Get File.
        /// </summary>
        /// <param name="fileType">File type.</param>
        /// <returns>File result.</returns>
        public FileResult GetFile(FileTypeCode fileType)
        {
            var subCommand = new byte[] { 0x04, 0x01 };
            // The data is the enum member's name in ASCII, followed by two zero bytes.
            var dataBytes = Encoding.ASCII.GetBytes(fileType.ToString()).Concat(new byte[] { 0x00, 0x00 }).ToArray();
            return FileResult.Create(SendReceive(FxCommandCode.GET, subCommand, dataBytes));
        }

        /// <summary>
        /// The body is the file type name, a 0x00 byte, an optional four-byte size and then the
        /// file text. FileResult reads the same big-endian size from the front of a reply.
        /// </summary>
        public StatusResult PutFile(string fileData, FileTypeCode fileType, int fileSize)
        {
            var subCommand = new byte[] { 0x04, 0x01 };
            var prefix = Encoding.ASCII.GetBytes(fileType.ToString());
            var fileBytes = Encoding.ASCII.GetBytes(fileData);

            byte[] body;

            // A fileSize of zero leaves out the size field entirely, so the text follows directly
            // after the 0x00 byte.
            if(fileSize != 0)
            {
                // BitConverter gives host byte order, and reversing on little-endian hosts puts
                // the most significant byte first: 300 becomes 00 00 01 2C.
                var bsize = BitConverter.GetBytes(fileSize);
                if(BitConverter.IsLittleEndian)
                {
                    Array.Reverse(bsize);
                }

                body = prefix
                    .Concat(new byte[] { 0x00 }).ToArray()
                    .Concat(bsize).ToArray()
                    .Concat(fileBytes).ToArray();
            }
            else
            {
                body = prefix
                    .Concat(new byte[] { 0x00 }).ToArray()
                    .Concat(fileBytes).ToArray();
            }

            return StatusResult.Create(SendReceive(FxCommandCode.PUT, subCommand, body));

        }

        /// <summary>
        /// Get Measurement Temperature.
        /// </summary>
        /// <returns>Measurement Temperature</returns>
        public MeasurementTemperatureResult GetMeasurementTemperature()
        {
            var subCommand = new byte[] { 0x05, 0x01 };
            var dataBytes = new byte[0];
            return MeasurementTemperatureResult.Create(SendReceive(FxCommandCode.GET, subCommand, dataBytes));
        }

        /// <summary>
        /// Get Leak Volt.
        /// </summary>
        /// <returns>Leak Volt</returns>
        public LeakVoltResult GetLeakVolt()
        {
            var subCommand = new byte[] { 0x05, 0x02 };
            var dataBytes = new byte[0];
            return LeakVoltResult.Create(SendReceive(FxCommandCode.GET, subCommand, dataBytes));
        }

        public TipEarthResistanceResult GetTipEarthResistance()
        {
            var subCommand = new byte[] { 0x05, 0x03 };
            var dataBytes = new byte[0];
            return TipEarthResistanceResult.Create(SendReceive(FxCommandCode.GET, subCommand, dataBytes));
        }

        /// <summary>
        /// Get modify.
        /// </summary>
        /// <returns>Modify</returns>
        public ModifyResult GetModify()
        {
            var subCommand = new byte[] { 0x08, 0x00 };
            var dataBytes = new byte[0];
            return ModifyResult.Create(SendReceive(FxCommandCode.GET, subCommand, dataBytes));
        }

        /// <summary>
        /// Get Error Status.
        /// </summary>
        /// <returns>Error Status</returns>
        public ErrorStatusResult GetErrorStatus()
        {
            // Error status is requested with sub-command 0xFF 0xFF and empty data.
            var subCommand = new byte[] { 0xFF, 0xFF };
            var dataBytes = new byte[0];
            return ErrorStatusResult.Create(SendReceive(FxCommandCode.GET, subCommand, dataBytes));
        }

        /// <summary>
        /// The static property is shared across all FxCommunicator instances and can be written
        /// from outside; GetSensorTemperature overwrites it on each call.
        /// </summary>
        public static bool IsSensorComNotExec
        {
            get;
            set;
        }
    }
}
