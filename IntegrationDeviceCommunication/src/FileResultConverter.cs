/*
 * Moves system and channel settings between a device file made of CRLF-terminated key=value lines
 * and ISystemParameter or IChannelParameter objects. Reading joins the file from repeated block
 * requests in FileResultConver, then the Read methods parse each line. They match keys through the
 * parameter's OutPutParameter map, check ranges and assign properties. Writing fetches the current
 * file the same way and strips its 4-character prefix. It overwrites each known value in place
 * with OverwriteSettingFromKey, cuts the text into 128-character blocks and sends them in order
 * through PutFile. The Save variants only rewrite the text and send nothing.
 */
using System;
using IntegrationDeviceCommunication.CodeDefinitions;
using IntegrationDeviceCommunication.Results;
using IntegrationDeviceCommunication.Interface;

namespace IntegrationDeviceCommunication
{
    /// <summary>
    /// Holds no state; every member is static and works only on the arguments passed in.
    /// </summary>
    public class FileResultConverter
    {
        /// <summary>
        /// Characters per block, used both to work out how many blocks to request when reading and
        /// to cut outgoing text into blocks.
        /// </summary>
        private const Int32 BlockSize = 128;
        /// <summary>
        /// Length of the leading part of the joined file text that is not key=value data; it is
        /// subtracted from DataLength when counting blocks and cut off before rewriting.
        /// </summary>
        private const Int32 DataSizeLength = 4;

