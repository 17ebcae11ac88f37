/*
 * Converts between the device's system and channel settings files, which are "\r\n"-separated
 * key=value lines, and ISystemParameter and IChannelParameter objects. The Read methods parse each
 * line, match its key against the parameter object's OutPutParameter dictionary, check ranges and
 * fill the object, throwing a bare Exception on out-of-range or unknown values. The Write methods
 * take existing file text and replace the value after each known key in place, so lines they do
 * not touch pass through unchanged. The Put methods chain these through IFxCommunicatorAdapter:
 * fetch the file, drop its first four characters, rewrite the values and send the result back.
 */
using FX805_DeviceCommunication.CodeDefinitions;
using FX805_DeviceCommunication.Interface;
using System;
using System.Collections.Generic;

namespace FX805_DeviceCommunication
{
    /// <summary>
    /// Holds no state: every shown member is static and all data passes through arguments, so the
    /// methods can be called in any order.
    /// </summary>
    public class FileResultConverter
    {
        #region　SystemFile

        /// <summary>
        /// SystemFileをSystemParameterクラスに変換
        /// </summary>
        /// <param name="com"></param>
        /// <param name="systemParameter"></param>
        public static void FileResultSystemParameterConver(IFxCommunicatorAdapter com, ISystemParameter systemParameter)
        {
            try
            {
                // The whole file comes back as one string and is parsed with IsTempModeReadable
                // set, so a TempUnit line in the file overrides the unit already on the parameter.
                string fileData = com.GetFileAllText(FileTypeCode.Sys);
                //SystemParameterクラスに変換
                ReadSystemParameterFile(systemParameter, fileData, true);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// System.Fileクラスの内容をSystemParameterクラスに展開
        /// </summary>
        /// <param name="systemParameter"></param>
        /// <param name="fileData"></param>
        public static void ReadSystemParameterFile(ISystemParameter systemParameter, string allFileDataText, bool IsTempModeReadable)
        {
            // 改行コードで区切って配列化
            string[] newLine = new string[] { "\r\n" };
            //"\r\n"で一行ずつ配列要素に格納
            string[] splitedLine = allFileDataText.Split(newLine, StringSplitOptions.None);
            // OutPutParameter maps a property name to the key text used in the file; the else-if
            // chain looks entries up in turn, so a missing entry throws KeyNotFoundException on
            // the first two-part line that falls through to its comparison.
            Dictionary<string, string> dic = systemParameter.OutPutParameter;
            // The two temperatures are kept as raw text until every line is read, because
            // converting them needs the TempUnit, which a line further down may set.
            string strSleepTemp = null;
            string strLowTempAlarm = null;
            // fileから配列ごとに取得した内容から
            foreach (string lineData in splitedLine)
            {
                //keyと内容に'='(イコール)で分割
                string[] dataKeyValue = lineData.Split('=');
                //2つに分割されてれば
                if (dataKeyValue.Length == 2)
                {
                    //dic内のkeyとマッチしてれば
                    if (dataKeyValue[0] == dic["IsSleepEnabled"])
                    {
                        //有効[ON]無効[OFF]
                        systemParameter.IsSleepEnabled = GetEnabled(dataKeyValue[1]);
                    }
                    else if (dataKeyValue[0] == dic["SleepActiveTime"])
                    {
                        //スリープ時間
                        int sleepTime = int.Parse(dataKeyValue[1]);
                        // Only 1 to 29 is accepted; 0 or 30 throws. A non-numeric value fails
                        // earlier, in int.Parse, with FormatException.
                        if (sleepTime > 0 && sleepTime < 30)
                        {
                            systemParameter.SleepActiveTime = sleepTime;
                        }
                        else
                        {
                            // Any rejected value throws a plain Exception with no message, and
                            // fields already set from earlier lines stay changed on
                            // systemParameter.
                            throw new Exception();
                        }
                    }
                    else if (dataKeyValue[0] == dic["SleepTemp"])
                    {
                        //スリープ温度
                        strSleepTemp = dataKeyValue[1];
                    }
                    else if (dataKeyValue[0] == dic["IsAutoShutOffEnabled"])
                    {
                        //自動電源オフ
                        systemParameter.IsAutoShutOffEnabled = GetEnabled(dataKeyValue[1]);
                    }
                    else if (dataKeyValue[0] == dic["AutoShutOffActiveTime"])
                    {
                        //電源オフ時間
                        int shutoffTime = int.Parse(dataKeyValue[1]);
                        // Accepts 30 to 60 inclusive: 30 and 60 pass, 29 and 61 throw.
                        if (shutoffTime > 29 && shutoffTime < 61)
                        {
                            systemParameter.AutoShutOffActiveTime = shutoffTime;
                        }
                        else
                        {
                            throw new Exception();
                        }
                    }
                    else if (dataKeyValue[0] == dic["IsErrorAlarmEnabled"])
                    {
                        //エラーアラーム
                        systemParameter.IsErrorAlarmEnabled = GetEnabled(dataKeyValue[1]);
                    }
                    else if (dataKeyValue[0] == dic["IsReadyAlarmEnabled"])
                    {
                        //開始アラーム
                        systemParameter.IsReadyAlarmEnabled = GetEnabled(dataKeyValue[1]);
                    }
                    else if (dataKeyValue[0] == dic["LowTempAlarm"])
                    {
                        //低温アラーム設定値
                        strLowTempAlarm = dataKeyValue[1];
                    }
                    else if (dataKeyValue[0] == dic["PowerMode"])
                    {
                        // Enum.Parse here is case-sensitive and also accepts numeric text; an
                        // unknown name throws ArgumentException. PowerModeIsPower is then kept as
                        // a mirror of whether the mode is Power.
                        systemParameter.PowerMode = (PowerMode)Enum.Parse(typeof(PowerMode), dataKeyValue[1]);
                        if (systemParameter.PowerMode == PowerMode.Power)
                        {
                            systemParameter.PowerModeIsPower = true;
                        }
                        else
                        {
                            systemParameter.PowerModeIsPower = false;
                        }
                    }
                    else if (dataKeyValue[0] == dic["PasswordLock"])
                    {
                        // The text must be a LockStatus member name, parsed the same way as
                        // PowerMode.
                        systemParameter.PasswordLock = (LockStatus)Enum.Parse(typeof(LockStatus), dataKeyValue[1]);
                    }
                    else if (dataKeyValue[0] == dic["OffsetLockOnPartialLock"])
                    {
                        // The three partial-lock flags are written as Lock/Unlock rather than
                        // ON/OFF, and GetEnabled accepts both pairs, so either spelling reads
                        // back.
                        systemParameter.OffsetLockOnPartialLock = GetEnabled(dataKeyValue[1]);
                    }
                    else if (dataKeyValue[0] == dic["PresetSelectLockOnPartialLock"])
                    {
                        systemParameter.PresetSelectLockOnPartialLock = GetEnabled(dataKeyValue[1]);
                    }
                    else if (dataKeyValue[0] == dic["TempSetLockOnPartialLock"])
                    {
                        systemParameter.TempSetLockOnPartialLock = GetEnabled(dataKeyValue[1]);
                    }
                    else if (dataKeyValue[0] == dic["Password"])
                    {
                        //パスワードが文字列として正しい(3文字でABCDEF or ---)
                        if (CheckPasswordString(dataKeyValue[1]))
                        {
                            systemParameter.Password = dataKeyValue[1];
                        }
                        else
                        {
                            throw new Exception();
                        }
                    }
                    else if (dataKeyValue[0] == dic["TempUnit"])
                    {
                        // When IsTempModeReadable is false the TempUnit line is skipped and the
                        // unit already on the parameter stays in force for the temperature
                        // conversions below.
                        if (IsTempModeReadable)
                        {
                            systemParameter.TempUnit = (TempUnit)Enum.Parse(typeof(TempUnit), dataKeyValue[1]);
                        }
                    }
                }
            }

            // Runs after the loop so the conversion uses the final TempUnit. The bounds are
            // inclusive: a value equal to SleepTempMin or SleepTempMax is stored, anything outside
            // throws.
            var sleepTemp = GetTemperatureValue(strSleepTemp, systemParameter.TempUnit);
            //スリープ温度が妥当領域内なら
            if (sleepTemp >= systemParameter.SleepTempMin &&
                sleepTemp <= systemParameter.SleepTempMax)
            {
                systemParameter.SleepTemp = sleepTemp;
            }
            //違うなら設定ファイルエラー
            else
            {
                throw new Exception();
            }

            // By the time this check runs, every value from the loop and SleepTemp are already set
            // on the object, so a throw here leaves it partly updated.
            var lowTempAlarm = GetTemperatureValue(strLowTempAlarm, systemParameter.TempUnit);
            //低温アラームが妥当領域内なら
            if (lowTempAlarm >= systemParameter.LowTempAlarmMin &&
                lowTempAlarm <= systemParameter.LowTempAlarmMax)
            {
                systemParameter.LowTempAlarm = lowTempAlarm;
            }
            //違うなら設定ファイルエラー
            else
            {
                throw new Exception();
            }
        }

        /// <summary>
        /// SystemParameterををSystemFileに変換してデバイスに送る
        /// </summary>
        /// <param name="com"></param>
        /// <param name="systemParameter"></param>
        public static void PutSystemParameterFileForTempmode(IFxCommunicatorAdapter com, ISystemParameter systemParameter)
        {
            // Differs from PutSystemParameterFile only in passing true to
            // WriteSystemParameterFile, which also writes the TempUnit value into the file.
            try
            {
                // The fetched file text serves as the template: only the values of known keys are
                // replaced, so any other lines survive the round trip.
                string fileData = com.GetFileAllText(FileTypeCode.Sys);
                // The first four characters of the fetched text are dropped before rewriting, so
                // the text sent back starts after them; text shorter than four characters makes
                // Substring throw ArgumentOutOfRangeException.
                fileData = fileData.Substring(4);
                //SystemParameterクラスを書き込む形に変換
                fileData = WriteSystemParameterFile(systemParameter, fileData, true);
                com.PutFileAllText(fileData, FileTypeCode.Sys);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// SystemParameterををSystemFileに変換してデバイスに送る
        /// </summary>
        /// <param name="com"></param>
        /// <param name="systemParameter"></param>
        public static void PutSystemParameterFile(IFxCommunicatorAdapter com, ISystemParameter systemParameter)
        {
            // Same flow as PutSystemParameterFileForTempmode but with IsTempModeWriteable false,
            // so the device's TempUnit line is left as fetched.
            try
            {
                string fileData = com.GetFileAllText(FileTypeCode.Sys);
                fileData = fileData.Substring(4);
                //SystemParameterクラスを書き込む形に変換
                fileData = WriteSystemParameterFile(systemParameter, fileData, false);
                com.PutFileAllText(fileData, FileTypeCode.Sys);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// ユーザーの設定を書き込む形にして返却
        /// </summary>
        /// <param name="systemParameter"></param>
        /// <param name="fileData"></param>
        public static string WriteSystemParameterFile(ISystemParameter systemParameter, string fileData, bool IsTempModeWriteable)
        {
            //書き込む部分を上書きする文字列の置き換え
            string key = string.Empty;
            string overwriteStr = string.Empty;
            string lockKey = string.Empty;
            // Each step replaces the text between "key=" and the next "\r\n" through
            // OverwriteSettingFromKey, so every key looked up here must already appear in fileData
            // with a line break after its value.
            Dictionary<string, string> dic = systemParameter.OutPutParameter;
            // Temperatures are formatted in the unit taken from the parameter, not from fileData.
            TempUnit tempUnit = systemParameter.TempUnit;

            key = dic["IsSleepEnabled"];
            overwriteStr = GetEnabledString(systemParameter.IsSleepEnabled);
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);

            key = dic["SleepActiveTime"];
            // Padded to two digits, e.g. 5 becomes "05"; values of 10 or more are unchanged.
            overwriteStr = systemParameter.SleepActiveTime.ToString().PadLeft(2, '0');
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);

            key = dic["SleepTemp"];
            overwriteStr = TemperatureConverter.GetTemperatureString(systemParameter.SleepTemp, tempUnit);
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);

            key = dic["IsAutoShutOffEnabled"];
            overwriteStr = GetEnabledString(systemParameter.IsAutoShutOffEnabled);
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);

            key = dic["AutoShutOffActiveTime"];
            // Written without padding; the range accepted on reading is 30 to 60, already two
            // digits.
            overwriteStr = systemParameter.AutoShutOffActiveTime.ToString();
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);

            key = dic["IsErrorAlarmEnabled"];
            overwriteStr = GetEnabledString(systemParameter.IsErrorAlarmEnabled);
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);

            key = dic["IsReadyAlarmEnabled"];
            overwriteStr = GetEnabledString(systemParameter.IsReadyAlarmEnabled);
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);

