/*
 * Moves device settings between key=value text and ISystemParameter or IChannelParameter objects,
 * covering the system (Sys) file and the channel (Chn) file. Reading fetches the whole file with
 * GetFileAllText and splits it on CRLF and then on '='. Each key is matched against the text held
 * in the object's OutPutParameter dictionary, values are range-checked, and a plain Exception is
 * thrown on any value that is out of range or not recognised. Full saves fetch the current text,
 * drop its first four characters, splice new values in place with OverwriteSettingFromKey and send
 * the result back. Partial saves keep only the text up to the first CRLF, append a few key=value
 * lines and send that. Temperatures go through TemperatureConverter in the unit given to each
 * call, so reads and writes must agree on the unit to round-trip.
 */
using System;
using System.Collections.Generic;
using FX972_DeviceCommunication.Interface;
using FX972_DeviceCommunication.CodeDefinitions;

namespace FX972_DeviceCommunication
{
    /// <summary>
    /// Holds no state and has only static methods, so each call works only on the adapter and
    /// parameter object passed in. The read methods fill the object from the device text. The write
    /// methods fill the text from the object, and the Put methods send it back through the adapter.
    /// </summary>
    public class FileResultConverter
    {
        #region "AllFileReadMethod.sys"

        /// <summary>
        /// SYSTEM_PARAMETER情報の取得
        /// </summary>
        /// <param name="com"></param>
        /// <param name="systemParameter"></param>
        public static void FileResultSystemParameterConver(IFxCommunicatorAdapter com, ISystemParameter systemParameter)
        {
            // Fetches the whole Sys file and parses it with temperature-unit reading turned on.
            // Any failure in the fetch or in the parse, including the range checks, reaches the
            // caller through the catch below.
            try
            {
                // Unlike the save methods, this passes the fetched text whole. Any leading
                // characters stay on the first line and take part in that line's key comparison.
                var allFileDataText = com.GetFileAllText(FileTypeCode.Sys);
                // Passing true lets a TempUnit line in the file replace systemParameter.TempUnit.
                // That unit is then used to convert LowTempAlarm after the loop.
                ReadSystemParameterFile(systemParameter, allFileDataText, true);
            }
            catch (Exception ex)
            {
                // Rethrows whatever the adapter or parser raised; nothing is caught and swallowed
                // here.
                throw ex;
            }
        }

        /// <summary>
        /// SystemParameterファイル読出し
        /// </summary>
        /// <param name="systemParameter"></param>
        /// <param name="allFileDataText"></param>
        public static void ReadSystemParameterFile(ISystemParameter systemParameter, string allFileDataText, bool IsTempModeReadable)
        {

            // Only CRLF counts as a line break. Text that uses bare LF comes through as one long
            // line, which holds several '=' signs and is then skipped, so no property is set from
            // it.
            var lineSeparators = new[] { "\r\n" };
            // StringSplitOptions.None keeps empty entries, so a trailing CRLF produces a final
            // empty line. Splitting that on '=' gives one part, and the line is skipped.
            var fileLines = allFileDataText.Split(lineSeparators, StringSplitOptions.None);
            // Maps property names such as "IsSleepEnabled" to the key text used in the file. The
            // Dictionary indexer throws KeyNotFoundException if a name looked up below is missing
            // from it.
            var outPutParameter = systemParameter.OutPutParameter;
            // Held as raw text until the loop ends, so the conversion can use the final TempUnit
            // whether the TempUnit line comes before or after LowTempAlarm.
            string lowTempAlarmString = null;

            // Lines are applied in file order, so if a key appears twice, the later line's value
            // overwrites the earlier one.
            foreach (var lineData in fileLines)
            {
                // Key = Value の形式で分割
                var keyValue = lineData.Split('=');

                // Keeps only lines with exactly one '='. For example, "K=V" splits into two parts
                // and is kept, "K=V=W" splits into three and is skipped, and a line without '='
                // gives one part. Keys that match no branch below are also ignored. No exception
                // is raised in either case.
                if (keyValue.Length == 2)
                {
                    // Keys are compared with exact, case-sensitive string equality and no
                    // trimming. A line such as "Key = Value", with spaces, matches only if the
                    // dictionary text includes those spaces.
                    if (keyValue[0] == outPutParameter["IsSleepEnabled"])
                    {
                        // GetEnabled maps ON and Lock to true and OFF and Unlock to false, and
                        // throws on anything else, including lowercase forms.
                        systemParameter.IsSleepEnabled = GetEnabled(keyValue[1]);
                    }
                    else if (keyValue[0] == outPutParameter["IsAutoShutOffEnabled"])
                    {
                        systemParameter.IsAutoShutOffEnabled = GetEnabled(keyValue[1]);
                    }
                    else if (keyValue[0] == outPutParameter["AutoShutOffActiveTime"])
                    {
                        // int.Parse throws on anything that is not an integer.
                        var time = int.Parse(keyValue[1]);
                        // Accepts 30 to 60 inclusive. For example, 30 and 60 are stored, while 29
                        // and 61 throw, leaving AutoShutOffActiveTime as it was.
                        if (time > 29 && time < 61)
                            systemParameter.AutoShutOffActiveTime = time;
                        else
                            throw new Exception();
                    }
                    else if (keyValue[0] == outPutParameter["IsErrorAlarmEnabled"])
                    {
                        // Like the other flags, this accepts either the ON/OFF or the Lock/Unlock
                        // wording, because GetEnabled does not tell the keys apart.
                        systemParameter.IsErrorAlarmEnabled = GetEnabled(keyValue[1]);
                    }
                    else if (keyValue[0] == outPutParameter["IsReadyAlarmEnabled"])
                    {
                        systemParameter.IsReadyAlarmEnabled = GetEnabled(keyValue[1]);
                    }
                    else if (keyValue[0] == outPutParameter["LowTempAlarm"])
                    {
                        // Only stored here. Conversion and the range check against LowTempAlarmMin
                        // and LowTempAlarmMax happen once, after the loop.
                        lowTempAlarmString = keyValue[1];
                    }
                    else if (keyValue[0] == outPutParameter["PasswordLock"])
                    {
                        // Enum.Parse is case-sensitive in this overload and also accepts a numeric
                        // string. A name that is not a LockStatus member throws ArgumentException.
                        systemParameter.PasswordLock = (LockStatus)Enum.Parse(typeof(LockStatus), keyValue[1]);
                    }
                    else if (keyValue[0] == outPutParameter["OffsetLockOnPartialLock"])
                    {
                        // This and the next two lock flags are written back as Lock/Unlock by the
                        // save methods. On reading, ON/OFF is accepted here as well.
                        systemParameter.OffsetLockOnPartialLock = GetEnabled(keyValue[1]);
                    }
                    else if (keyValue[0] == outPutParameter["PresetSelectLockOnPartialLock"])
                    {
                        systemParameter.PresetSelectLockOnPartialLock = GetEnabled(keyValue[1]);
                    }
                    else if (keyValue[0] == outPutParameter["TempSetLockOnPartialLock"])
                    {
                        systemParameter.TempSetLockOnPartialLock = GetEnabled(keyValue[1]);
                    }
                    else if (keyValue[0] == outPutParameter["Password"])
                    {
                        // Checked before it is assigned, so a rejected password leaves
                        // systemParameter.Password unchanged and aborts the rest of the parse.
                        var password = keyValue[1];
                        // Valid values are exactly three characters, each from A to F in
                        // uppercase, or the literal "---". For example, "ACF" passes, while "ACG",
                        // "ac" and an empty value fail.
                        if (CheckPasswordString(password))
                        {
                            systemParameter.Password = password;
                        }
                        else
                        {
                            // Thrown for an invalid password. Lines after this one in the file are
                            // not processed.
                            throw new Exception();
                        }
                    }
                    else if (keyValue[0] == outPutParameter["TempUnit"])
                    {
                        // When the flag is false, the TempUnit line is ignored and the object's
                        // current TempUnit stays in force, including for the LowTempAlarm
                        // conversion at the end.
                        if (IsTempModeReadable)
                        {
                            // Parsed by enum member name, the same text that
                            // WriteSystemParameterFile produces with TempUnit.ToString().
                            systemParameter.TempUnit = (TempUnit)Enum.Parse(typeof(TempUnit), keyValue[1]);
                        }                        
                    }
                    else if (keyValue[0] == outPutParameter["ActiveChannel"])
                    {
                        // The value match is case-sensitive. A value other than Ch1, Ch2 or ALL,
                        // such as "all", leaves ActiveChannel and both IsActiveChannel flags
                        // untouched and raises no error.
                        switch (keyValue[1])
                        {
                            case "Ch1":
                                // ActiveChannel keeps a two-digit code. The write methods map
                                // "01", "02" and "00" back to Ch1, Ch2 and ALL.
                                systemParameter.ActiveChannel = "01";
                                // The two booleans are always set together with the code, so they
                                // stay consistent with ActiveChannel after any of the three
                                // matches.
                                systemParameter.IsActiveChannel1 = true;
                                systemParameter.IsActiveChannel2 = false;
                                break;
                            case "Ch2":
                                systemParameter.ActiveChannel = "02";
                                systemParameter.IsActiveChannel1 = false;
                                systemParameter.IsActiveChannel2 = true;
                                break;
                            case "ALL":
                                // "00" stands for the ALL case, so both per-channel flags are set
                                // true.
                                systemParameter.ActiveChannel = "00";
                                systemParameter.IsActiveChannel1 = true;
                                systemParameter.IsActiveChannel2 = true;
                                break;
                        }
                    }
                    else if (keyValue[0] == outPutParameter["AutoChannelChange"])
                    {
                        // Boolean flag parsed by GetEnabled like the others; an unrecognised value
                        // throws.
                        systemParameter.AutoChannelChange = GetEnabled(keyValue[1]);
                    }
                }                
            }

            // Runs once all lines are read, so the unit read from the file applies whatever the
            // line order. If the LowTempAlarm key never appears, lowTempAlarmString is still null
            // when it is passed here.
            var tempValue = GetTemperatureValue(lowTempAlarmString, systemParameter.TempUnit);
            // Both bounds are inclusive and come from the parameter object. For example, with a
            // minimum of 0 and a maximum of 10, the values 0 and 10 are accepted and 11 throws.
            if (tempValue >= systemParameter.LowTempAlarmMin
                &&
                tempValue <= systemParameter.LowTempAlarmMax)
            {
                    // Set only after every line has been read and the value has passed the range
                    // check.
                    systemParameter.LowTempAlarm = tempValue;
            }
            else
            {
                // By the time this throws, the properties assigned inside the loop already hold
                // the new values from the file. They are not restored.
                throw new Exception();
            }
            
        }

