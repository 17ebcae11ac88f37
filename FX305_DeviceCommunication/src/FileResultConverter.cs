/*
 * Converts between the device's system and channel parameter files and in-memory parameter
 * objects. A file is a series of CR LF separated "name=value" lines, and each object's
 * OutPutParameter map gives the file name for each property name. The read methods take the file
 * text, either fetched through IFxCommunicatorAdapter or passed in, and parse each known line.
 * They check its range and set the property, throwing on any invalid value. The Put methods fetch
 * the current file, drop its first four characters, overwrite each known value in place and send
 * the text back. The Save variants only rewrite text the caller supplies, and each skips one
 * setting.
 */
using System;
using System.Collections.Generic;
using FX305_DeviceCommunication.CodeDefinitions;
using FX305_DeviceCommunication.Interface;

namespace FX305_DeviceCommunication
{
    /// <summary>
    /// Stateless: every member is static and works only on its arguments.
    /// </summary>
    public class FileResultConverter
    {
        /// <summary>
        /// Parse system parameter file.
        /// </summary>
        /// <param name="com">FX communication command</param>
        /// <param name="systemParameter">ISystemParameter</param>
        public static void FileResultSystemParameterConver(
            IFxCommunicatorAdapter com,
            ISystemParameter systemParameter)
        {
            // Fetches the whole system file from the device and parses it with TempUnit reading
            // turned on. A failure in either the fetch or the parse reaches the caller.
            try
            {
                // Obtain the system parameter file.
                var fileData = com.GetFileAllText(FileTypeCode.Sys);
                ReadSystemParameterFile(systemParameter, fileData, true);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Applies each recognised line of the system file text to systemParameter. A line's name
        /// must equal a name from OutPutParameter exactly, case included. Unmatched names are
        /// ignored, and properties whose line is absent keep their values. An invalid value throws
        /// and stops the parse, but properties set from earlier lines stay changed.
        /// </summary>
        public static void ReadSystemParameterFile(
            ISystemParameter systemParameter,
            string allFileDataText,
            bool IsTempModeReadable)
        {
            // Split the input data line by line using the CR LF code.
            var lfSplitData = allFileDataText.Split(new[] { "\r\n" }, StringSplitOptions.None);
            // Maps property names to the names used in the file.
            var outPutParameter = systemParameter.OutPutParameter;

            foreach (var rowData in lfSplitData)
            {
                // Split line data by "=".
                var settingData = rowData.Split('=');
                // Blank lines, lines without "=" and lines with more than one "=" all give a
                // length other than 2 and are skipped. So is the empty piece left after a final CR
                // LF.
                if (settingData.Length != 2)
                {
                    // If the split setting value data is other than 2, escape with continue.
                    continue;
                }

                // Obtain the setting name and setting value from the split stored character string.
                // Set the obtained value to the set setting parameter.
                if (settingData[0] == outPutParameter["SolderTypeParam"])
                {
                    // Enum.Parse accepts a SolderType member name (case-sensitive) or a number;
                    // any other text throws.
                    systemParameter.SolderTypeParam = (SolderType) Enum.Parse(typeof(SolderType), settingData[1]);
                }
                else if (settingData[0] == outPutParameter["SolderPotSizeParam"])
                {
                    // The file stores the pot size as three digits, and the property keeps it
                    // without the leading zero, so "075" becomes "75". Any other code throws.
                    switch (settingData[1])
                    {
                        case "050":
                            systemParameter.SolderPotSizeParam = "50";
                            break;
                        case "075":
                            systemParameter.SolderPotSizeParam = "75";
                            break;
                        case "100":
                            systemParameter.SolderPotSizeParam = "100";
                            break;
                        default:
                            throw new Exception();
                    }
                }
                else if (settingData[0] == outPutParameter["IsLifeTimerEnabled"])
                {
                    // GetEnabled throws on anything but its four accepted words.
                    systemParameter.IsLifeTimerEnabled = GetEnabled(settingData[1]);
                }
                else if (settingData[0] == outPutParameter["LifeTimerTime"])
                {
                    // The timer value must be exactly three characters and within 1..999, and it
                    // is stored multiplied by ten, so "012" becomes 120. "000", "-05" and
                    // non-numeric text all throw.
                    if (settingData[1].Length == 3)
                    {
                        var lifeTimerValue = int.Parse(settingData[1]);
                        if (lifeTimerValue > 0 && lifeTimerValue < 1000)
                        {
                            systemParameter.LifeTimerTime = lifeTimerValue * 10;
                        }
                        else
                        {
                            throw new Exception();
                        }
                    }
                    else
                    {
                        throw new Exception();
                    }
                }
                else if (settingData[0] == outPutParameter["IsReadyAlarmEnabled"])
                {
                    systemParameter.IsReadyAlarmEnabled = GetEnabled(settingData[1]);
                }
                else if (settingData[0] == outPutParameter["PasswordLock"])
                {
                    // Enum.Parse maps the text to a LockStatus member; unknown text throws.
                    systemParameter.PasswordLock = (LockStatus) Enum.Parse(typeof(LockStatus), settingData[1]);
                }
                else if (settingData[0] == outPutParameter["OffsetLockOnPartialLock"])
                {
                    // The partial-lock flags go through GetEnabled, which accepts "Lock"/"Unlock"
                    // as well as "ON"/"OFF".
                    systemParameter.OffsetLockOnPartialLock = GetEnabled(settingData[1]);
                }
                else if (settingData[0] == outPutParameter["PresetSelectLockOnPartialLock"])
                {
                    systemParameter.PresetSelectLockOnPartialLock = GetEnabled(settingData[1]);
                }
                else if (settingData[0] == outPutParameter["TempSetLockOnPartialLock"])
                {
                    systemParameter.TempSetLockOnPartialLock = GetEnabled(settingData[1]);
                }
                else if (settingData[0] == outPutParameter["Password"])
                {
                    // Only "---" or three letters from A to F are accepted; see
                    // CheckPasswordString.
                    if (CheckPasswordString(settingData[1]))
                    {
                        systemParameter.Password = settingData[1];
                    }
                    else
                    {
                        throw new Exception();
                    }
                }
                else if (settingData[0] == outPutParameter["TempUnit"])
                {
                    // When IsTempModeReadable is false, the TempUnit line is recognised but
                    // ignored, so the property keeps its current value.
                    if (IsTempModeReadable)
                    {
                        systemParameter.TempUnit = (TempUnit) Enum.Parse(typeof(TempUnit), settingData[1]);
                    }
                }
            }
        }

        public static void PutSystemParameterFileForTempmode(
            IFxCommunicatorAdapter com,
            ISystemParameter systemParameter)
        {
            // Uses the same fetch, rewrite and send steps as PutSystemParameterFile, except that
            // TempUnit is also written.
            try
            {
                // Obtain the system parameter file.
                var fileData = com.GetFileAllText(FileTypeCode.Sys);
                // The first four characters of the fetched text are removed before the values are
                // overwritten, so they are not part of the text sent back.
                fileData = fileData.Substring(4);
                // Write the setting value parameter in the device on the file data.
                fileData = WriteSystemParameterFile(systemParameter, fileData, true);
                // Send the file data to FX.
                com.PutFileAllText(fileData, FileTypeCode.Sys);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public static void PutSystemParameterFile(
            IFxCommunicatorAdapter com,
            ISystemParameter systemParameter)
        {
            // Fetches the current system file and replaces the known settings' values with those
            // of systemParameter. All other text stays as fetched, and the result is written back
            // with TempUnit left as in the device.
            try
            {
                // Obtain the system parameter file.
                var fileData = com.GetFileAllText(FileTypeCode.Sys);
                fileData = fileData.Substring(4);
                // Write the setting value parameter in the device on the file data.
                fileData = WriteSystemParameterFile(systemParameter, fileData, false);
                // Send the file data to FX.
                com.PutFileAllText(fileData, FileTypeCode.Sys);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Rewrites each setting's value in fileData in the fixed order below and returns the new
        /// text. Every listed key must already appear in fileData with its value ended by CR LF,
        /// since OverwriteSettingFromKey only edits existing lines and adds none.
        /// </summary>
        public static string WriteSystemParameterFile(
            ISystemParameter systemParameter,
            string fileData,
            bool IsTempModeWriteable)
        {
            // Store the setting value parameter in the file data.
            var key = string.Empty;
            var value = string.Empty;
            var compareStr = string.Empty;
            var outPutParameter = systemParameter.OutPutParameter;

            key = outPutParameter["SolderTypeParam"];
            value = systemParameter.SolderTypeParam.ToString();
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["SolderPotSizeParam"];
            // Reverses the read mapping, so "50" is written as "050".
            switch (systemParameter.SolderPotSizeParam)
            {
                case "50":
                    value = "050";
                    break;
                case "75":
                    value = "075";
                    break;
                case "100":
                    value = "100";
                    break;
            }

            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["IsLifeTimerEnabled"];
            value = GetEnabledString(systemParameter.IsLifeTimerEnabled);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["LifeTimerTime"];
            // Reverses the read scaling: the value is divided by ten with integer division and
            // padded to three digits, so 120 gives "012". A remainder is dropped (125 also gives
            // "012"), and PadLeft never shortens a longer number.
            value = (systemParameter.LifeTimerTime/10).ToString().PadLeft(3, '0');
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["IsReadyAlarmEnabled"];
            value = GetEnabledString(systemParameter.IsReadyAlarmEnabled);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["PasswordLock"];
            value = systemParameter.PasswordLock.ToString();
            fileData = OverwriteSettingFromKey(fileData, key, value);

            // These three flags pass their own name to GetEnabledString, so they are written as
            // "Lock"/"Unlock" rather than "ON"/"OFF".
            compareStr = "OffsetLockOnPartialLock";
            key = outPutParameter[compareStr];
            value = GetEnabledString(systemParameter.OffsetLockOnPartialLock, compareStr);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            compareStr = "PresetSelectLockOnPartialLock";
            key = outPutParameter[compareStr];
            value = GetEnabledString(systemParameter.PresetSelectLockOnPartialLock, compareStr);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            compareStr = "TempSetLockOnPartialLock";
            key = outPutParameter[compareStr];
            value = GetEnabledString(systemParameter.TempSetLockOnPartialLock, compareStr);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["Password"];
            // The password is written as held; the character check applied on reading is not
            // repeated here.
            value = systemParameter.Password;
            fileData = OverwriteSettingFromKey(fileData, key, value);

            // TempUnit is written only when requested; otherwise its line keeps the text already
            // in fileData.
            if (IsTempModeWriteable)
            {
                key = outPutParameter["TempUnit"];
                value = systemParameter.TempUnit.ToString();
                fileData = OverwriteSettingFromKey(fileData, key, value);
            }

            return fileData;
        }

        /// <summary>
        /// Gives the same result as WriteSystemParameterFile with IsTempModeWriteable false: the
        /// same keys in the same order, and TempUnit never written. It edits only text the caller
        /// supplies and sends nothing to the device.
        /// </summary>
        public static string WriteSystemParameterSaveFile(
            ISystemParameter systemParameter,
            string fileData)
        {
            // Store the setting value parameter in the file data.
            var key = string.Empty;
            var value = string.Empty;
            var compareStr = string.Empty;
            var outPutParameter = systemParameter.OutPutParameter;

            key = outPutParameter["SolderTypeParam"];
            value = systemParameter.SolderTypeParam.ToString();
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["SolderPotSizeParam"];
            switch (systemParameter.SolderPotSizeParam)
            {
                case "50":
                    value = "050";
                    break;
                case "75":
                    value = "075";
                    break;
                case "100":
                    value = "100";
                    break;
            }

            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["IsLifeTimerEnabled"];
            value = GetEnabledString(systemParameter.IsLifeTimerEnabled);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["LifeTimerTime"];
            value = (systemParameter.LifeTimerTime/10).ToString().PadLeft(3, '0');
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["IsReadyAlarmEnabled"];
            value = GetEnabledString(systemParameter.IsReadyAlarmEnabled);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["PasswordLock"];
            value = systemParameter.PasswordLock.ToString();
            fileData = OverwriteSettingFromKey(fileData, key, value);

            compareStr = "OffsetLockOnPartialLock";
            key = outPutParameter[compareStr];
            value = GetEnabledString(systemParameter.OffsetLockOnPartialLock, compareStr);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            compareStr = "PresetSelectLockOnPartialLock";
            key = outPutParameter[compareStr];
            value = GetEnabledString(systemParameter.PresetSelectLockOnPartialLock, compareStr);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            compareStr = "TempSetLockOnPartialLock";
            key = outPutParameter[compareStr];
            value = GetEnabledString(systemParameter.TempSetLockOnPartialLock, compareStr);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["Password"];
            value = systemParameter.Password;
            fileData = OverwriteSettingFromKey(fileData, key, value);

            return fileData;
        }

        /// <summary>
        /// Fetches the channel file from the device and parses it, with tempUnit deciding how
        /// temperature strings are converted.
        /// </summary>
        public static void FileResultChannelParameterConver(
            IFxCommunicatorAdapter com,
            IChannelParameter channelParameter,
            TempUnit tempUnit)
        {
            try
            {
                // Obtain the channel parameter file.
                var fileData = com.GetFileAllText(FileTypeCode.Chn);
                ReadChannelParameterFile(channelParameter, fileData, tempUnit);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Applies each recognised line of the channel file text to channelParameter, using the
        /// same splitting, exact name matching and skip rules as ReadSystemParameterFile.
        /// Temperatures are converted with tempUnit and checked against the object's own limits. A
        /// value outside those limits, an unparsable number or an unknown flag word throws, and
        /// lines already applied stay applied.
        /// </summary>
        public static void ReadChannelParameterFile(
            IChannelParameter channelParameter,
            string allFileDataText,
            TempUnit tempUnit)
        {
            // Split the input data line by line using the CR LF code.
            var lfSplitData = allFileDataText.Split(new[] { "\r\n" }, StringSplitOptions.None);
            var outPutParameter = channelParameter.OutPutParameter;
            // Obtain the device tip temperature from the split data.
            foreach (var rowData in lfSplitData)
            {
                // Split line data by "=".
                var settingData = rowData.Split('=');

                if (settingData.Length != 2)
                {
                    // If the split setting value data is other than 2, escape with continue.
                    continue;
                }

                // Obtain the setting name and setting value from the split stored character string.
                // Set the obtained value to the set setting parameter.
                if (settingData[0] == outPutParameter["SettingTemp"])
                {
                    var temperature = GetTemperatureValue(settingData[1], tempUnit);
                    // Both limits are inclusive, so a value equal to SettingTempMin or
                    // SettingTempMax is accepted.
                    if (channelParameter.SettingTempMax < temperature ||
                        channelParameter.SettingTempMin > temperature)
                    {
                        throw new Exception();
                    }

                    channelParameter.SettingTemp = temperature;
                }
                else if (settingData[0] == outPutParameter["TempOffset"])
                {
                    // The offset is checked against its own limits, TempOffsetMin and
                    // TempOffsetMax, not the setting temperature range.
                    var temperature = GetTemperatureValue(settingData[1], tempUnit);
                    if (channelParameter.TempOffsetMax < temperature ||
                        channelParameter.TempOffsetMin > temperature)
                    {
                        throw new Exception();
                    }

                    channelParameter.TempOffset = temperature;
                }
                else if (settingData[0] == outPutParameter["Preset1"])
                {
                    // All five presets share the limits PresetTempMin and PresetTempMax.
                    var presetTemp = GetTemperatureValue(settingData[1], tempUnit);
                    if (channelParameter.PresetTempMax < presetTemp || channelParameter.PresetTempMin > presetTemp)
                    {
                        throw new Exception();
                    }

                    channelParameter.Preset1 = presetTemp;
                }
                else if (settingData[0] == outPutParameter["Preset2"])
                {
                    var presetTemp = GetTemperatureValue(settingData[1], tempUnit);
                    if (channelParameter.PresetTempMax < presetTemp || channelParameter.PresetTempMin > presetTemp)
                    {
                        throw new Exception();
                    }

                    channelParameter.Preset2 = presetTemp;
                }
                else if (settingData[0] == outPutParameter["Preset3"])
                {
                    var presetTemp = GetTemperatureValue(settingData[1], tempUnit);
                    if (channelParameter.PresetTempMax < presetTemp || channelParameter.PresetTempMin > presetTemp)
                    {
                        throw new Exception();
                    }

                    channelParameter.Preset3 = presetTemp;
                }
                else if (settingData[0] == outPutParameter["Preset4"])
                {
                    var presetTemp = GetTemperatureValue(settingData[1], tempUnit);
                    if (channelParameter.PresetTempMax < presetTemp || channelParameter.PresetTempMin > presetTemp)
                    {
                        throw new Exception();
                    }

                    channelParameter.Preset4 = presetTemp;
                }
                else if (settingData[0] == outPutParameter["Preset5"])
                {
                    var presetTemp = GetTemperatureValue(settingData[1], tempUnit);
                    if (channelParameter.PresetTempMax < presetTemp || channelParameter.PresetTempMin > presetTemp)
                    {
                        throw new Exception();
                    }

                    channelParameter.Preset5 = presetTemp;
                }
                else if (settingData[0] == outPutParameter["OperatePreset"])
                {
                    // The selected preset number is accepted from 0 to 5 inclusive, and int.Parse
                    // takes leading zeros, so "03" gives 3. Non-numeric text throws.
                    var operatePreset = int.Parse(settingData[1]);
                    if (operatePreset > 5 || operatePreset < 0)
                    {
                        throw new Exception();
                    }

                    channelParameter.OperatePreset = operatePreset;
                }
                else if (settingData[0] == outPutParameter["IsPreset1Enabled"])
                {
                    // Preset enable flags go through GetEnabled, so "ON"/"OFF" and also
                    // "Lock"/"Unlock" are accepted.
                    channelParameter.IsPreset1Enabled = GetEnabled(settingData[1]);
                }
                else if (settingData[0] == outPutParameter["IsPreset2Enabled"])
                {
                    channelParameter.IsPreset2Enabled = GetEnabled(settingData[1]);
                }
                else if (settingData[0] == outPutParameter["IsPreset3Enabled"])
                {
                    channelParameter.IsPreset3Enabled = GetEnabled(settingData[1]);
                }
                else if (settingData[0] == outPutParameter["IsPreset4Enabled"])
                {
                    channelParameter.IsPreset4Enabled = GetEnabled(settingData[1]);
                }
                else if (settingData[0] == outPutParameter["IsPreset5Enabled"])
                {
                    channelParameter.IsPreset5Enabled = GetEnabled(settingData[1]);
                }
            }
        }

        public static void PutChannelParameterFile(
            IFxCommunicatorAdapter com,
            IChannelParameter channelParameter)
        {
            // Obtain the channel parameter file.
            try
            {
                // Reads the current channel file, trims its first four characters, rewrites it
                // with channelParameter's values and sends it back.
                var fileData = com.GetFileAllText(FileTypeCode.Chn);
                fileData = fileData.Substring(4);
                // Write the setting value parameter in the device in the file data.
                fileData = WriteChannelParameterFile(channelParameter, fileData);
                // Write in FX.
                com.PutFileAllText(fileData, FileTypeCode.Chn);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Rewrites every channel setting's value in fileData and returns the new text. Every key
        /// must already be present with its value ended by CR LF. Temperatures are formatted with
        /// channelParameter.TempUnit rather than a unit passed by the caller, as reading uses.
        /// </summary>
        public static string WriteChannelParameterFile(
            IChannelParameter channelParameter,
            string fileData)
        {
            string key;
            string value;
            var outPutParameter = channelParameter.OutPutParameter;
            var tempUnit = channelParameter.TempUnit;

            key = outPutParameter["SettingTemp"];
            value = TemperatureConverter.GetTemperatureString(channelParameter.SettingTemp, tempUnit);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["TempOffset"];
            // The offset uses GetOffsetTemperatureString, a separate formatter from the one used
            // for absolute temperatures.
            value = TemperatureConverter.GetOffsetTemperatureString(channelParameter.TempOffset, tempUnit);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["Preset1"];
            value = TemperatureConverter.GetTemperatureString(channelParameter.Preset1, tempUnit);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["Preset2"];
            value = TemperatureConverter.GetTemperatureString(channelParameter.Preset2, tempUnit);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["Preset3"];
            value = TemperatureConverter.GetTemperatureString(channelParameter.Preset3, tempUnit);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["Preset4"];
            value = TemperatureConverter.GetTemperatureString(channelParameter.Preset4, tempUnit);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["Preset5"];
            value = TemperatureConverter.GetTemperatureString(channelParameter.Preset5, tempUnit);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["OperatePreset"];
            // Padded to two digits, so 3 is written as "03".
            value = channelParameter.OperatePreset.ToString().PadLeft(2, '0');
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["IsPreset1Enabled"];
            value = GetEnabledString(channelParameter.IsPreset1Enabled);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["IsPreset2Enabled"];
            value = GetEnabledString(channelParameter.IsPreset2Enabled);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["IsPreset3Enabled"];
            value = GetEnabledString(channelParameter.IsPreset3Enabled);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["IsPreset4Enabled"];
            value = GetEnabledString(channelParameter.IsPreset4Enabled);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["IsPreset5Enabled"];
            value = GetEnabledString(channelParameter.IsPreset5Enabled);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            return fileData;
        }

        /// <summary>
        /// Same as WriteChannelParameterFile except that OperatePreset is not written, so its line
        /// keeps the value already in fileData.
        /// </summary>
        public static string WriteChannelParameterSaveFile(
            IChannelParameter channelParameter,
            string fileData)
        {
            string key;
            string value;

            var outPutParameter = channelParameter.OutPutParameter;
            var tempUnit = channelParameter.TempUnit;

            key = outPutParameter["SettingTemp"];
            value = TemperatureConverter.GetTemperatureString(channelParameter.SettingTemp, tempUnit);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["TempOffset"];
            value = TemperatureConverter.GetOffsetTemperatureString(channelParameter.TempOffset, tempUnit);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["Preset1"];
            value = TemperatureConverter.GetTemperatureString(channelParameter.Preset1, tempUnit);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["Preset2"];
            value = TemperatureConverter.GetTemperatureString(channelParameter.Preset2, tempUnit);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["Preset3"];
            value = TemperatureConverter.GetTemperatureString(channelParameter.Preset3, tempUnit);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["Preset4"];
            value = TemperatureConverter.GetTemperatureString(channelParameter.Preset4, tempUnit);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["Preset5"];
            value = TemperatureConverter.GetTemperatureString(channelParameter.Preset5, tempUnit);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["IsPreset1Enabled"];
            value = GetEnabledString(channelParameter.IsPreset1Enabled);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["IsPreset2Enabled"];
            value = GetEnabledString(channelParameter.IsPreset2Enabled);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["IsPreset3Enabled"];
            value = GetEnabledString(channelParameter.IsPreset3Enabled);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["IsPreset4Enabled"];
            value = GetEnabledString(channelParameter.IsPreset4Enabled);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            key = outPutParameter["IsPreset5Enabled"];
            value = GetEnabledString(channelParameter.IsPreset5Enabled);
            fileData = OverwriteSettingFromKey(fileData, key, value);

            return fileData;
        }

        /// <summary>
        /// Replaces the value after the first occurrence of key= with overwriteStr and keeps
        /// everything else. The value runs up to the next CR LF, so one must follow it. With
        /// fileData "A=1\r\nB=22\r\n", key "B" and "5": "B=" starts at index 5 and targetIndex is
        /// 7. The old value "22" has length 2, and the result is "A=1\r\nB=5\r\n".
        /// </summary>
        private static string OverwriteSettingFromKey(
            string fileData,
            string key,
            string overwriteStr)
        {
            key = key + "=";
            var targetIndex = key.Length + fileData.IndexOf(key);
            var removeLength = fileData.Substring(targetIndex).IndexOf("\r\n");
            fileData = fileData.Remove(targetIndex, removeLength);
            return fileData.Insert(targetIndex, overwriteStr);
        }

        /// <summary>
        /// Passes the file text and unit to TemperatureConverter.GetTemperatureInt and returns its
        /// integer.
        /// </summary>
        private static int GetTemperatureValue(
            string stringValue,
            TempUnit tempUnit)
        {
            return TemperatureConverter.GetTemperatureInt(stringValue, tempUnit);
        }

        /// <summary>
        /// Case-sensitive: "ON" and "Lock" mean true, and "OFF" and "Unlock" mean false. Any other
        /// text, including "on", throws.
        /// </summary>
        private static bool GetEnabled(string stringValue)
        {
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

        private static string GetEnabledString(bool enabled)
        {
            return GetEnabledString(enabled, null);
        }

        /// <summary>
        /// A null or unlisted name gives "ON"/"OFF"; only the three partial-lock names give
        /// "Lock"/"Unlock". Both forms read back through GetEnabled.
        /// </summary>
        private static string GetEnabledString(bool enabled, string variableName)
        {
            switch (variableName ?? "")
            {
                case "OffsetLockOnPartialLock":
                case "PresetSelectLockOnPartialLock":
                case "TempSetLockOnPartialLock":
                    return enabled ? "Lock" : "Unlock";
                default:
                    return enabled ? "ON" : "OFF";
            }
        }

        /// <summary>
        /// Accepts exactly three characters that are either "---" or each one of the uppercase
        /// letters A to F. For example, "ACF" passes, while "AC1", "a-c" and "AB" fail.
        /// </summary>
        private static bool CheckPasswordString(string checkstr)
        {
            if (checkstr.Length != 3)
            {
                return false;
            }

            if (checkstr == "---")
            {
                return true;
            }

            for (var i = 0; i < 3; i++)
            {
                var target = checkstr.Substring(i, 1);
                if (target != "A" && target != "B" && target != "C" && target != "D" && target != "E" && target != "F")
                {
                    return false;
                }
            }

            return true;
        }
    }
}