            key = dic["LowTempAlarm"];
            overwriteStr = TemperatureConverter.GetTemperatureString(systemParameter.LowTempAlarm, tempUnit);
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);

            key = dic["PasswordLock"];
            // The enum member name is written, the form ReadSystemParameterFile parses back with
            // Enum.Parse.
            overwriteStr = systemParameter.PasswordLock.ToString();
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);

            // Passing the property name selects the Lock/Unlock wording in GetEnabledString; the
            // other flags pass no name and get ON/OFF.
            lockKey = "OffsetLockOnPartialLock";
            key = dic[lockKey];
            overwriteStr = GetEnabledString(systemParameter.OffsetLockOnPartialLock, lockKey);
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);

            lockKey = "PresetSelectLockOnPartialLock";
            key = dic[lockKey];
            overwriteStr = GetEnabledString(systemParameter.PresetSelectLockOnPartialLock, lockKey);
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);

            lockKey = "TempSetLockOnPartialLock";
            key = dic[lockKey];
            overwriteStr = GetEnabledString(systemParameter.TempSetLockOnPartialLock, lockKey);
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);

            key = dic["Password"];
            // Written as stored; CheckPasswordString is applied only when reading.
            overwriteStr = systemParameter.Password;
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);

            key = dic["PowerMode"];
            // Any PowerMode other than Normal is written as "Power".
            overwriteStr = GetPowerModeString(systemParameter.PowerMode);
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);
            //温度単位も書き込む場合
            if (IsTempModeWriteable)
            {
                // Only written when IsTempModeWriteable is set; otherwise the unit text in
                // fileData is kept even though the temperatures above use
                // systemParameter.TempUnit.
                key = dic["TempUnit"];
                overwriteStr = systemParameter.TempUnit.ToString();
                fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);
            }
            return fileData;
        }

        /// <summary>
        /// ユーザーの設定をセーブ用に書き込む形にして返却
        /// </summary>
        /// <param name="fileData"></param>
        /// <returns></returns>
        public static string WriteSystemParameterSaveFile(ISystemParameter systemParameter, string fileData)
        {
            //書き込む部分を上書きする文字列の置き換え
            string key = string.Empty;
            // Writes the same keys in the same order and format as WriteSystemParameterFile does
            // with IsTempModeWriteable false; it never writes TempUnit.
            string overwriteStr = string.Empty;
            string lockKey = string.Empty;
            Dictionary<string, string> dic = systemParameter.OutPutParameter;
            TempUnit tempUnit = systemParameter.TempUnit;

            key = dic["IsSleepEnabled"];
            overwriteStr = GetEnabledString(systemParameter.IsSleepEnabled);
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);

            key = dic["SleepActiveTime"];
            overwriteStr = systemParameter.SleepActiveTime.ToString().PadLeft(2, '0');
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);

            key = dic["SleepTemp"];
            overwriteStr = TemperatureConverter.GetTemperatureString(systemParameter.SleepTemp, tempUnit);
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);

            key = dic["IsAutoShutOffEnabled"];
            overwriteStr = GetEnabledString(systemParameter.IsAutoShutOffEnabled);
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);

            key = dic["AutoShutOffActiveTime"];
            overwriteStr = systemParameter.AutoShutOffActiveTime.ToString();
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);

            key = dic["IsErrorAlarmEnabled"];
            overwriteStr = GetEnabledString(systemParameter.IsErrorAlarmEnabled);
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);

            key = dic["IsReadyAlarmEnabled"];
            overwriteStr = GetEnabledString(systemParameter.IsReadyAlarmEnabled);
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);

            key = dic["LowTempAlarm"];
            overwriteStr = TemperatureConverter.GetTemperatureString(systemParameter.LowTempAlarm, tempUnit);
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);

            key = dic["PasswordLock"];
            overwriteStr = systemParameter.PasswordLock.ToString();
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);

            lockKey = "OffsetLockOnPartialLock";
            key = dic[lockKey];
            overwriteStr = GetEnabledString(systemParameter.OffsetLockOnPartialLock, lockKey);
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);

            lockKey = "PresetSelectLockOnPartialLock";
            key = dic[lockKey];
            overwriteStr = GetEnabledString(systemParameter.PresetSelectLockOnPartialLock, lockKey);
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);

            lockKey = "TempSetLockOnPartialLock";
            key = dic[lockKey];
            overwriteStr = GetEnabledString(systemParameter.TempSetLockOnPartialLock, lockKey);
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);

            key = dic["Password"];
            overwriteStr = systemParameter.Password;
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);

            key = dic["PowerMode"];
            overwriteStr = GetPowerModeString(systemParameter.PowerMode);
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);

            return fileData;
        }

        #endregion

        #region channelFile

        /// <summary>
        /// fileDataをChannelParameterクラスに変換
        /// </summary>
        /// <param name="com"></param>
        /// <param name="channelParameter"></param>
        public static void FileResultChannelParameterConver(IFxCommunicatorAdapter com, IChannelParameter channelParameter, TempUnit tempUnit)
        {
            try
            {
                // The unit comes from the tempUnit argument, not from channelParameter, so the
                // caller decides how temperatures in the file are read.
                string fileData = com.GetFileAllText(FileTypeCode.Chn);
                //ChannelParameterクラスに変換
                ReadChannelParameterFile(channelParameter, fileData, tempUnit);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// ChannelFileクラスの内容をChannelParameterクラスに展開
        /// </summary>
        /// <param name="channelParameter"></param>
        /// <param name="fileData"></param>
        public static void ReadChannelParameterFile(IChannelParameter channelParameter, string allFileDataText, TempUnit tempUnit)
        {
            // 改行コードで区切って配列化
            string[] newLine = new string[] { "\r\n" };
            //"\r\n"で一行ずつ配列要素に格納
            string[] splitedLine = allFileDataText.Split(newLine, StringSplitOptions.None);
            // Unlike the system file, each value is converted and checked on its own line, since
            // the unit is fixed by the argument.
            Dictionary<string, string> dic = channelParameter.OutPutParameter;

            // fileから配列ごとに取得した内容から
            foreach (string lineData in splitedLine)
            {
                //keyと内容に'='(イコール)で分割
                string[] dataKeyValue = lineData.Split('=');
                //2つに分割されてれば
                if (dataKeyValue.Length == 2)
                {
                    //dic内のkeyとマッチしてれば
                    if (dataKeyValue[0] == dic["SettingTemp"])
                    {
                        // The range includes SettingTempMin and SettingTempMax. A value that
                        // differs from the current one resets OperatePreset to 0 before it is
                        // stored; e.g. current 200 and file 210 clears the preset selection, while
                        // file 200 keeps it.
                        int settingTemp = GetTemperatureValue(dataKeyValue[1], tempUnit);
                        //妥当値かどうか
                        if (channelParameter.SettingTempMax < settingTemp ||
                            channelParameter.SettingTempMin > settingTemp)
                        {
                            // A bare Exception is thrown; entries already applied from earlier
                            // lines stay on channelParameter.
                            throw new Exception();
                        }
                        //前値と違ったらプリセット未選択に切り替え
                        if (channelParameter.SettingTemp != settingTemp)
                        {
                            // This depends on line order: an OperatePreset entry later in the file
                            // sets the selection again, while one earlier in the file is undone by
                            // this reset.
                            channelParameter.OperatePreset = 0;
                        }
                        channelParameter.SettingTemp = settingTemp;
                    }
                    else if (dataKeyValue[0] == dic["TempOffset"])
                    {
                        // Offsets are checked against TempOffsetMin and TempOffsetMax, inclusive,
                        // and are stored without touching OperatePreset.
                        int tempOffset = GetTemperatureValue(dataKeyValue[1], tempUnit);
                        //妥当値かどうか
                        if (channelParameter.TempOffsetMax < tempOffset ||
                            channelParameter.TempOffsetMin > tempOffset)
                        {
                            throw new Exception();
                        }
                        channelParameter.TempOffset = tempOffset;
                    }
                    else if (dataKeyValue[0] == dic["Preset1"])
                    {
                        // All five presets share the PresetTempMin to PresetTempMax range; a value
                        // on either bound is accepted.
                        int preset = GetTemperatureValue(dataKeyValue[1], tempUnit);
                        //妥当値かどうか
                        if (channelParameter.PresetTempMax < preset ||
                            channelParameter.PresetTempMin > preset)
                        {
                            throw new Exception();
                        }
                        channelParameter.Preset1 = preset;
                    }
                    else if (dataKeyValue[0] == dic["Preset2"])
                    {
                        int preset = GetTemperatureValue(dataKeyValue[1], tempUnit);
                        //妥当値かどうか
                        if (channelParameter.PresetTempMax < preset ||
                            channelParameter.PresetTempMin > preset)
                        {
                            throw new Exception();
                        }
                        channelParameter.Preset2 = preset;
                    }
                    else if (dataKeyValue[0] == dic["Preset3"])
                    {
                        int preset = GetTemperatureValue(dataKeyValue[1], tempUnit);
                        //妥当値かどうか
                        if (channelParameter.PresetTempMax < preset ||
                            channelParameter.PresetTempMin > preset)
                        {
                            throw new Exception();
                        }
                        channelParameter.Preset3 = preset;
                    }
                    else if (dataKeyValue[0] == dic["Preset4"])
                    {
                        int preset = GetTemperatureValue(dataKeyValue[1], tempUnit);
                        //妥当値かどうか
                        if (channelParameter.PresetTempMax < preset ||
                            channelParameter.PresetTempMin > preset)
                        {
                            throw new Exception();
                        }
                        channelParameter.Preset4 = preset;
                    }
                    else if (dataKeyValue[0] == dic["Preset5"])
                    {
                        int preset = GetTemperatureValue(dataKeyValue[1], tempUnit);
                        //妥当値かどうか
                        if (channelParameter.PresetTempMax < preset ||
                            channelParameter.PresetTempMin > preset)
                        {
                            throw new Exception();
                        }
                        channelParameter.Preset5 = preset;
                    }
                    else if (dataKeyValue[0] == dic["OperatePreset"])
                    {
                        // 0 to 5 is accepted, 0 being the unselected state that the SettingTemp
                        // branch sets.
                        int operatePreset = int.Parse(dataKeyValue[1]);
                        //妥当値かどうか
                        if (5 < operatePreset ||
                            0 > operatePreset)
                        {
                            throw new Exception();
                        }
                        channelParameter.OperatePreset = operatePreset;
                    }
                    else if (dataKeyValue[0] == dic["IsPreset1Enabled"])
                    {
                        //プリセット1 有効[ON]無効[OFF]
                        channelParameter.IsPreset1Enabled = GetEnabled(dataKeyValue[1]);
                    }
                    else if (dataKeyValue[0] == dic["IsPreset2Enabled"])
                    {
                        //プリセット2 有効[ON]無効[OFF]
                        channelParameter.IsPreset2Enabled = GetEnabled(dataKeyValue[1]);
                    }
                    else if (dataKeyValue[0] == dic["IsPreset3Enabled"])
                    {
                        //プリセット3 有効[ON]無効[OFF]
                        channelParameter.IsPreset3Enabled = GetEnabled(dataKeyValue[1]);
                    }
                    else if (dataKeyValue[0] == dic["IsPreset4Enabled"])
                    {
                        //プリセット4 有効[ON]無効[OFF]
                        channelParameter.IsPreset4Enabled = GetEnabled(dataKeyValue[1]);
                    }
                    else if (dataKeyValue[0] == dic["IsPreset5Enabled"])
                    {
                        //プリセット5 有効[ON]無効[OFF]
                        channelParameter.IsPreset5Enabled = GetEnabled(dataKeyValue[1]);
                    }
                }
            }
        }

        /// <summary>
        /// ChannelParameterををChannelFileに変換してデバイスに送る
        /// </summary>
        /// <param name="com"></param>
        /// <param name="channelParameter"></param>
        public static void PutChannelParameterFile(IFxCommunicatorAdapter com, IChannelParameter channelParameter)
        {
            try
            {
                string fileData = com.GetFileAllText(FileTypeCode.Chn);
                // Same four-character trim as the system file path, applied before rewriting.
                fileData = fileData.Substring(4);
                //ChannelParameterクラスを書き込む形に変換
                fileData = WriteChannelParameterFile(channelParameter, fileData);
                // The rewritten text is sent back under the same Chn file type it was fetched
                // from.
                com.PutFileAllText(fileData, FileTypeCode.Chn);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// ユーザーの設定を書き込む形にして返却
        /// </summary>
        /// <param name="channelParameter"></param>
        /// <param name="fileData"></param>
        public static string WriteChannelParameterFile(IChannelParameter channelParameter, string fileData)
        {
            //書き込む部分を上書きする文字列の置き換え
            string key = string.Empty;
            string overwriteStr = string.Empty;
            Dictionary<string, string> dic = channelParameter.OutPutParameter;
            // Temperatures are formatted with channelParameter.TempUnit, while
            // ReadChannelParameterFile parses with a unit passed by its caller; the two must agree
            // for values to round-trip.
            TempUnit tempUnit = channelParameter.TempUnit;

            // No line is ever added: only values of keys already in fileData are replaced.
            key = dic["SettingTemp"];
            overwriteStr = TemperatureConverter.GetTemperatureString(channelParameter.SettingTemp, tempUnit);
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);

            key = dic["TempOffset"];
            // The offset uses GetOffsetTemperatureString rather than GetTemperatureString, the
            // only channel value formatted that way.
            overwriteStr = TemperatureConverter.GetOffsetTemperatureString(channelParameter.TempOffset, tempUnit);
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);

            key = dic["Preset1"];
            overwriteStr = TemperatureConverter.GetTemperatureString(channelParameter.Preset1, tempUnit);
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);

            key = dic["Preset2"];
            overwriteStr = TemperatureConverter.GetTemperatureString(channelParameter.Preset2, tempUnit);
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);

            key = dic["Preset3"];
            overwriteStr = TemperatureConverter.GetTemperatureString(channelParameter.Preset3, tempUnit);
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);

            key = dic["Preset4"];
            overwriteStr = TemperatureConverter.GetTemperatureString(channelParameter.Preset4, tempUnit);
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);

            key = dic["Preset5"];
            overwriteStr = TemperatureConverter.GetTemperatureString(channelParameter.Preset5, tempUnit);
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);

            key = dic["OperatePreset"];
            // Padded to two digits, e.g. 3 becomes "03".
            overwriteStr = channelParameter.OperatePreset.ToString().PadLeft(2, '0');
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);

            key = dic["IsPreset1Enabled"];
            overwriteStr = GetEnabledString(channelParameter.IsPreset1Enabled);
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);

            key = dic["IsPreset2Enabled"];
            overwriteStr = GetEnabledString(channelParameter.IsPreset2Enabled);
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);

            key = dic["IsPreset3Enabled"];
            overwriteStr = GetEnabledString(channelParameter.IsPreset3Enabled);
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);

            key = dic["IsPreset4Enabled"];
            overwriteStr = GetEnabledString(channelParameter.IsPreset4Enabled);
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);

            key = dic["IsPreset5Enabled"];
            overwriteStr = GetEnabledString(channelParameter.IsPreset5Enabled);
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);

            return fileData;
        }
        /// <summary>
        /// ユーザーの設定をセーブ用に書き込む形にして返却
        /// </summary>
        /// <param name="channelParameter"></param>
        /// <param name="fileData"></param>
        public static string WriteChannelParameterSaveFile(IChannelParameter channelParameter, string fileData)
        {
            //書き込む部分を上書きする文字列の置き換え
            string key = string.Empty;
            // Matches WriteChannelParameterFile except that OperatePreset is not written, so the
            // preset selection already in fileData is kept.
            string overwriteStr = string.Empty;
            Dictionary<string, string> dic = channelParameter.OutPutParameter;
            TempUnit tempUnit = channelParameter.TempUnit;

            key = dic["SettingTemp"];
            overwriteStr = TemperatureConverter.GetTemperatureString(channelParameter.SettingTemp, tempUnit);
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);

            key = dic["TempOffset"];
            overwriteStr = TemperatureConverter.GetOffsetTemperatureString(channelParameter.TempOffset, tempUnit);
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);

            key = dic["Preset1"];
            overwriteStr = TemperatureConverter.GetTemperatureString(channelParameter.Preset1, tempUnit);
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);

            key = dic["Preset2"];
            overwriteStr = TemperatureConverter.GetTemperatureString(channelParameter.Preset2, tempUnit);
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);

            key = dic["Preset3"];
            overwriteStr = TemperatureConverter.GetTemperatureString(channelParameter.Preset3, tempUnit);
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);

            key = dic["Preset4"];
            overwriteStr = TemperatureConverter.GetTemperatureString(channelParameter.Preset4, tempUnit);
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);

            key = dic["Preset5"];
            overwriteStr = TemperatureConverter.GetTemperatureString(channelParameter.Preset5, tempUnit);
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);

            key = dic["IsPreset1Enabled"];
            overwriteStr = GetEnabledString(channelParameter.IsPreset1Enabled);
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);

            key = dic["IsPreset2Enabled"];
            overwriteStr = GetEnabledString(channelParameter.IsPreset2Enabled);
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);

            key = dic["IsPreset3Enabled"];
            overwriteStr = GetEnabledString(channelParameter.IsPreset3Enabled);
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);

            key = dic["IsPreset4Enabled"];
            overwriteStr = GetEnabledString(channelParameter.IsPreset4Enabled);
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);

            key = dic["IsPreset5Enabled"];
            overwriteStr = GetEnabledString(channelParameter.IsPreset5Enabled);
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);

            return fileData;
        }

        #endregion

        #region Functions
        /// <summary>
        /// keyを探し対応した内容を上書き
        /// </summary>
        /// <param name="key"></param>
        private static string OverwriteSettingFromKey(string fileData, string key, string overwriteStr)
        {
            //先頭部分endIndex計算
            key += "=";
            // Example: fileData "A=1\r\nB=22\r\n" and key "B" find "B=" at index 5, so endIndex is
            // 7; the text from there is "22\r\n", removeLength is 2, and overwriting with "5"
            // yields "A=1\r\nB=5\r\n". Only the first occurrence of "key=" is used.
            int endIndex = key.Length + fileData.IndexOf(key);
            //keyの先頭終了部分から改行コードまでの文字数
            int removeLength = (fileData.Substring(endIndex)).IndexOf("\r\n");
            //keyの先頭終了部分に上書きセットしたい文字列を追加して書き込み
            fileData = fileData.Remove(endIndex, removeLength);
            // The value must be followed by "\r\n": if it is not, removeLength is -1 and Remove
            // throws ArgumentOutOfRangeException. An empty old value gives removeLength 0 and is
            // simply filled in.
            return fileData.Insert(endIndex, overwriteStr);
        }

        /// <summary>
        /// 温度値を判断
        /// </summary>
        /// <param name="stringValue"></param>
        /// <returns></returns>
        private static int GetTemperatureValue(string stringValue, TempUnit tempUnit)
        {
            // Parsing and unit handling are left entirely to TemperatureConverter.
            return TemperatureConverter.GetTemperatureInt(stringValue, tempUnit);
        }

        /// <summary>
        /// 有効or無効
        /// </summary>
        /// <param name="stringValue"></param>
        /// <returns>有効ならTRUE</returns>
        private static bool GetEnabled(string stringValue)
        {
            // Matching is exact and case-sensitive; "on" or " ON" falls to the default and throws.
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
        /// 有効or無効
        /// enabledが有効ならONor有り
        /// </summary>
        /// <param name="enabled"></param>
        /// <returns></returns>
        private static string GetEnabledString(bool enabled)
        {
            // A null name matches none of the lock cases, so this overload always yields ON or
            // OFF.
            return GetEnabledString(enabled, null);
        }
        /// <summary>
        /// 有効or無効
        /// enabledが有効ならONor有り
        /// </summary>
        /// <param name="enabled"></param>
        /// <returns></returns>
        private static string GetEnabledString(bool enabled, string variableName)
        {
            // Only these three property names switch to Lock/Unlock, the pair GetEnabled also
            // reads as true/false.
            switch (variableName)
            {
                case "OffsetLockOnPartialLock":
                case "PresetSelectLockOnPartialLock":
                case "TempSetLockOnPartialLock":
                    if (enabled)
                    {
                        return "Lock";
                    }
                    else
                    {
                        return "Unlock";
                    }
            }

            if (enabled)
            {
                return "ON";
            }
            else
            {
                return "OFF";
            }
        }

        /// <summary>
        /// Produces the member names that ReadSystemParameterFile parses back with Enum.Parse.
        /// </summary>
        private static string GetPowerModeString(PowerMode mode)
        {
            switch (mode)
            {
                case PowerMode.Power:
                    return "Power";
                case PowerMode.Normal:
                    return "Normal";
                // Any value other than Power and Normal is also written as "Power".
                default:
                    return "Power";
            }
        }
        /// <summary>
        /// パスワードの値が妥当なのかどうか
        /// ABCDEF---の文字のみ入力されていれば
        /// </summary>
        /// <param name="checkstr"></param>
        /// <returns></returns>
        private static bool CheckPasswordString(string checkstr)
        {
            const int PasswordStringLength = 3;

            // Examples: "ABF" and "---" pass; "AB" fails on length; "AB-" and "abc" fail the
            // letter check, since only uppercase A to F are allowed and "-" is accepted only as
            // the whole "---".
            if (checkstr.Length != PasswordStringLength)
            {
                return false;
            }

            // The all-dash form is accepted before the letter loop, which would otherwise reject
            // "-".
            if (checkstr == "---")
            {
                return true;
            }

            for (int i = 0; i < PasswordStringLength; i++)
            {
                string str = checkstr.Substring(i, 1);

                if (str != "A"
                    && str != "B"
                    && str != "C"
                    && str != "D"
                    && str != "E"
                    && str != "F")
                {
                    return false;
                }
            }
            return true;
        }

        #endregion
    }
}