        /// <summary>
        /// SYS情報を保存<br/>
        /// 温度単位の設定も含めて保存する
        /// </summary>
        /// <param name="com"></param>
        /// <param name="systemParameter"></param>      
        public static void PutSystemParameterFileForTempmode(IFxCommunicatorAdapter com, ISystemParameter systemParameter)
        {
            // Read-modify-write of the Sys file that also writes TempUnit. The current file is
            // fetched so that keys the write method does not touch keep their existing text.
            try
            {
                var allFileDataText = com.GetFileAllText(FileTypeCode.Sys);
                // Drops the first four characters of the fetched text before editing. Only the
                // remainder is edited and sent back.
                allFileDataText = allFileDataText.Substring(4);
                // True makes WriteSystemParameterFile also replace the TempUnit value, after every
                // other key.
                allFileDataText = WriteSystemParameterFile(systemParameter, allFileDataText, true);

                // Sends the whole edited text with PutFileAllText. The partial Put methods use
                // PutFile with an explicit length instead.
                com.PutFileAllText(allFileDataText, FileTypeCode.Sys);
            }
            catch (Exception ex)
            {
                // Any failure in the fetch, the edit or the send reaches the caller.
                throw ex;
            }
        }

        /// <summary>
        /// SYS情報を保存<br/>
        /// 温度単位の設定以外を保存する
        /// </summary>
        /// <param name="com"></param>
        /// <param name="systemParameter"></param>
        public static void PutSystemParameterFile(IFxCommunicatorAdapter com, ISystemParameter systemParameter)
        {
            // Same read-modify-write as PutSystemParameterFileForTempmode, except that the
            // TempUnit line keeps whatever value the device file already had.
            try
            {
                var allFileDataText = com.GetFileAllText(FileTypeCode.Sys);
                // The same four-character drop as the other save paths, applied before any key is
                // searched for.
                allFileDataText = allFileDataText.Substring(4);
                // False skips the TempUnit key. LowTempAlarm is still formatted in
                // systemParameter.TempUnit, so that unit should match the unit already in the
                // file.
                allFileDataText = WriteSystemParameterFile(systemParameter, allFileDataText, false);
            
                // The edited text replaces the device's Sys file.
                com.PutFileAllText(allFileDataText, FileTypeCode.Sys);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
       
        /// <summary>
        /// SYSParameterファイル書込み
        /// </summary>
        /// <param name="systemParameter"></param>
        /// <param name="fileData"></param>
        /// <param name="IsTempModeWriteable"></param>
        /// <returns></returns>
        public static string WriteSystemParameterFile(ISystemParameter systemParameter, string fileData, bool IsTempModeWriteable)
        {
            // key and value are reused for every setting below. Each block looks up the file key,
            // formats the value and splices it into fileData.
            var key = string.Empty;
            var value = string.Empty;

            // Set only for the three partial-lock flags, so that GetEnabledString writes them as
            // Lock/Unlock instead of ON/OFF.
            var variableName = string.Empty;
            Dictionary<string, string> outPutParameter = systemParameter.OutPutParameter;
            // Captured once. Every temperature below is formatted in the object's current unit,
            // which is also the unit written to the TempUnit line when that line is enabled.
            TempUnit unit = systemParameter.TempUnit;


            // Each OverwriteSettingFromKey call expects the key followed by '=' to already be in
            // fileData, with the value ending at a CRLF. The method edits values; it does not add
            // new lines.
            key = outPutParameter["IsSleepEnabled"];
            value = GetEnabledString(systemParameter.IsSleepEnabled);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["IsAutoShutOffEnabled"];
            value = GetEnabledString(systemParameter.IsAutoShutOffEnabled);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["AutoShutOffActiveTime"];
            // Written without padding. For example, 45 becomes "45", which the reader's int.Parse
            // and 30 to 60 check accept.
            value = systemParameter.AutoShutOffActiveTime.ToString();
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["IsErrorAlarmEnabled"];
            value = GetEnabledString(systemParameter.IsErrorAlarmEnabled);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["IsReadyAlarmEnabled"];
            value = GetEnabledString(systemParameter.IsReadyAlarmEnabled);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["LowTempAlarm"];
            // Formatted in unit, so the reader must parse it in the same TempUnit to get the same
            // integer back.
            value = TemperatureConverter.GetTemperatureString(systemParameter.LowTempAlarm, unit);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["PasswordLock"];
            // The enum member name, which the reader turns back into the value with Enum.Parse.
            value = systemParameter.PasswordLock.ToString();
            fileData = OverwriteSettingFromKey(fileData, key, value);

            variableName = "OffsetLockOnPartialLock";
            key = outPutParameter[variableName];
            // Passing variableName makes this flag, and the two that follow, come out as Lock or
            // Unlock.
            value = GetEnabledString(systemParameter.OffsetLockOnPartialLock, variableName);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            variableName = "PresetSelectLockOnPartialLock";
            key = outPutParameter[variableName];
            value = GetEnabledString(systemParameter.PresetSelectLockOnPartialLock, variableName);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            variableName = "TempSetLockOnPartialLock";
            key = outPutParameter[variableName];
            value = GetEnabledString(systemParameter.TempSetLockOnPartialLock, variableName);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["Password"];
            // Written as stored. CheckPasswordString is applied only when reading.
            value = systemParameter.Password;
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["ActiveChannel"];
            // Reverses the reader's mapping: "00" becomes ALL, "01" becomes Ch1 and "02" becomes
            // Ch2.
            switch (systemParameter.ActiveChannel)
            { 
                case "00":
                    value = "ALL";
                    break;
                case "01":
                    value = "Ch1";
                    break;
                case "02":
                    value = "Ch2";
                    break;
            }
            fileData = OverwriteSettingFromKey(fileData, key, value);           

            key = outPutParameter["AutoChannelChange"];
            value = GetEnabledString(systemParameter.AutoChannelChange);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            // The only difference between the two flag settings. The position in the sequence does
            // not matter, because each key is edited where it already sits in the text.
            if (IsTempModeWriteable)
            {
                key = outPutParameter["TempUnit"];
                value = systemParameter.TempUnit.ToString();
                fileData = OverwriteSettingFromKey(fileData, key, value);
            }

            // Returns the edited text without sending it. The Put methods send it.
            return fileData;
        }
	
        /// <summary>
        /// SYSParameter保存ファイル書込み
        /// </summary>
        /// <param name="systemParameter"></param>
        /// <param name="fileData"></param>       
        /// <returns></returns>
        public static string WriteSystemParameterSaveFile(ISystemParameter systemParameter, string fileData)
        {
            // Makes the same edits in the same order as WriteSystemParameterFile called with
            // IsTempModeWriteable false. The TempUnit line is never touched here.
            var key = string.Empty;
            var value = string.Empty;

            var variableName = string.Empty;
            Dictionary<string, string> outPutParameter = systemParameter.OutPutParameter;
            // As in WriteSystemParameterFile, LowTempAlarm is formatted in the object's own
            // TempUnit.
            TempUnit unit = systemParameter.TempUnit;


            // Each block below is the same lookup, format and splice step as in
            // WriteSystemParameterFile.
            key = outPutParameter["IsSleepEnabled"];
            value = GetEnabledString(systemParameter.IsSleepEnabled);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["IsAutoShutOffEnabled"];
            value = GetEnabledString(systemParameter.IsAutoShutOffEnabled);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["AutoShutOffActiveTime"];
            value = systemParameter.AutoShutOffActiveTime.ToString();
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["IsErrorAlarmEnabled"];
            value = GetEnabledString(systemParameter.IsErrorAlarmEnabled);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["IsReadyAlarmEnabled"];
            value = GetEnabledString(systemParameter.IsReadyAlarmEnabled);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["LowTempAlarm"];
            // Formatted in unit, the same as the non-save writer.
            value = TemperatureConverter.GetTemperatureString(systemParameter.LowTempAlarm, unit);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["PasswordLock"];
            value = systemParameter.PasswordLock.ToString();
            fileData = OverwriteSettingFromKey(fileData, key, value);

            variableName = "OffsetLockOnPartialLock";
            key = outPutParameter[variableName];
            // Written as Lock/Unlock because variableName is passed.
            value = GetEnabledString(systemParameter.OffsetLockOnPartialLock, variableName);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            variableName = "PresetSelectLockOnPartialLock";
            key = outPutParameter[variableName];
            value = GetEnabledString(systemParameter.PresetSelectLockOnPartialLock, variableName);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            variableName = "TempSetLockOnPartialLock";
            key = outPutParameter[variableName];
            value = GetEnabledString(systemParameter.TempSetLockOnPartialLock, variableName);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["Password"];
            value = systemParameter.Password;
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["ActiveChannel"];
            // Same code-to-text mapping as WriteSystemParameterFile.
            switch (systemParameter.ActiveChannel)
            {
                case "00":
                    value = "ALL";
                    break;
                case "01":
                    value = "Ch1";
                    break;
                case "02":
                    value = "Ch2";
                    break;
            }
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["AutoChannelChange"];
            value = GetEnabledString(systemParameter.AutoChannelChange);
            fileData = OverwriteSettingFromKey(fileData, key, value);


            // Returns the edited text to the caller; nothing is sent from this method.
            return fileData;
        }

        public static void PutActiveChannel(IFxCommunicatorAdapter com, ISystemParameter systemParameter)
        {
            // Sends a reduced Sys file made of the first line plus one ActiveChannel line, rather
            // than the full edited file.
            try
            { 
                var allFileDataText = com.GetFileAllText(FileTypeCode.Sys);
                // The same four-character drop as the full save paths.
                allFileDataText = allFileDataText.Substring(4);

                // Keeps everything up to and including the first CRLF. For example, with
                // "X\r\nK=V\r\n", IndexOf returns 1, newLineIndex becomes 3 and "X\r\n" is kept.
                // With no CRLF, IndexOf returns -1, so only the first character is kept.
                var newLineIndex = allFileDataText.IndexOf("\r\n") + 2;
                // Removes every character from newLineIndex to the end. The length passed is the
                // count of characters left after the kept first line.
                allFileDataText = allFileDataText.Remove(newLineIndex, allFileDataText.Length - newLineIndex);

                // Writes SelectChannel, not ActiveChannel. Any ChannelStatus other than CH1 or CH2
                // falls through to "ALL".
                var key = systemParameter.OutPutParameter["ActiveChannel"];
                // SelectChannel is written in the ALL/Ch1/Ch2 form the reader expects.
                var value = systemParameter.SelectChannel == ChannelStatus.CH1 ? "Ch1" : systemParameter.SelectChannel == ChannelStatus.CH2 ? "Ch2" : "ALL";
                // Appended with its own CRLF, so the text ends with a line break as the reader's
                // split expects.
                allFileDataText = allFileDataText + key + "=" + value + "\r\n";

                 // The length passed is the string's character count.
                 com.PutFile(allFileDataText, FileTypeCode.Sys, allFileDataText.Length);
            }
            catch (Exception ex)
            {
                // Failures in the fetch or the send reach the caller.
                throw ex;
            }
        }
        #endregion

        #region "AllFileReadMethod.chX"

        /// <summary>
        /// CHANNEL情報の取得
        /// </summary>
        /// <param name="com"></param>
        /// <param name="channelParameter"></param>
        public static void FileResultChannelParameterConver(IFxCommunicatorAdapter com, IChannelParameter channelParameter, TempUnit tempUnit)
        {          
            // Fetches the whole channel file and parses it in the unit the caller supplies.
            try
            {
                var allFileDataText = com.GetFileAllText(FileTypeCode.Chn);
                // tempUnit comes from the caller, not from channelParameter.TempUnit. The write
                // methods format with channelParameter.TempUnit, so the two must match to
                // round-trip.
                ReadChannelParameterFile(channelParameter, allFileDataText, tempUnit);
            }
            catch (Exception ex)
            {
                // Parse and range errors reach the caller unchanged.
                throw ex;
            }
        }

        /// <summary>
        /// ChannelParameterファイル読込み
        /// </summary>
        /// <param name="channelParameter"></param>
        /// <param name="allFileDataText"></param>
        /// <returns></returns>
        public static void ReadChannelParameterFile(IChannelParameter channelParameter, string allFileDataText, TempUnit tempUnit)
        {     
            var lineSeparators = new[] { "\r\n" };
            // Split on CRLF only, with empty entries kept; empty lines are then skipped by the
            // length check below.
            var fileLines = allFileDataText.Split(lineSeparators, StringSplitOptions.None);

            var outPutParameter = channelParameter.OutPutParameter;

            // Both sleep temperatures wait until the loop ends, when they are converted and
            // checked against SleepTempMin and SleepTempMax.
            string ch1SleepTempString = null;
            string ch2SleepTempString = null;
            // Scratch value reused by every temperature branch. It holds the converted integer
            // only until it is range-checked and assigned.
            var tempChValueInt = 0;
                 
            // File order matters. A later duplicate key overwrites an earlier one, and the order
            // of setting-temperature and operate-preset lines decides which preset survives.
            foreach (var lineData in fileLines)
            {
                var keyValue = lineData.Split('=');
                // Lines without exactly one '=' are skipped silently, as in the system reader.
                if (keyValue.Length == 2)
                {                  
                    // CH１設定温度
                    if (keyValue[0] == outPutParameter["Channel1SettingTemp"])
                    {
                        // Converted before the check, so the limits are compared against the
                        // integer that TemperatureConverter produces in tempUnit.
                        tempChValueInt = GetTemperatureValue(keyValue[1], tempUnit);
                        // Both limits are inclusive. A value equal to SettingTempMin or
                        // SettingTempMax is accepted, and anything outside them throws.
                        if (channelParameter.SettingTempMax < tempChValueInt
                            ||
                            channelParameter.SettingTempMin > tempChValueInt)
                        {
                            throw new Exception();
                        }
						
						//CH1の設定温度が変更されていた場合、選択中PRESETを初期化する
                        if (channelParameter.Channel1SettingTemp != tempChValueInt)
                        {
                            // If the Channel1OperatePreset line comes later in the file, it sets
                            // the preset again after this reset. If it came earlier, the reset
                            // here wins.
                            channelParameter.Channel1OperatePreset = 0;
                        }
                        // Assigned after the comparison, so the reset is decided against the value
                        // held before this line was read.
                        channelParameter.Channel1SettingTemp = tempChValueInt;
                    }
                    // CH1温度補正
                    else if (keyValue[0] == outPutParameter["Channel1TempOffset"])
                    {
                        // Offsets use their own TempOffsetMin and TempOffsetMax, not the
                        // setting-temperature range.
                        tempChValueInt = GetTemperatureValue(keyValue[1], tempUnit);
                        if (channelParameter.TempOffsetMax < tempChValueInt
                            ||
                            channelParameter.TempOffsetMin > tempChValueInt)
                        {
                            throw new Exception();
                        }

                        channelParameter.Channel1TempOffset = tempChValueInt;
                    }
                    // CH1温度PRESET1
                    else if (keyValue[0] == outPutParameter["Channel1Preset1"])
                    {
                        // All five presets on both channels share PresetTempMin and PresetTempMax.
                        tempChValueInt = GetTemperatureValue(keyValue[1], tempUnit);
                        if (channelParameter.PresetTempMax < tempChValueInt
                            ||
                            channelParameter.PresetTempMin > tempChValueInt)
                        {
                            throw new Exception();
                        }

                        channelParameter.Channel1Preset1 = tempChValueInt;
                    }
                    // CH1温度PRESET2
                    else if (keyValue[0] == outPutParameter["Channel1Preset2"])
                    {
                        tempChValueInt = GetTemperatureValue(keyValue[1], tempUnit);
                        if (channelParameter.PresetTempMax < tempChValueInt
                            ||
                            channelParameter.PresetTempMin > tempChValueInt)
                        {
                            throw new Exception();
                        }

                        channelParameter.Channel1Preset2 = tempChValueInt;
                    }
                    // CH1温度PRESET3
                    else if (keyValue[0] == outPutParameter["Channel1Preset3"])
                    {
                        tempChValueInt = GetTemperatureValue(keyValue[1], tempUnit);
                        if (channelParameter.PresetTempMax < tempChValueInt
                            ||
                            channelParameter.PresetTempMin > tempChValueInt)
                        {
                            throw new Exception();
                        }

                        channelParameter.Channel1Preset3 = tempChValueInt;
                    }
                    // CH1温度PRESET4
                    else if (keyValue[0] == outPutParameter["Channel1Preset4"])
                    {
                        tempChValueInt = GetTemperatureValue(keyValue[1], tempUnit);
                        if (channelParameter.PresetTempMax < tempChValueInt
                            ||
                            channelParameter.PresetTempMin > tempChValueInt)
                        {
                            throw new Exception();
                        }

                        channelParameter.Channel1Preset4 = tempChValueInt;
                    }
                    // CH1温度PRESET5
                    else if (keyValue[0] == outPutParameter["Channel1Preset5"])
                    {
                        tempChValueInt = GetTemperatureValue(keyValue[1], tempUnit);
                        if (channelParameter.PresetTempMax < tempChValueInt
                            ||
                            channelParameter.PresetTempMin > tempChValueInt)
                        {
                            throw new Exception();
                        }

                        channelParameter.Channel1Preset5 = tempChValueInt;
                    }
                    // CH1選択中PRESET
                    else if (keyValue[0] == outPutParameter["Channel1OperatePreset"])
                    {
                        // int.Parse accepts leading zeros, so the padded "03" that the writer
                        // produces reads back as 3.
                        var presetNo = int.Parse(keyValue[1]);
                        // Accepts 0 to 5 inclusive. For example, 5 is stored and 6 or -1 throws. 0
                        // is also the value the setting-temperature reset uses.
                        if (5 < presetNo
                            ||
                            0 > presetNo)
                        {
                            throw new Exception();
                        }

                        channelParameter.Channel1OperatePreset = presetNo;
                    }
                    //　CH1PRESET１有効・無効設定
                    else if (keyValue[0] == outPutParameter["IsChannel1Preset1Enabled"])
                    {
                        // Each preset's enable flag uses GetEnabled. An unrecognised word throws
                        // and stops the parse.
                        channelParameter.IsChannel1Preset1Enabled = GetEnabled(keyValue[1]);
                    }
                    // CH1PRESET２有効・無効設定
                    else if (keyValue[0] == outPutParameter["IsChannel1Preset2Enabled"])
                    {
                        channelParameter.IsChannel1Preset2Enabled = GetEnabled(keyValue[1]);
                    }
                    // CH1PRESET３有効・無効設定
                    else if (keyValue[0] == outPutParameter["IsChannel1Preset3Enabled"])
                    {
                        channelParameter.IsChannel1Preset3Enabled = GetEnabled(keyValue[1]);
                    }
                    // CH1PRESET４有効・無効設定
                    else if (keyValue[0] == outPutParameter["IsChannel1Preset4Enabled"])
                    {
                        channelParameter.IsChannel1Preset4Enabled = GetEnabled(keyValue[1]);
                    }
                    // CH1PRESET５有効・無効設定
                    else if (keyValue[0] == outPutParameter["IsChannel1Preset5Enabled"])
                    {
                        channelParameter.IsChannel1Preset5Enabled = GetEnabled(keyValue[1]);
                    }
                    // CH1スリープ開放時間
                    else if (keyValue[0] == outPutParameter["Channel1SleepActiveTime"])
                    {
                        // Accepts 1 to 29 inclusive. For example, 0 and 30 throw. This range
                        // differs from the system file's 30 to 60 shut-off time.
                        var time = int.Parse(keyValue[1]);
                        if (time > 0 && time < 30)
                            channelParameter.Channel1SleepActiveTime = time;
                        else
                            throw new Exception();
                    }
                    // CH1スリープ温度
                    else if (keyValue[0] == outPutParameter["Channel1SleepTemp"])
                    {
                        // Only stored here; it is converted and checked after the loop.
                        ch1SleepTempString = keyValue[1];
                    }
                    // CH1電源状況
                    else if (keyValue[0] == outPutParameter["Channel1Sw"])
                    {
                        // The channel's power flag, parsed by GetEnabled.
                        channelParameter.Channel1Sw = GetEnabled(keyValue[1]);
                    }
                    // CH２設定温度
                    if (keyValue[0] == outPutParameter["Channel2SettingTemp"])
                    {
                        // The CH2 chain starts with a new if, not else if, so each line is
                        // compared with the CH2 keys even after a CH1 key has matched.
                        tempChValueInt = GetTemperatureValue(keyValue[1], tempUnit);
                        // The same inclusive SettingTempMin and SettingTempMax limits as CH1.
                        if (channelParameter.SettingTempMax < tempChValueInt
                            ||
                            channelParameter.SettingTempMin > tempChValueInt)
                        {
                            throw new Exception();
                        }
						
						//CH2の設定温度が変更されていた場合、選択中PRESETを初期化する
                        if (channelParameter.Channel2SettingTemp != tempChValueInt)
                        {
                            // As for CH1, a Channel2OperatePreset line later in the file replaces
                            // this reset, while one earlier in the file is overridden by it.
                            channelParameter.Channel2OperatePreset = 0;
                        }
                        channelParameter.Channel2SettingTemp = tempChValueInt;
                    }
                    // CH２温度補正
                    else if (keyValue[0] == outPutParameter["Channel2TempOffset"])
                    {
                        // The same TempOffsetMin and TempOffsetMax range as CH1.
                        tempChValueInt = GetTemperatureValue(keyValue[1], tempUnit);
                        if (channelParameter.TempOffsetMax < tempChValueInt
                            ||
                            channelParameter.TempOffsetMin > tempChValueInt)
                        {
                            throw new Exception();
                        }

                        channelParameter.Channel2TempOffset = tempChValueInt;
                    }
                    // CH２温度PRESET1
                    else if (keyValue[0] == outPutParameter["Channel2Preset1"])
                    {
                        tempChValueInt = GetTemperatureValue(keyValue[1], tempUnit);
                        if (channelParameter.PresetTempMax < tempChValueInt
                            ||
                            channelParameter.PresetTempMin > tempChValueInt)
                        {
                            throw new Exception();
                        }

                        channelParameter.Channel2Preset1 = tempChValueInt;
                    }
                    // CH２温度PRESET2
                    else if (keyValue[0] == outPutParameter["Channel2Preset2"])
                    {
                        tempChValueInt = GetTemperatureValue(keyValue[1], tempUnit);
                        if (channelParameter.PresetTempMax < tempChValueInt
                            ||
                            channelParameter.PresetTempMin > tempChValueInt)
                        {
                            throw new Exception();
                        }

                        channelParameter.Channel2Preset2 = tempChValueInt;
                    }
                    // CH２温度PRESET3
                    else if (keyValue[0] == outPutParameter["Channel2Preset3"])
                    {
                        tempChValueInt = GetTemperatureValue(keyValue[1], tempUnit);
                        if (channelParameter.PresetTempMax < tempChValueInt
                            ||
                            channelParameter.PresetTempMin > tempChValueInt)
                        {
                            throw new Exception();
                        }

                        channelParameter.Channel2Preset3 = tempChValueInt;
                    }
                    // CH２温度PRESET4
                    else if (keyValue[0] == outPutParameter["Channel2Preset4"])
                    {
                        tempChValueInt = GetTemperatureValue(keyValue[1], tempUnit);
                        if (channelParameter.PresetTempMax < tempChValueInt
                            ||
                            channelParameter.PresetTempMin > tempChValueInt)
                        {
                            throw new Exception();
                        }

                        channelParameter.Channel2Preset4 = tempChValueInt;
                    }
                    // CH２温度PRESET5
                    else if (keyValue[0] == outPutParameter["Channel2Preset5"])
                    {
                        tempChValueInt = GetTemperatureValue(keyValue[1], tempUnit);
                        if (channelParameter.PresetTempMax < tempChValueInt
                            ||
                            channelParameter.PresetTempMin > tempChValueInt)
                        {
                            throw new Exception();
                        }

                        channelParameter.Channel2Preset5 = tempChValueInt;
                    }
                    // CH２選択中PRESET
                    else if (keyValue[0] == outPutParameter["Channel2OperatePreset"])
                    {
                        // Same 0 to 5 inclusive rule as the CH1 preset number.
                        var presetNo = int.Parse(keyValue[1]);
                        if (5 < presetNo
                            ||
                            0 > presetNo)
                        {
                            throw new Exception();
                        }

                        channelParameter.Channel2OperatePreset = presetNo;
                    }
                    //　CH２PRESET１有効・無効設定
                    else if (keyValue[0] == outPutParameter["IsChannel2Preset1Enabled"])
                    {
                        channelParameter.IsChannel2Preset1Enabled = GetEnabled(keyValue[1]);
                    }
                    // CH２PRESET２有効・無効設定
                    else if (keyValue[0] == outPutParameter["IsChannel2Preset2Enabled"])
                    {
                        channelParameter.IsChannel2Preset2Enabled = GetEnabled(keyValue[1]);
                    }
                    // CH２PRESET３有効・無効設定
                    else if (keyValue[0] == outPutParameter["IsChannel2Preset3Enabled"])
                    {
                        channelParameter.IsChannel2Preset3Enabled = GetEnabled(keyValue[1]);
                    }
                    // CH２PRESET４有効・無効設定
                    else if (keyValue[0] == outPutParameter["IsChannel2Preset4Enabled"])
                    {
                        channelParameter.IsChannel2Preset4Enabled = GetEnabled(keyValue[1]);
                    }
                    // CH２PRESET５有効・無効設定
                    else if (keyValue[0] == outPutParameter["IsChannel2Preset5Enabled"])
                    {
                        channelParameter.IsChannel2Preset5Enabled = GetEnabled(keyValue[1]);
                    }
                    // CH２スリープ開放時間
                    else if (keyValue[0] == outPutParameter["Channel2SleepActiveTime"])
                    {
                        var time = int.Parse(keyValue[1]);
                        // Same 1 to 29 inclusive rule as CH1.
                        if (time > 0 && time < 30)
                            channelParameter.Channel2SleepActiveTime = time;
                        else
                            throw new Exception();
                    }
                    // CH２スリープ温度
                    else if (keyValue[0] == outPutParameter["Channel2SleepTemp"])
                    {
                        // Deferred like the CH1 value and converted after the loop.
                        ch2SleepTempString = keyValue[1];
                    }
                    // CH２電源状況
                    else if (keyValue[0] == outPutParameter["Channel2Sw"])
                    {
                        // CH2 power flag parsed by GetEnabled.
                        channelParameter.Channel2Sw = GetEnabled(keyValue[1]);
                    }
                }
            }
            // Converted with the tempUnit argument, as every other temperature. If the key never
            // appeared, the string here is still null.
            var tempValue = GetTemperatureValue(ch1SleepTempString, tempUnit);
            // Inclusive limits shared by both channels. CH1 is checked first, so if it fails,
            // CH2's sleep temperature is not assigned.
            if (tempValue >= channelParameter.SleepTempMin
                 &&
                 tempValue <= channelParameter.SleepTempMax)
            {
                channelParameter.Channel1SleepTemp = tempValue;
            }
            else
            {
                // As in the system reader, values assigned inside the loop stay assigned when this
                // throws.
                throw new Exception();
            }

            // Same conversion and limits for CH2, in the caller's tempUnit.
            tempValue = GetTemperatureValue(ch2SleepTempString, tempUnit);
            if (tempValue >= channelParameter.SleepTempMin
                 &&
                 tempValue <= channelParameter.SleepTempMax)
            {
                channelParameter.Channel2SleepTemp = tempValue;
            }
            else
            {
                // Thrown only after Channel1SleepTemp has already been updated.
                throw new Exception();
            }
        }

        /// <summary>
        /// CH情報を保存
        /// </summary>
        /// <param name="com"></param>
        /// <param name="channelParameter"></param>
        public static void PutChannelParameterFile(IFxCommunicatorAdapter com, IChannelParameter channelParameter)
        {            
            // Full read-modify-write of the channel file. The current text is fetched so that its
            // layout and any untouched keys are kept.
            try
            {
                var allFileDataText = com.GetFileAllText(FileTypeCode.Chn);
                // The same four-character drop as the Sys save paths.
                allFileDataText = allFileDataText.Substring(4);
                // Replaces every CH1 and CH2 value, including both operate-preset numbers.
                allFileDataText = WriteChannelParameterFile(channelParameter, allFileDataText);
                                
                // Sends the whole edited text back to the device.
                com.PutFileAllText(allFileDataText, FileTypeCode.Chn);
            }
            catch (Exception ex)
            {
                // Failures in the fetch, the edit or the send reach the caller.
                throw ex;
            }       
        }

        /// <summary>
        /// ChannelParameterファイル書込み
        /// </summary>
        /// <param name="channelParameter"></param>
        /// <param name="fileData"></param>
        public static string WriteChannelParameterFile(IChannelParameter channelParameter, string fileData)
        {
            var key = string.Empty;
            var value = string.Empty;

            Dictionary<string, string> outPutParameter = channelParameter.OutPutParameter;
            // The unit comes from the object, whereas the reader takes a tempUnit argument. Keep
            // the two the same so values read back unchanged.
            TempUnit unit = channelParameter.TempUnit;

            #region CH1情報を書込む

            #region 温度設定関連

            // Each block below splices one value in place. A key missing from fileData leaves
            // OverwriteSettingFromKey without a valid position.
            key = outPutParameter["Channel1SettingTemp"];
            value = TemperatureConverter.GetTemperatureString(channelParameter.Channel1SettingTemp, unit);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["Channel1TempOffset"];
            // Offsets use GetOffsetTemperatureString, not GetTemperatureString, while the reader
            // converts offsets with GetTemperatureInt like every other temperature.
            value = TemperatureConverter.GetOffsetTemperatureString(channelParameter.Channel1TempOffset, unit);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["Channel1Preset1"];
            value = TemperatureConverter.GetTemperatureString(channelParameter.Channel1Preset1, unit);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["Channel1Preset2"];
            value = TemperatureConverter.GetTemperatureString(channelParameter.Channel1Preset2, unit);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["Channel1Preset3"];
            value = TemperatureConverter.GetTemperatureString(channelParameter.Channel1Preset3, unit);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["Channel1Preset4"];
            value = TemperatureConverter.GetTemperatureString(channelParameter.Channel1Preset4, unit);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["Channel1Preset5"];
            value = TemperatureConverter.GetTemperatureString(channelParameter.Channel1Preset5, unit);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["Channel1OperatePreset"];
            // Padded to at least two digits. For example, 3 becomes "03" and 0 becomes "00".
            value = channelParameter.Channel1OperatePreset.ToString().PadLeft(2, '0');
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["IsChannel1Preset1Enabled"];
            value = GetEnabledString(channelParameter.IsChannel1Preset1Enabled);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["IsChannel1Preset2Enabled"];
            value = GetEnabledString(channelParameter.IsChannel1Preset2Enabled);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["IsChannel1Preset3Enabled"];
            value = GetEnabledString(channelParameter.IsChannel1Preset3Enabled);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["IsChannel1Preset4Enabled"];
            value = GetEnabledString(channelParameter.IsChannel1Preset4Enabled);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["IsChannel1Preset5Enabled"];
            value = GetEnabledString(channelParameter.IsChannel1Preset5Enabled);
            fileData = OverwriteSettingFromKey(fileData, key, value);
            #endregion

            #region スリープ設定関連
            key = outPutParameter["Channel1SleepActiveTime"];
            // Padded the same way. For example, 5 becomes "05", which the reader's int.Parse reads
            // back as 5.
            value = channelParameter.Channel1SleepActiveTime.ToString().PadLeft(2, '0');
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["Channel1SleepTemp"];
            value = TemperatureConverter.GetTemperatureString(channelParameter.Channel1SleepTemp, unit);
            fileData = OverwriteSettingFromKey(fileData, key, value);
            #endregion

            #region 電源ON/OFF状態関連
            key = outPutParameter["Channel1Sw"];
            // Power flags are written as ON/OFF because no variableName is passed.
            value = GetEnabledString(channelParameter.Channel1Sw);
            fileData = OverwriteSettingFromKey(fileData, key, value);
            #endregion

            #endregion

            #region CH2情報を書込む

            #region 温度設定関連

            // CH2 repeats the CH1 sequence key for key, with the same formatter for each kind of
            // value.
            key = outPutParameter["Channel2SettingTemp"];
            value = TemperatureConverter.GetTemperatureString(channelParameter.Channel2SettingTemp, unit);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["Channel2TempOffset"];
            value = TemperatureConverter.GetOffsetTemperatureString(channelParameter.Channel2TempOffset, unit);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["Channel2Preset1"];
            value = TemperatureConverter.GetTemperatureString(channelParameter.Channel2Preset1, unit);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["Channel2Preset2"];
            value = TemperatureConverter.GetTemperatureString(channelParameter.Channel2Preset2, unit);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["Channel2Preset3"];
            value = TemperatureConverter.GetTemperatureString(channelParameter.Channel2Preset3, unit);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["Channel2Preset4"];
            value = TemperatureConverter.GetTemperatureString(channelParameter.Channel2Preset4, unit);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["Channel2Preset5"];
            value = TemperatureConverter.GetTemperatureString(channelParameter.Channel2Preset5, unit);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["Channel2OperatePreset"];
            // Padded to two digits like the CH1 preset number.
            value = channelParameter.Channel2OperatePreset.ToString().PadLeft(2, '0');
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["IsChannel2Preset1Enabled"];
            value = GetEnabledString(channelParameter.IsChannel2Preset1Enabled);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["IsChannel2Preset2Enabled"];
            value = GetEnabledString(channelParameter.IsChannel2Preset2Enabled);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["IsChannel2Preset3Enabled"];
            value = GetEnabledString(channelParameter.IsChannel2Preset3Enabled);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["IsChannel2Preset4Enabled"];
            value = GetEnabledString(channelParameter.IsChannel2Preset4Enabled);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["IsChannel2Preset5Enabled"];
            value = GetEnabledString(channelParameter.IsChannel2Preset5Enabled);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            #endregion

            #region スリープ設定関連
            key = outPutParameter["Channel2SleepActiveTime"];
            // Padded the same way as CH1's sleep time.
            value = channelParameter.Channel2SleepActiveTime.ToString().PadLeft(2, '0');
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["Channel2SleepTemp"];
            value = TemperatureConverter.GetTemperatureString(channelParameter.Channel2SleepTemp, unit);
            fileData = OverwriteSettingFromKey(fileData, key, value);
            #endregion

            #region 電源ON/OFF状態関連
            key = outPutParameter["Channel2Sw"];
            value = GetEnabledString(channelParameter.Channel2Sw);
            fileData = OverwriteSettingFromKey(fileData, key, value);
            #endregion

            #endregion

            // Returns the text with every CH1 and CH2 key edited; nothing is sent here.
            return fileData;
        }

        /// <summary>
        /// ChannelParameter保存ファイル書込み
        /// </summary>
        /// <param name="channelParameter"></param>
        /// <param name="fileData"></param>
        public static string WriteChannelParameterSaveFile(IChannelParameter channelParameter, string fileData)
        {
            // Makes the same edits as WriteChannelParameterFile except Channel1OperatePreset and
            // Channel2OperatePreset, which keep whatever text fileData already holds.
            var key = string.Empty;
            var value = string.Empty;

            Dictionary<string, string> outPutParameter = channelParameter.OutPutParameter;
            // As in the non-save writer, temperatures are formatted in the object's own TempUnit.
            TempUnit unit = channelParameter.TempUnit;

            #region CH1情報を書込む

            #region 温度設定関連

            key = outPutParameter["Channel1SettingTemp"];
            value = TemperatureConverter.GetTemperatureString(channelParameter.Channel1SettingTemp, unit);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["Channel1TempOffset"];
            value = TemperatureConverter.GetOffsetTemperatureString(channelParameter.Channel1TempOffset, unit);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["Channel1Preset1"];
            value = TemperatureConverter.GetTemperatureString(channelParameter.Channel1Preset1, unit);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["Channel1Preset2"];
            value = TemperatureConverter.GetTemperatureString(channelParameter.Channel1Preset2, unit);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["Channel1Preset3"];
            value = TemperatureConverter.GetTemperatureString(channelParameter.Channel1Preset3, unit);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["Channel1Preset4"];
            value = TemperatureConverter.GetTemperatureString(channelParameter.Channel1Preset4, unit);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["Channel1Preset5"];
            value = TemperatureConverter.GetTemperatureString(channelParameter.Channel1Preset5, unit);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            // The CH1 operate-preset key is skipped here, so the sequence moves straight to the
            // enable flags.
            key = outPutParameter["IsChannel1Preset1Enabled"];
            value = GetEnabledString(channelParameter.IsChannel1Preset1Enabled);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["IsChannel1Preset2Enabled"];
            value = GetEnabledString(channelParameter.IsChannel1Preset2Enabled);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["IsChannel1Preset3Enabled"];
            value = GetEnabledString(channelParameter.IsChannel1Preset3Enabled);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["IsChannel1Preset4Enabled"];
            value = GetEnabledString(channelParameter.IsChannel1Preset4Enabled);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["IsChannel1Preset5Enabled"];
            value = GetEnabledString(channelParameter.IsChannel1Preset5Enabled);
            fileData = OverwriteSettingFromKey(fileData, key, value);
            #endregion

            #region スリープ設定関連
            key = outPutParameter["Channel1SleepActiveTime"];
            value = channelParameter.Channel1SleepActiveTime.ToString().PadLeft(2, '0');
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["Channel1SleepTemp"];
            value = TemperatureConverter.GetTemperatureString(channelParameter.Channel1SleepTemp, unit);
            fileData = OverwriteSettingFromKey(fileData, key, value);
            #endregion

            #region 電源ON/OFF状態関連
            key = outPutParameter["Channel1Sw"];
            value = GetEnabledString(channelParameter.Channel1Sw);
            fileData = OverwriteSettingFromKey(fileData, key, value);
            #endregion

            #endregion

            #region CH2情報を書込む

            #region 温度設定関連

            key = outPutParameter["Channel2SettingTemp"];
            value = TemperatureConverter.GetTemperatureString(channelParameter.Channel2SettingTemp, unit);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["Channel2TempOffset"];
            value = TemperatureConverter.GetOffsetTemperatureString(channelParameter.Channel2TempOffset, unit);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["Channel2Preset1"];
            value = TemperatureConverter.GetTemperatureString(channelParameter.Channel2Preset1, unit);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["Channel2Preset2"];
            value = TemperatureConverter.GetTemperatureString(channelParameter.Channel2Preset2, unit);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["Channel2Preset3"];
            value = TemperatureConverter.GetTemperatureString(channelParameter.Channel2Preset3, unit);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["Channel2Preset4"];
            value = TemperatureConverter.GetTemperatureString(channelParameter.Channel2Preset4, unit);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["Channel2Preset5"];
            value = TemperatureConverter.GetTemperatureString(channelParameter.Channel2Preset5, unit);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            // The CH2 operate-preset key is skipped here as well.
            key = outPutParameter["IsChannel2Preset1Enabled"];
            value = GetEnabledString(channelParameter.IsChannel2Preset1Enabled);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["IsChannel2Preset2Enabled"];
            value = GetEnabledString(channelParameter.IsChannel2Preset2Enabled);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["IsChannel2Preset3Enabled"];
            value = GetEnabledString(channelParameter.IsChannel2Preset3Enabled);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["IsChannel2Preset4Enabled"];
            value = GetEnabledString(channelParameter.IsChannel2Preset4Enabled);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["IsChannel2Preset5Enabled"];
            value = GetEnabledString(channelParameter.IsChannel2Preset5Enabled);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            #endregion

            #region スリープ設定関連
            key = outPutParameter["Channel2SleepActiveTime"];
            value = channelParameter.Channel2SleepActiveTime.ToString().PadLeft(2, '0');
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["Channel2SleepTemp"];
            value = TemperatureConverter.GetTemperatureString(channelParameter.Channel2SleepTemp, unit);
            fileData = OverwriteSettingFromKey(fileData, key, value);
            #endregion

            #region 電源ON/OFF状態関連
            key = outPutParameter["Channel2Sw"];
            value = GetEnabledString(channelParameter.Channel2Sw);
            fileData = OverwriteSettingFromKey(fileData, key, value);
            #endregion

            #endregion

            // Returns the edited text to the caller; nothing is sent from this method.
            return fileData;
        }

        /// <summary>
        /// Chxファイルの温度情報部分を個別保存
        /// </summary>
        /// <param name="com"></param>
        /// <param name="channelParameter"></param>
        public static void PutSettingTemp(IFxCommunicatorAdapter com, IChannelParameter channelParameter)
        {
            // Sends a reduced channel file made of the first line plus the setting-temperature and
            // operate-preset lines for each channel whose changed flag is set.
            try
            {
                var allFileDataText = com.GetFileAllText(FileTypeCode.Chn);
                allFileDataText = allFileDataText.Substring(4);
                // Keeps text up to and including the first CRLF. For example, "X\r\nA=1\r\n"
                // becomes "X\r\n".
                var newLineIndex = allFileDataText.IndexOf("\r\n") + 2;
                allFileDataText = allFileDataText.Remove(newLineIndex, allFileDataText.Length - newLineIndex);

                string key = string.Empty, value = string.Empty;

                TempUnit unit = channelParameter.TempUnit;
                Dictionary<string, string> outPutParameter = channelParameter.OutPutParameter;

                // Only channels with a set changed flag are appended. If neither flag is set, the
                // text sent is only the kept first line.
                if (channelParameter.CH1_SetTemp_Changed)
                {
                    key = outPutParameter["Channel1SettingTemp"];
                    value = TemperatureConverter.GetTemperatureString(channelParameter.Channel1SettingTemp, unit);
                    allFileDataText = allFileDataText + key + "=" + value + "\r\n";

                    // Sent together with the setting temperature, so the device receives the
                    // preset number as it stands after a temperature change, such as a reset to 0.
                    key = outPutParameter["Channel1OperatePreset"];
                    value = channelParameter.Channel1OperatePreset.ToString().PadLeft(2, '0');
                    // Each appended line ends with CRLF, matching the reader's line split.
                    allFileDataText = allFileDataText + key + "=" + value + "\r\n";
                }

                if (channelParameter.CH2_SetTemp_Changed)
                {
                    key = outPutParameter["Channel2SettingTemp"];
                    value = TemperatureConverter.GetTemperatureString(channelParameter.Channel2SettingTemp, unit);
                    allFileDataText = allFileDataText + key + "=" + value + "\r\n";

                    key = outPutParameter["Channel2OperatePreset"];
                    value = channelParameter.Channel2OperatePreset.ToString().PadLeft(2, '0');
                    allFileDataText = allFileDataText + key + "=" + value + "\r\n";
                }

                // Sent with PutFileAllText, whereas PutChannelSwitch sends its reduced file with
                // PutFile and an explicit length.
                com.PutFileAllText(allFileDataText, FileTypeCode.Chn);
            }
            catch (Exception ex)
            {
                // Failures in the fetch or the send reach the caller.
                throw ex;
            }
        }

        /// <summary>
        /// ChxファイルのOFFSET温度情報部分を個別保存
        /// </summary>
        /// <param name="com"></param>
        /// <param name="channelParameter"></param>
        public static void PutTempOffset(IFxCommunicatorAdapter com, IChannelParameter channelParameter)
        {
            // Same reduced-file pattern as PutSettingTemp, but it appends only the offset lines
            // for channels whose offset-changed flag is set.
            try
            {
                var allFileDataText = com.GetFileAllText(FileTypeCode.Chn);
                allFileDataText = allFileDataText.Substring(4);
                // Keeps text up to and including the first CRLF, as in the other partial saves.
                var newLineIndex = allFileDataText.IndexOf("\r\n") + 2;
                allFileDataText = allFileDataText.Remove(newLineIndex, allFileDataText.Length - newLineIndex);

                string key = string.Empty, value = string.Empty;

                TempUnit unit = channelParameter.TempUnit;
                Dictionary<string, string> outPutParameter = channelParameter.OutPutParameter;

                if (channelParameter.CH1_OffsetTemp_Changed)
                {
                    key = outPutParameter["Channel1TempOffset"];
                    // Formatted with the offset formatter, the same one WriteChannelParameterFile
                    // uses for offsets.
                    value = TemperatureConverter.GetOffsetTemperatureString(channelParameter.Channel1TempOffset, unit);
                    allFileDataText = allFileDataText + key + "=" + value + "\r\n";
                }

                if (channelParameter.CH2_OffsetTemp_Changed)
                {
                    key = outPutParameter["Channel2TempOffset"];
                    value = TemperatureConverter.GetOffsetTemperatureString(channelParameter.Channel2TempOffset, unit);
                    allFileDataText = allFileDataText + key + "=" + value + "\r\n";
                }

                // If neither offset flag is set, the text sent is only the kept first line.
                com.PutFileAllText(allFileDataText, FileTypeCode.Chn);
            }
            catch (Exception ex)
            {
                throw ex;
            }      
        }

        /// <summary>
        /// CHx電源ON/OFF状態保存
        /// </summary>
        /// <param name="com"></param>
        /// <param name="channelParameter"></param>
        public static void PutChannelSwitch(IFxCommunicatorAdapter com, IChannelParameter channelParameter, ChannelStatus channel)
        {
            // Sends a reduced channel file with the first line plus the power-switch line for one
            // channel.
            try
            {
                var allFileDataText = com.GetFileAllText(FileTypeCode.Chn);
                allFileDataText = allFileDataText.Substring(4);
                var newLineIndex = allFileDataText.IndexOf("\r\n") + 2;
                allFileDataText = allFileDataText.Remove(newLineIndex, allFileDataText.Length - newLineIndex);

                string key = string.Empty, value = string.Empty;

                Dictionary<string, string> outPutParameter = channelParameter.OutPutParameter;

                // Only CH1 selects Channel1Sw. Any other ChannelStatus value writes Channel2Sw.
                if (channel == ChannelStatus.CH1)
                {
                    key = outPutParameter["Channel1Sw"];
                    value = GetEnabledString(channelParameter.Channel1Sw);
                }
                else
                {   
                    key = outPutParameter["Channel2Sw"];
                    value = GetEnabledString(channelParameter.Channel2Sw);
                }
                // Exactly one key=value line is appended, ending with CRLF.
                allFileDataText = allFileDataText + key + "=" + value + "\r\n";

                // Sent with PutFile and the string's character count as the length.
                com.PutFile(allFileDataText, FileTypeCode.Chn, allFileDataText.Length);
            }
            catch (Exception ex)
            {
                // Failures in the fetch or the send reach the caller.
                throw ex;
            }           
        }

        #endregion

        private static string OverwriteSettingFromKey(string fileData, string key, string overwriteStr)
        {
            // Searches for the key followed by '=', so the value edited is the one at the first
            // place that text occurs. A key that ends with another key's text can match inside
            // that longer key.
            key = key + "=";
            // Worked example: with fileData "A=1\r\nBB=22\r\n" and key "BB", the search text "BB="
            // is found at 5, so valueIndex is 3 + 5 = 8.
            var valueIndex = key.Length + fileData.IndexOf(key);
            // Counts characters up to the next CRLF. In the example, Substring(8) is "22\r\n", so
            // removeLength is 2. If the value has no CRLF after it, this gives -1 and Remove
            // throws ArgumentOutOfRangeException.
            var removeLength = fileData.Substring(valueIndex).IndexOf("\r\n");
            // Removes only the old value. The key, '=' and the CRLF stay. The example becomes
            // "A=1\r\nBB=\r\n".
            fileData = fileData.Remove(valueIndex, removeLength);
            // Inserting "7" gives "A=1\r\nBB=7\r\n". The returned string is new; callers assign it
            // back.
            return fileData.Insert(valueIndex, overwriteStr);
        }

        private static int GetTemperatureValue(string stringValue, TempUnit tempUnit)
        { 
            // Delegates directly to TemperatureConverter.GetTemperatureInt. The readers pass null
            // here when a sleep or low-temperature key never appeared in the file.
            return TemperatureConverter.GetTemperatureInt(stringValue, tempUnit);
        }

        private static bool GetEnabled(string stringValue)
        {
            // The match is exact and case-sensitive. The ON/OFF and Lock/Unlock pairs are accepted
            // for any key, so "Lock" on a plain flag reads as true.
            switch (stringValue)
            {
                case "ON":
                case "Lock":
                    return true;
                case "OFF":
                case "Unlock":
                    return false;
                default:
                    // Any other text, such as "on", an empty value or "1", throws and stops the
                    // caller's parse.
                    throw new Exception();
            }
        }

        private static string GetEnabledString(bool enabled)
        {
            // A null variableName takes the default branch, which gives ON or OFF.
            return GetEnabledString(enabled, null);
        }

        private static string GetEnabledString(bool enabled, string variableName)
        {
            // Only the three partial-lock names get Lock/Unlock. Every other name, and null
            // through the ?? "", gets ON/OFF.
            switch (variableName ?? "")
            {
                case "OffsetLockOnPartialLock":
                case "PresetSelectLockOnPartialLock":
                case "TempSetLockOnPartialLock":
                    if (enabled == false)
                    {
                        return "Unlock";
                    }
                    else
                    {
                        return "Lock";
                    }                    
                default:
                    if (enabled == false)
                    {
                        return "OFF";
                    }
                    else
                    {
                        return "ON";
                    }                    
            }            
        }

        private static bool CheckPasswordString(string checkstr)
        {
            // Rejects any length other than 3 before looking at the content. For example, "AB" and
            // "ABCD" return false.
            if (checkstr.Length != 3)
            {
                return false;
            }
            else if (checkstr == "---")
            {
                // "---" is accepted as a whole, even though '-' is not among the letters allowed
                // in the loop below.
                return true;
            }
            else
            {
                for (int i = 0; i < 3; i++)
                {
                    var letter = checkstr.Substring(i, 1);
                    // Each of the three characters must be an uppercase A to F. For example, "BAD"
                    // passes, while "bad" and "ABG" fail at their first invalid character.
                    if (letter != "A" && letter != "B" && letter != "C" && letter != "D" && letter != "E" && letter != "F")
                        return false;
                }
                return true;
            }
        }
    }
}
