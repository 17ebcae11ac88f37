using System;
using IntegrationDeviceCommunication.CodeDefinitions;

namespace IntegrationDeviceCommunication
{
    /// <summary>
    /// Temperature fields are five characters: four characters of number followed by one unit
    /// letter, C or F, e.g. "0350C".
    /// </summary>
    public static class TemperatureConverter
    {
        /// <summary>
        /// Convert a string that Temperature unit of original data is "C" or "F" to int
        /// </summary>
        /// <param name="temperatureText">Raw string converted Temperature/Unit.</param>
        /// <param name="settingTempUnit">Setting Temperature Unit.</param>
        /// <returns>Temperature data [℃ or ℉].</returns>
        public static int GetTemperatureInt(string temperatureText, TempUnit settingTempUnit)
        {
            // Throws a plain Exception unless the field has five characters, ends in C or F, and
            // matches the unit in use; no conversion is done.
            if(temperatureText.Length == 5)
            {
                var unit = temperatureText.Substring(temperatureText.Length - 1);
                if(unit == "C" || unit == "F")
                {
                    if(settingTempUnit.ToString() == unit)
                    {
                        return ParseTemperature(temperatureText);
                    }
                }
            }

            throw new Exception();
        }

        /// <summary>
        /// Convert a string that Temperature unit of original data is "C" or "F" to int
        /// </summary>
        /// <param name="temperatureText">Raw string converted Temperature/Unit.</param>
        /// <param name="settingTempUnit">Setting Temperature Unit.</param>
        /// <returns>Temperature data [℃ or ℉] or blank.</returns>
        public static string GetTemperatureCsvString(string temperatureText, TempUnit settingTempUnit)
        {
            if(temperatureText.Length == 5)
            {
                // A field starting with 'B' is returned as "B" before the unit is checked.
                if(temperatureText[0] == 'B')
                {
                    return "B";
                }

                var unit = temperatureText.Substring(temperatureText.Length - 1);
                if(unit == "C" || unit == "F")
                {
                    if(settingTempUnit.ToString() == unit)
                    {
                        return ParseTemperature(temperatureText).ToString();
                    }
                }
            }

            throw new Exception();
        }

        /// <summary>
        /// Convert a string that Temperature unit of original data is "C" or "F" to int
        /// </summary>
        /// <param name="temperatureText">Raw string converted Temperature/Unit.</param>
        /// <returns>Temperature data [℃ or ℉].</returns>
        public static int ParseTemperature(string temperatureText)
        {
            // Drops the unit letter, e.g. "0350C" becomes 350. A sign or leading spaces are
            // accepted by int.Parse.
            return int.Parse(temperatureText.Substring(0, temperatureText.Length - 1));
        }

        /// <summary>
        /// Convert an int type temperature to a string that "4-digit temperature character number + unit symbol" that you can write in FX file.
        /// </summary>
        /// <param name="temp">Temperature data[℃ or ℉].</param>
        /// <param name="unit">Temperature unit.</param>
        /// <returns>Raw string.</returns>
        public static string GetTemperatureString(int temp, TempUnit unit)
        {
            // Pads to four digits, e.g. 35 in C becomes "0035C"; negative values are not padded
            // with a sign slot.
            return (temp.ToString().PadLeft(4, '0') + unit.ToString());
        }

        /// <summary>
        /// Convert an int type temperature to a string that "4-digit temperature character number + unit symbol" that you can write in FX file.
        /// </summary>
        /// <param name="offset">Temperature data[℃ or ℉].</param>
        /// <param name="unit">Temperature unit.</param>
        /// <returns>Raw string.</returns>
        public static string GetOffsetTemperatureString(int offset, TempUnit unit)
        {
            // A sign slot, then three digits, then the unit, e.g. -5 becomes "-005C" and 12
            // becomes " 012C".
            return ((offset < 0 ? "-" : " ") + Math.Abs(offset).ToString().PadLeft(3, '0') + unit.ToString());
        }

        /// <summary>
        /// Convert Celsius to Fahrenheit
        /// </summary>
        /// <param name="celsius">Temperature data[℃].</param>
        /// <returns>Temperature data[℉].</returns>
        private static int FahrenheitCalculation(int celsius)
        {
            // Rounds to the nearest even number on a tie, e.g. 350 °C gives 662 °F.
            return Convert.ToInt32((celsius * 9) / 5D + 32);
        }

        /// <summary>
        /// Convert Fahrenheit to Celsius
        /// </summary>
        /// <param name="fahrenheit">Temperature data[℉].</param>
        /// <returns>Temperature data[℃].</returns>
        private static int CelsiusCalculation(int fahrenheit)
        {
            // For example, 662 °F gives 350 °C; ties round to the nearest even number.
            return Convert.ToInt32((fahrenheit - 32) * 5D / 9);
        }
    }
}