        /// <summary>
        /// FileResultを連結して文字列を返します
        /// </summary>
        /// <param name="sendCommand"></param>
        /// <param name="code"></param>
        /// <returns></returns>
        public static String FileResultConver(Func<FileTypeCode, FileResult> sendCommand, FileTypeCode code)
        {
	        try
	        {
                // Starts at 1 because the call below already fetches the first block.
                Int32 i = 1;
                var res = sendCommand(code);
                // Integer division: DataLength 300 gives (300 - 4) / 128 + 1 = 3 blocks, 132 gives
                // 2 and 131 gives 1. Values 0 to 3 also give 1, since the negative quotient
                // truncates to 0. Only the first result's DataLength is used.
                Int32 blockCount = (res.DataLength - DataSizeLength) / BlockSize + 1;
                String allDataText = res.DataText;

                // Addressがひとつやればいいだけの場合はそのまま返す
                if (i == blockCount)
	            {
		            return allDataText;
	            }

                // No offset or index is passed, so which block comes back depends entirely on
                // successive calls to sendCommand; texts are appended in call order.
                for(;i < blockCount; ++i)
                {
                    allDataText += sendCommand(code).DataText;
                }
                return allDataText;
	        }
	        catch (Exception e)
	        {
		        throw e;
	        }
        }
        /// <summary>
        /// FileResultを連結してSystemParameterに取り込みます
        /// </summary>
        /// <param name="sendCommand"></param>
        /// <param name="systemParameter"></param>
        public static void FileResultSystemParameterConver(Func<FileTypeCode, FileResult> sendCommand, ISystemParameter systemParameter)
        {
            try
            {
                // Reads with IsTempModeReadable true, so a TempUnit line in the file changes the
                // parameter's unit before the temperatures are converted.
                String allDataText = FileResultConver(sendCommand, FileTypeCode.Sys);

                // SystemParameterを反映します
                ReadSystemParameterFile(systemParameter, allDataText, true);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Systemファイルを変換してSystemParameterの設定を反映します
        /// </summary>
        /// <param name="systemParameter"></param>
        /// <param name="allFileDataText"></param>
        /// <param name="IsTempModeReadable"></param>
        public static void ReadSystemParameterFile(ISystemParameter systemParameter, String allFileDataText, Boolean IsTempModeReadable)
        {
            String[] separatingStrings = { "\r\n" };
            // StringSplitOptions.None keeps empty entries, for example the one after a final CRLF;
            // they are skipped by the two-part check below.
            String[] separatedFileDataText = allFileDataText.Split(separatingStrings, StringSplitOptions.None);
            // Maps property names to the key text used in the file; each branch below looks up its
            // key by property name.
            var convertFileKeys = systemParameter.OutPutParameter;

            // Stay null when the file has no such line; the conversion after the loop still
            // receives them.
            String sleepTempString = null;
            String lowTempAlarmString = null;

            foreach (var oneLineText in separatedFileDataText)
            {
                // A line with no '=' or more than one, such as "A=B=C", does not split into
                // exactly two parts and is ignored.
                String[] oneLineSplitText = oneLineText.Split('=');
                if (oneLineSplitText.Length == 2)
                {
                    // Keys are compared exactly and case-sensitively. A key repeated in the file
                    // is applied again, so the last occurrence wins.
                    if (oneLineSplitText[0] == convertFileKeys["IsSleepEnabled"])
                    {
                        systemParameter.IsSleepEnabled = GetEnabled(oneLineSplitText[1]);
                    }
                    else if (oneLineSplitText[0] == convertFileKeys["SleepActiveTime"])
                    {
                        // データ変換
                        Int32 sleepTime = Int32.Parse(oneLineSplitText[1]);
                        // 範囲チェック
                        if (sleepTime > 0 && sleepTime < 30)
                        {
                            // Only 1 through 29 reach this assignment; 0 and 30 throw. Int32.Parse
                            // above throws FormatException on non-numeric text.
                            systemParameter.SleepActiveTime = sleepTime;
                        }
                        else
                        {
                            // The exception stops parsing, but properties assigned from earlier
                            // lines stay set on systemParameter.
                            throw new Exception();
                        }
                    }
                    else if (oneLineSplitText[0] == convertFileKeys["SleepTemp"])
                    {
                        sleepTempString = oneLineSplitText[1];
                    }
                    else if (oneLineSplitText[0] == convertFileKeys["IsAutoShutOffEnabled"])
                    {
                        systemParameter.IsAutoShutOffEnabled = GetEnabled(oneLineSplitText[1]);
                    }
                    else if (oneLineSplitText[0] == convertFileKeys["AutoShutOffActiveTime"])
                    {
                        // データ変換
                        Int32 autoShutOffTime = Int32.Parse(oneLineSplitText[1]);
                        // 範囲チェック
                        if (autoShutOffTime > 29 && autoShutOffTime < 61)
                        {
                            // Accepts 30 through 60 inclusive; 29 and 61 throw.
                            systemParameter.AutoShutOffActiveTime = autoShutOffTime;
                        }
                        else
                        {
                            throw new Exception();
                        }
                    }
                    else if (oneLineSplitText[0] == convertFileKeys["IsErrorAlarmEnabled"])
                    {
                        systemParameter.IsErrorAlarmEnabled = GetEnabled(oneLineSplitText[1]);
                    }
                    else if (oneLineSplitText[0] == convertFileKeys["IsReadyAlarmEnabled"])
                    {
                        systemParameter.IsReadyAlarmEnabled = GetEnabled(oneLineSplitText[1]);
                    }
                    else if (oneLineSplitText[0] == convertFileKeys["LowTempAlarm"])
                    {
                        lowTempAlarmString = oneLineSplitText[1];
                    }
                    else if (oneLineSplitText[0] == convertFileKeys["PasswordLock"])
                    {
                        // Enum.Parse is case-sensitive here and throws ArgumentException for an
                        // unknown name; it also accepts a numeric string.
                        systemParameter.PasswordLock = (LockStatus)Enum.Parse(typeof(LockStatus), oneLineSplitText[1]);
                    }
                    else if (oneLineSplitText[0] == convertFileKeys["OffsetLockOnPartialLock"])
                    {
                        systemParameter.OffsetLockOnPartialLock = GetEnabled(oneLineSplitText[1]);
                    }
                    else if (oneLineSplitText[0] == convertFileKeys["PresetSelectLockOnPartialLock"])
                    {
                        systemParameter.PresetSelectLockOnPartialLock = GetEnabled(oneLineSplitText[1]);
                    }
                    else if (oneLineSplitText[0] == convertFileKeys["TempSetLockOnPartialLock"])
                    {
                        systemParameter.TempSetLockOnPartialLock = GetEnabled(oneLineSplitText[1]);
                    }
                    else if (oneLineSplitText[0] == convertFileKeys["Password"])
                    {
                        // Accepts "---" or three characters from A to F; anything else throws.
                        if (CheckPasswordString(oneLineSplitText[1]))
                        {
                            systemParameter.Password = oneLineSplitText[1];
                        }
                        else
                        {
                            throw new Exception();
                        }
                    }
                    else if (oneLineSplitText[0] == convertFileKeys["TempUnit"])
                    {
                        // When false, the TempUnit line is ignored and the unit already on
                        // systemParameter drives the temperature conversions below.
                        if (IsTempModeReadable)
                        {
                            systemParameter.TempUnit = (TempUnit)Enum.Parse(typeof(TempUnit), oneLineSplitText[1]);
                        }
                    }
                }
            }

            // 温度に関する文字列はここで変換します(単位が確定していないとだめなので)
            // SleepTemp
            Int32 sleepTemp = GetTemperatureValue(sleepTempString, systemParameter.TempUnit);
            // 範囲チェック
            if (sleepTemp >= systemParameter.SleepTempMin && sleepTemp <= systemParameter.SleepTempMax)
            {
                // Bounds here are inclusive, unlike the exclusive comparisons used for the two
                // time values.
                systemParameter.SleepTemp = sleepTemp;
            }
            else
            {
                // Thrown after the loop, so every non-temperature setting from the file has
                // already been applied.
                throw new Exception();
            }
            // LowTempAlarm
            Int32 lowTemp = GetTemperatureValue(lowTempAlarmString, systemParameter.TempUnit);
            // 範囲チェック
            if (lowTemp >= systemParameter.LowTempAlarmMin && lowTemp <= systemParameter.LowTempAlarmMax)
            {
                // Uses the same unit as SleepTemp, namely the one in effect once the whole file
                // has been scanned.
                systemParameter.LowTempAlarm = lowTemp;
            }
            else
            {
                throw new Exception();
            }
        }
        /// <summary>
        /// 温度単位も含めてSystemParameterの設定を反映したシステムファイルを送信します
        /// </summary>
        /// <param name="com"></param>
        /// <param name="systemParameter"></param>
        public static void PutSystemParameterFileForTempmode(IFxCommunicator com, ISystemParameter systemParameter)
        {
            try
            {
                // Systemファイルを取得し送信可能なファイルに変換
                String allFileDataText = FileResultConver(com.GetFile, FileTypeCode.Sys);
                // Cuts off the 4-character prefix so only key=value text is rewritten and re-sent;
                // Substring throws if the joined text is shorter than 4 characters.
                allFileDataText = allFileDataText.Substring(DataSizeLength);

                // 温度単位も含めてSystemParameterを反映した文字列を返す
                String writeString = WriteSystemParameterFile(systemParameter, allFileDataText, true);

                // 送信単位に分割
                Int32 dataLength = writeString.Length;
                // A 300-character string gives 300 / 128 + 1 = 3 blocks of 128, 128 and 44
                // characters. An exact multiple such as 256 also gives 3, the last being the empty
                // string that Substring(256) returns.
                Int32 blockCount = writeString.Length / BlockSize + 1;
                String oneSendData = null;
                var sendDataList = new System.Collections.Generic.List<String>();
                for (Int32 i = 0; i < blockCount; i++)
                {
                    // The last block takes whatever remains, so it can be shorter than BlockSize.
                    if (i + 1 == blockCount)
                    {
                        // 最後のデータだけサイズが違うので、分岐させる
                        oneSendData = writeString.Substring(BlockSize * i);
                    }
                    else
                    {
                        oneSendData = writeString.Substring(BlockSize * i, BlockSize);
                    }
                    sendDataList.Add(oneSendData);
                }
                // 送信
                foreach (var item in sendDataList)
                {
                    // The total character count of writeString goes with the first block only;
                    // later blocks pass 0. PutFile receives no offset, so blocks must go out in
                    // list order.
                    com.PutFile(item, FileTypeCode.Sys, dataLength);
                    // 0にして連結処理をする。
                    dataLength = 0;
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// SystemParameterの設定を反映したシステムファイルを送信します
        /// </summary>
        /// <param name="com"></param>
        /// <param name="systemParameter"></param>
        public static void PutSystemParameterFile(IFxCommunicator com, ISystemParameter systemParameter)
        {
	        try
	        {
                // Systemファイルを取得し送信可能なファイルに変換
                String allFileDataText = FileResultConver(com.GetFile, FileTypeCode.Sys);
                // Same prefix removal as the temperature-mode variant; what follows differs only
                // in passing false, which leaves the TempUnit line as fetched.
                allFileDataText = allFileDataText.Substring(DataSizeLength);

                // SystemParameterを反映した文字列を返す
                String writeString = WriteSystemParameterFile(systemParameter, allFileDataText, false);

                // 送信単位に分割
                Int32 dataLength = writeString.Length;
                // Same block count as above, for example 130 characters gives 2 blocks of 128 and
                // 2.
                Int32 blockCount = writeString.Length / BlockSize + 1;
                String oneSendData = null;
                var sendDataList = new System.Collections.Generic.List<String>();
                for (Int32 i = 0; i < blockCount; i++)
                {
                    if (i + 1 == blockCount)
                    {
                        // 最後のデータだけサイズが違うので、分岐させる
                        oneSendData = writeString.Substring(BlockSize * i);
                    }
                    else
                    {
                        oneSendData = writeString.Substring(BlockSize * i, BlockSize);
                    }
                    sendDataList.Add(oneSendData);
                }
                // 送信
                foreach (var item in sendDataList)
                {
                    // Sends with the Sys file code; the first call carries the full length and
                    // later calls carry 0.
                    com.PutFile(item, FileTypeCode.Sys, dataLength);
                    // 0にして連結処理をする。
                    dataLength = 0;
                }
	        }
	        catch (Exception e)
	        {
		        throw e;
	        }
        }

        /// <summary>
        /// 文字列を読み込みシステマチック機器に送信可能な文字列に変更します。
        /// </summary>
        /// <param name="systemParameter"></param>
        /// <param name="fileData"></param>
        /// <param name="IsTempModeWriteable"></param>
        public static String WriteSystemParameterFile(ISystemParameter systemParameter, String fileData, Boolean IsTempModeWriteable)
        {
            // Each setting is written by finding its key in fileData and replacing the value after
            // '='. Lines the code does not name pass through unchanged.
            String key = String.Empty;
            String value = String.Empty;
            String variableName = String.Empty;

            var convertFileKeys = systemParameter.OutPutParameter;
            // Read once, so every temperature below is formatted in the parameter's current unit.
            var tempUnit = systemParameter.TempUnit;

            key = convertFileKeys["IsSleepEnabled"];
            value = GetEnabledString(systemParameter.IsSleepEnabled);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = convertFileKeys["SleepActiveTime"];
            // Padded to two digits, for example 5 becomes "05" and 29 stays "29";
            // AutoShutOffActiveTime below is written without padding.
            value = systemParameter.SleepActiveTime.ToString().PadLeft(2, '0');
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = convertFileKeys["SleepTemp"];
            value = TemperatureConverter.GetTemperatureString(systemParameter.SleepTemp, tempUnit);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = convertFileKeys["IsAutoShutOffEnabled"];
            value = GetEnabledString(systemParameter.IsAutoShutOffEnabled);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = convertFileKeys["AutoShutOffActiveTime"];
            value = systemParameter.AutoShutOffActiveTime.ToString();
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = convertFileKeys["IsErrorAlarmEnabled"];
            value = GetEnabledString(systemParameter.IsErrorAlarmEnabled);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = convertFileKeys["IsReadyAlarmEnabled"];
            value = GetEnabledString(systemParameter.IsReadyAlarmEnabled);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = convertFileKeys["LowTempAlarm"];
            value = TemperatureConverter.GetTemperatureString(systemParameter.LowTempAlarm, tempUnit);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = convertFileKeys["PasswordLock"];
            // Writes the enum name, the same form Enum.Parse accepts when the file is read back.
            value = systemParameter.PasswordLock.ToString();
            fileData = OverwriteSettingFromKey(fileData, key, value);

            // The name is passed so that GetEnabledString writes Lock/Unlock for these three
            // partial-lock settings instead of ON/OFF.
            variableName = "OffsetLockOnPartialLock";
            key = convertFileKeys[variableName];
            value = GetEnabledString(systemParameter.OffsetLockOnPartialLock, variableName);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            variableName = "PresetSelectLockOnPartialLock";
            key = convertFileKeys[variableName];
            value = GetEnabledString(systemParameter.PresetSelectLockOnPartialLock, variableName);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            variableName = "TempSetLockOnPartialLock";
            key = convertFileKeys[variableName];
            value = GetEnabledString(systemParameter.TempSetLockOnPartialLock, variableName);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = convertFileKeys["Password"];
            // Written exactly as stored on the parameter; the A to F check applies only when
            // reading.
            value = systemParameter.Password;
            fileData = OverwriteSettingFromKey(fileData, key, value);

            // Only this flag decides whether the unit line is rewritten; temperatures above are
            // formatted in that unit either way.
            if (IsTempModeWriteable)
            {
                key = convertFileKeys["TempUnit"];
                value = systemParameter.TempUnit.ToString();
                fileData = OverwriteSettingFromKey(fileData, key, value);
            }

            return fileData;
        }

        /// <summary>
        /// SystemParameterの設定を保存用の文字列に反映します(温度単位は書き換えません)
        /// </summary>
        /// <param name="systemParameter"></param>
        /// <param name="fileData"></param>
        public static String WriteSystemParameterSaveFile(ISystemParameter systemParameter, String fileData)
        {
            // Rewrites the same settings in the same order as WriteSystemParameterFile with its
            // flag false, so the TempUnit line is always left as given.
            String key = String.Empty;
            String value = String.Empty;
            String variableName = String.Empty;

            var convertFileKeys = systemParameter.OutPutParameter;
            var tempUnit = systemParameter.TempUnit;

            key = convertFileKeys["IsSleepEnabled"];
            value = GetEnabledString(systemParameter.IsSleepEnabled);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = convertFileKeys["SleepActiveTime"];
            value = systemParameter.SleepActiveTime.ToString().PadLeft(2, '0');
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = convertFileKeys["SleepTemp"];
            value = TemperatureConverter.GetTemperatureString(systemParameter.SleepTemp, tempUnit);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = convertFileKeys["IsAutoShutOffEnabled"];
            value = GetEnabledString(systemParameter.IsAutoShutOffEnabled);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = convertFileKeys["AutoShutOffActiveTime"];
            value = systemParameter.AutoShutOffActiveTime.ToString();
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = convertFileKeys["IsErrorAlarmEnabled"];
            value = GetEnabledString(systemParameter.IsErrorAlarmEnabled);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = convertFileKeys["IsReadyAlarmEnabled"];
            value = GetEnabledString(systemParameter.IsReadyAlarmEnabled);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = convertFileKeys["LowTempAlarm"];
            value = TemperatureConverter.GetTemperatureString(systemParameter.LowTempAlarm, tempUnit);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = convertFileKeys["PasswordLock"];
            value = systemParameter.PasswordLock.ToString();
            fileData = OverwriteSettingFromKey(fileData, key, value);

            variableName = "OffsetLockOnPartialLock";
            key = convertFileKeys[variableName];
            value = GetEnabledString(systemParameter.OffsetLockOnPartialLock, variableName);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            variableName = "PresetSelectLockOnPartialLock";
            key = convertFileKeys[variableName];
            value = GetEnabledString(systemParameter.PresetSelectLockOnPartialLock, variableName);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            variableName = "TempSetLockOnPartialLock";
            key = convertFileKeys[variableName];
            value = GetEnabledString(systemParameter.TempSetLockOnPartialLock, variableName);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = convertFileKeys["Password"];
            value = systemParameter.Password;
            fileData = OverwriteSettingFromKey(fileData, key, value);

            return fileData;
        }

        #region ChannelParamete 系

        /// <summary>
        /// FileResultを連結してChannelParameterに取り込みます
        /// </summary>
        /// <param name="sendCommand"></param>
        /// <param name="channelParameter"></param>
        /// <param name="tempUnit"></param>
        public static void FileResultChannelParameterConver(Func<FileTypeCode, FileResult> sendCommand, IChannelParameter channelParameter, TempUnit tempUnit)
        {
            try
            {
                // Unlike the system read, the unit is not taken from the file; the caller's
                // tempUnit is used for every temperature on the channel file.
                String allDataText = FileResultConver(sendCommand, FileTypeCode.Chn);

                // ChannelParameterを反映します
                ReadChannelParameterFile(channelParameter, allDataText, tempUnit);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// ChannelParameterの設定を反映したチャンネルファイルを送信します
        /// </summary>
        /// <param name="com"></param>
        /// <param name="channelParameter"></param>
        public static void PutChannelParameterFile(IFxCommunicator com, IChannelParameter channelParameter)
        {
	        try
	        {
                // Chnファイルを取得し送信可能なファイルに変換
                String allFileDataText = FileResultConver(com.GetFile, FileTypeCode.Chn);
                // Cuts the same 4-character prefix as the system variants before the channel
                // settings are overwritten.
                allFileDataText = allFileDataText.Substring(DataSizeLength);

                // ChannelParameterを反映した文字列を返す
                String writeString = WriteChannelParameterFile(channelParameter, allFileDataText);

                // 送信単位に分割
                Int32 dataLength = writeString.Length;
                // For example, 200 characters gives 200 / 128 + 1 = 2 blocks, of 128 and 72
                // characters.
                Int32 blockCount = writeString.Length / BlockSize + 1;
                String oneSendData = null;
                var sendDataList = new System.Collections.Generic.List<String>();
                for (Int32 i = 0; i < blockCount; i++)
                {
                    if (i + 1 == blockCount)
                    {
                        // 最後のデータだけサイズが違うので、分岐させる
                        oneSendData = writeString.Substring(BlockSize * i);
                    }
                    else
                    {
                        oneSendData = writeString.Substring(BlockSize * i, BlockSize);
                    }
                    sendDataList.Add(oneSendData);
                }
                // 送信
                foreach (var item in sendDataList)
                {
                    // Sent with the Chn file code; only the first block carries the total length.
                    com.PutFile(item, FileTypeCode.Chn, dataLength);
                    // 0にして連結処理をする。
                    dataLength = 0;
                }
	        }
	        catch (Exception e)
	        {
		        throw e;
	        }
        }
        /// <summary>
        /// Chnファイルを変換してChannelParameterの設定を反映します
        /// </summary>
        /// <param name="channelParameter"></param>
        /// <param name="allFileDataText"></param>
        /// <param name="tempUnit"></param>
        public static void ReadChannelParameterFile(IChannelParameter channelParameter, String allFileDataText, TempUnit tempUnit)
        {
            String[] separatingStrings = { "\r\n" };
            // Splits the channel file into lines the same way as the system file; empty entries
            // fail the two-part check.
            String[] separatedFileDataText = allFileDataText.Split(separatingStrings, StringSplitOptions.None);
            var convertFileKeys = channelParameter.OutPutParameter;

            foreach (var oneLineText in separatedFileDataText)
            {
                // As with the system file, lines that do not split into exactly one key and one
                // value are ignored.
                String[] oneLineSplitText = oneLineText.Split('=');
                if (oneLineSplitText.Length == 2)
                {
                    if (oneLineSplitText[0] == convertFileKeys["SettingTemp"])
                    {
                        // 文字列解析
                        Int32 settingTemp = GetTemperatureValue(oneLineSplitText[1], tempUnit);

                        // 範囲チェック
                        if (channelParameter.SettingTempMax < settingTemp || channelParameter.SettingTempMin > settingTemp)
                        {
                            // Min and max are inclusive; a value outside them throws, leaving
                            // settings from earlier lines applied.
                            throw new Exception();
                        }

                        // 変化があったらプリセットは解除です。
                        if (channelParameter.SettingTemp != settingTemp)
                        {
                            // Depends on line order: if the OperatePreset line came earlier and
                            // SettingTemp then changes, the preset read from the file is reset to
                            // 0; if it comes later, the file's preset value stands.
                            channelParameter.OperatePreset = 0;
                        }

                        // 値を代入
                        channelParameter.SettingTemp = settingTemp;
                    }
                    else if (oneLineSplitText[0] == convertFileKeys["TempOffset"])
                    {
                        // 文字列解析
                        Int32 tempOffset = GetTemperatureValue(oneLineSplitText[1], tempUnit);

                        // 範囲チェック
                        if (channelParameter.TempOffsetMax < tempOffset || channelParameter.TempOffsetMin > tempOffset)
                        {
                            // Offsets are converted by the same temperature routine and checked
                            // against their own TempOffsetMin and TempOffsetMax.
                            throw new Exception();
                        }

                        // 値を代入
                        channelParameter.TempOffset = tempOffset;
                    }
                    else if (oneLineSplitText[0] == convertFileKeys["Preset1"])
                    {
                        // 文字列解析
                        Int32 preset1 = GetTemperatureValue(oneLineSplitText[1], tempUnit);

                        // 範囲チェック
                        if (channelParameter.PresetTempMax < preset1 || channelParameter.PresetTempMin > preset1)
                        {
                            // All five presets share PresetTempMin and PresetTempMax.
                            throw new Exception();
                        }

                        // 値を代入
                        channelParameter.Preset1 = preset1;
                    }
                    else if (oneLineSplitText[0] == convertFileKeys["Preset2"])
                    {
                        // 文字列解析
                        Int32 preset2 = GetTemperatureValue(oneLineSplitText[1], tempUnit);

                        // 範囲チェック
                        if (channelParameter.PresetTempMax < preset2 || channelParameter.PresetTempMin > preset2)
                        {
                            throw new Exception();
                        }

                        // 値を代入
                        channelParameter.Preset2 = preset2;
                    }
                    else if (oneLineSplitText[0] == convertFileKeys["Preset3"])
                    {
                        // 文字列解析
                        Int32 preset3 = GetTemperatureValue(oneLineSplitText[1], tempUnit);

                        // 範囲チェック
                        if (channelParameter.PresetTempMax < preset3 || channelParameter.PresetTempMin > preset3)
                        {
                            throw new Exception();
                        }

                        // 値を代入
                        channelParameter.Preset3 = preset3;
                    }
                    else if (oneLineSplitText[0] == convertFileKeys["Preset4"])
                    {
                        // 文字列解析
                        Int32 preset4 = GetTemperatureValue(oneLineSplitText[1], tempUnit);

                        // 範囲チェック
                        if (channelParameter.PresetTempMax < preset4 || channelParameter.PresetTempMin > preset4)
                        {
                            throw new Exception();
                        }

                        // 値を代入
                        channelParameter.Preset4 = preset4;
                    }
                    else if (oneLineSplitText[0] == convertFileKeys["Preset5"])
                    {
                        // 文字列解析
                        Int32 preset5 = GetTemperatureValue(oneLineSplitText[1], tempUnit);

                        // 範囲チェック
                        if (channelParameter.PresetTempMax < preset5 || channelParameter.PresetTempMin > preset5)
                        {
                            throw new Exception();
                        }

                        // 値を代入
                        channelParameter.Preset5 = preset5;
                    }
                    else if (oneLineSplitText[0] == convertFileKeys["OperatePreset"])
                    {
                        // データ変換
                        Int32 operatePreset = Int32.Parse(oneLineSplitText[1]);
                        // 範囲チェック
                        if (5 < operatePreset || 0 > operatePreset)
                        {
                            // Accepts 0 through 5, where 0 is the value the SettingTemp branch
                            // writes when a change clears the preset.
                            throw new Exception();
                        }
                        // プリセットの番号を反映
                        channelParameter.OperatePreset = operatePreset;
                    }
                    else if (oneLineSplitText[0] == convertFileKeys["IsPreset1Enabled"])
                    {
                        // ON and Lock give true, OFF and Unlock false; any other text throws.
                        channelParameter.IsPreset1Enabled = GetEnabled(oneLineSplitText[1]);
                    }
                    else if (oneLineSplitText[0] == convertFileKeys["IsPreset2Enabled"])
                    {
                        channelParameter.IsPreset2Enabled = GetEnabled(oneLineSplitText[1]);
                    }
                    else if (oneLineSplitText[0] == convertFileKeys["IsPreset3Enabled"])
                    {
                        channelParameter.IsPreset3Enabled = GetEnabled(oneLineSplitText[1]);
                    }
                    else if (oneLineSplitText[0] == convertFileKeys["IsPreset4Enabled"])
                    {
                        channelParameter.IsPreset4Enabled = GetEnabled(oneLineSplitText[1]);
                    }
                    else if (oneLineSplitText[0] == convertFileKeys["IsPreset5Enabled"])
                    {
                        channelParameter.IsPreset5Enabled = GetEnabled(oneLineSplitText[1]);
                    }
                }
            }
        }
        /// <summary>
        /// 文字列を読み込みシステマチック機器に送信可能な文字列に変更します。
        /// </summary>
        /// <param name="channelParameter"></param>
        /// <param name="fileData"></param>
        public static String WriteChannelParameterFile(IChannelParameter channelParameter, String fileData)
        {
            String key = String.Empty;
            String value = String.Empty;
            var convertFileKeys = channelParameter.OutPutParameter;
            // Formats with the parameter's own TempUnit, whereas ReadChannelParameterFile used the
            // unit passed by its caller.
            var tempUnit = channelParameter.TempUnit;

            key = convertFileKeys["SettingTemp"];
            value = TemperatureConverter.GetTemperatureString(channelParameter.SettingTemp, tempUnit);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = convertFileKeys["TempOffset"];
            // The offset uses GetOffsetTemperatureString rather than the routine used for absolute
            // temperatures.
            value = TemperatureConverter.GetOffsetTemperatureString(channelParameter.TempOffset, tempUnit);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = convertFileKeys["Preset1"];
            value = TemperatureConverter.GetTemperatureString(channelParameter.Preset1, tempUnit);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = convertFileKeys["Preset2"];
            value = TemperatureConverter.GetTemperatureString(channelParameter.Preset2, tempUnit);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = convertFileKeys["Preset3"];
            value = TemperatureConverter.GetTemperatureString(channelParameter.Preset3, tempUnit);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = convertFileKeys["Preset4"];
            value = TemperatureConverter.GetTemperatureString(channelParameter.Preset4, tempUnit);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = convertFileKeys["Preset5"];
            value = TemperatureConverter.GetTemperatureString(channelParameter.Preset5, tempUnit);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = convertFileKeys["OperatePreset"];
            // Padded to two digits, so preset 3 is written as "03".
            value = channelParameter.OperatePreset.ToString().PadLeft(2, '0');
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = convertFileKeys["IsPreset1Enabled"];
            value = GetEnabledString(channelParameter.IsPreset1Enabled);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = convertFileKeys["IsPreset2Enabled"];
            value = GetEnabledString(channelParameter.IsPreset2Enabled);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = convertFileKeys["IsPreset3Enabled"];
            value = GetEnabledString(channelParameter.IsPreset3Enabled);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = convertFileKeys["IsPreset4Enabled"];
            value = GetEnabledString(channelParameter.IsPreset4Enabled);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = convertFileKeys["IsPreset5Enabled"];
            value = GetEnabledString(channelParameter.IsPreset5Enabled);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            return fileData;
        }
        /// <summary>
        /// ChannelParameterの設定を保存用の文字列に反映します(プリセット番号は書き換えません)
        /// </summary>
        /// <param name="channelParameter"></param>
        /// <param name="fileData"></param>
        public static String WriteChannelParameterSaveFile(IChannelParameter channelParameter, String fileData)
        {
            // Same as WriteChannelParameterFile except that the OperatePreset line is left as
            // given.
            String key = String.Empty;
            String value = String.Empty;
            var convertFileKeys = channelParameter.OutPutParameter;
            var tempUnit = channelParameter.TempUnit;

            key = convertFileKeys["SettingTemp"];
            value = TemperatureConverter.GetTemperatureString(channelParameter.SettingTemp, tempUnit);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = convertFileKeys["TempOffset"];
            value = TemperatureConverter.GetOffsetTemperatureString(channelParameter.TempOffset, tempUnit);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = convertFileKeys["Preset1"];
            value = TemperatureConverter.GetTemperatureString(channelParameter.Preset1, tempUnit);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = convertFileKeys["Preset2"];
            value = TemperatureConverter.GetTemperatureString(channelParameter.Preset2, tempUnit);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = convertFileKeys["Preset3"];
            value = TemperatureConverter.GetTemperatureString(channelParameter.Preset3, tempUnit);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = convertFileKeys["Preset4"];
            value = TemperatureConverter.GetTemperatureString(channelParameter.Preset4, tempUnit);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = convertFileKeys["Preset5"];
            value = TemperatureConverter.GetTemperatureString(channelParameter.Preset5, tempUnit);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = convertFileKeys["IsPreset1Enabled"];
            value = GetEnabledString(channelParameter.IsPreset1Enabled);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = convertFileKeys["IsPreset2Enabled"];
            value = GetEnabledString(channelParameter.IsPreset2Enabled);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = convertFileKeys["IsPreset3Enabled"];
            value = GetEnabledString(channelParameter.IsPreset3Enabled);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = convertFileKeys["IsPreset4Enabled"];
            value = GetEnabledString(channelParameter.IsPreset4Enabled);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = convertFileKeys["IsPreset5Enabled"];
            value = GetEnabledString(channelParameter.IsPreset5Enabled);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            return fileData;
        }
        #endregion

        /// <summary>
        /// 文字列を挿入したい要素の文字列と置き換えるメソッド
        /// </summary>
        /// <param name="fileData"></param>
        /// <param name="key"></param>
        /// <param name="overwriteStr"></param>
        /// <returns></returns>
        private static String OverwriteSettingFromKey(String fileData, String key, String overwriteStr)
        {
            // Matching "key=" rather than the bare key stops a key from matching a longer key that
            // begins with the same text. The first occurrence in fileData is the one replaced.
            key += "=";
            Int32 valueIndex = key.Length + fileData.IndexOf(key);
            // Value length runs up to the next CRLF. For "A=1\r\nB=22\r\n" and key "B", valueIndex
            // is 5 + 2 = 7 and the length is 2, so "22" is replaced. A value with no CRLF after it
            // gives -1, and Remove throws.
            Int32 valueLength = fileData.Substring(valueIndex).IndexOf("\r\n");
            // 数値を文字列で変更
            fileData = fileData.Remove(valueIndex, valueLength);
            // Because the value is removed and inserted, replacement text of any length fits and
            // the rest of the file shifts accordingly.
            return fileData.Insert(valueIndex, overwriteStr);
        }

        /// <summary>
        /// 温度表記の文字列を0.1のスケールの数値に変換します
        /// </summary>
        /// <param name="stringValue"></param>
        /// <param name="tempUnit"></param>
        /// <returns></returns>
        private static Int32 GetTemperatureValue(String stringValue, TempUnit tempUnit)
        {
            return TemperatureConverter.GetTemperatureInt(stringValue, tempUnit);
        }

        /// <summary>
        /// ON/OFF、Lock/Unlockの文字列を真偽値に変換します
        /// </summary>
        /// <param name="stringValue"></param>
        /// <returns></returns>
        private static Boolean GetEnabled(String stringValue)
        {
            // Comparison is exact and case-sensitive, so "on" or "lock" throws.
            switch (stringValue)
            {
                case "ON":
                case "Lock":
                    return true;
                case "OFF":
                case "Unlock":
                    return false;
                default:
                    throw new Exception();
            }
        }

        /// <summary>
        /// 真偽値をON/OFFの文字列に変換します
        /// </summary>
        /// <param name="enabled"></param>
        /// <returns></returns>
        private static String GetEnabledString(Boolean enabled)
        {
            // A null name selects the ON/OFF form.
            return GetEnabledString(enabled, null);
        }

        /// <summary>
        /// 真偽値を文字列に変換します(部分ロックの項目はLock/Unlockになります)
        /// </summary>
        /// <param name="enabled"></param>
        /// <param name="variableName"></param>
        /// <returns></returns>
        private static String GetEnabledString(Boolean enabled, String variableName)
        {
            // Only these three exact names get Lock/Unlock; any other name, including null, gets
            // ON/OFF.
            String name = variableName ?? "";
            if (name == "OffsetLockOnPartialLock" || name == "PresetSelectLockOnPartialLock" || name == "TempSetLockOnPartialLock")
            {
                return enabled ? "Lock" : "Unlock";
            }
            return enabled ? "ON" : "OFF";
        }

        /// <summary>
        /// パスワード文字列が3文字のA～Fか"---"であるかを確認します
        /// </summary>
        /// <param name="checkstr"></param>
        /// <returns></returns>
        private static Boolean CheckPasswordString(String checkstr)
        {
            // Checked first, so "---" and every accepted password are exactly three characters
            // long.
            if (checkstr.Length != 3)
            {
                return false;
            }
            if (checkstr == "---")
            {
                return true;
            }
            for (Int32 i = 0; i < 3; i++)
            {
                String oneChar = checkstr.Substring(i, 1);
                // Each character must be an uppercase A to F: "FAB" passes, while "ab1" or "--A"
                // fail.
                if (oneChar != "A" && oneChar != "B" && oneChar != "C" && oneChar != "D" && oneChar != "E" && oneChar != "F")
                {
                    return false;
                }
            }
            return true;
        }
    }
}
