/*
 * Converts between integers and the device's fixed-width temperature text (digits, or a sign plus
 * digits, followed by a C or F unit letter), and converts whole degrees between Celsius and
 * Fahrenheit.
 */
using FX305_DeviceCommunication.CodeDefinitions;
using System;

namespace FX305_DeviceCommunication
{
    public static class TemperatureConverter
    {
        public static int GetTemperatureInt(string temperatureText, TempUnit settingTempUnit)
        {
            // Accepts only five-character text whose last letter matches the given unit: "0350C"
            // with C gives 350. "0350F" with C, or text of any other length, throws a plain
            // Exception.
            if (temperatureText.Length == 5)
            {
                var unit = temperatureText.Substring(temperatureText.Length - 1);
                if (unit == "C" || unit == "F")
                {
                    if (settingTempUnit.ToString() == unit)
                    {
                        return ParseTemperature(temperatureText);
                    }
                }
            }
            throw new Exception();
        }

        /// <summary>
        /// 温度文字列をint変換
        /// </summary>
        /// <param name="temperatureText">温度文字列</param>
        /// <returns>int温度</returns>
        public static int ParseTemperature(string temperatureText)
        {
            // Drops the unit letter and parses the rest. Int32.Parse accepts leading spaces and a
            // sign, so " 005C" gives 5 and "-005C" gives -5.
            return Int32.Parse(temperatureText.Substring(0, temperatureText.Length - 1));
        }

        /// <summary>
        /// 温度文字列CreateString
        /// </summary>
        /// <param name="temp">int温度</param>
        /// <param name="unit">単位</param>
        /// <returns></returns>
        public static string GetTemperatureString(int temp, TempUnit unit)
        {
            // 350 in C gives "0350C"; PadLeft never truncates, so values above 9999 produce longer
            // text.
            return temp.ToString().PadLeft(4, '0') + unit.ToString();
        }

        /// <summary>
        /// オフセット温度文字列CreateString
        /// </summary>
        /// <param name="offset"></param>
        /// <param name="unit"></param>
        /// <returns></returns>
        public static string GetOffsetTemperatureString(int offset, TempUnit unit)
        {
            // A leading space marks a non-negative offset: -5 in C gives "-005C" and 12 gives "
            // 012C".
            return (offset < 0 ? "-" : " ") + Math.Abs(offset).ToString().PadLeft(3, '0') + unit.ToString();
        }

        /// <summary>
        /// ヒーターの最大入力温度、保護温度上限の華氏温度計算
        /// </summary>
        /// <param name="celsius">摂氏温度</param>
        /// <returns>華氏温度</returns>
        static int FahrenheitCalculation(int celsius) => Convert.ToInt32(celsius * 9.0 / 5.0 + 32);

        /// <summary>
        /// ヒーターの最大入力温度、保護温度上限の摂氏温度計算
        /// </summary>
        /// <param name="fahrenheit">華氏温度</param>
        /// <returns>摂氏温度</returns>
        static int CelsiusCalculation(int fahrenheit) => Convert.ToInt32((fahrenheit - 32) * 5.0 / 9.0);
    }
}
