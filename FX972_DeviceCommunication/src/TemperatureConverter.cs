/*
 * Converts between the device's five-character temperature text (four digits plus a unit letter)
 * and integers or display strings. A reading beginning with 'B' passes through as 0 or "B".
 * Anything else must be exactly five characters and end with the unit the caller expects, or a
 * plain System.Exception is thrown.
 */
namespace FX972_DeviceCommunication
{
    public static class TemperatureConverter
    {
        public static int GetTemperatureInt(string temperatureText, CodeDefinitions.TempUnit settingTempUnit)
        {
            if(temperatureText.Length == 5)
            {
                if(temperatureText[0] != 'B')
                {
                    var unit = temperatureText.Substring(temperatureText.Length - 1);
                    if(unit == "C" || unit == "F")
                    {
                        // The enum member's name is compared with the unit letter; e.g. "0350C"
                        // with setting C returns 350, while the same text with setting F throws.
                        if(settingTempUnit.ToString() == unit)
                            return ParseTemperature(temperatureText);
                    }
                }
                else
                    return 0;
            }
            
            throw new System.Exception();
        }

        public static string GetTemperatureCsvString(string temperatureText, CodeDefinitions.TempUnit settingTempUnit)
        {
            if (temperatureText.Length == 5)
            {
                if (temperatureText[0] != 'B')
                {
                    var unit = temperatureText.Substring(temperatureText.Length - 1);
                    if (unit == "C" || unit == "F")
                    {
                        if (settingTempUnit.ToString() == unit)
                            return ParseTemperature(temperatureText).ToString();
                    }
                }
                else
                    return "B";
            }
            throw new System.Exception();
        }

        public static int ParseTemperature(string temperatureText)
        {                                                               
            return int.Parse(temperatureText.Substring(0, temperatureText.Length - 1));
        }

        public static string GetTemperatureString(int temp, CodeDefinitions.TempUnit unit)
        {
            // Example: 350 with C gives "0350C".
            return $"{temp.ToString().PadLeft(4, '0')}{unit}";
        }

        public static string GetOffsetTemperatureString(int offset, CodeDefinitions.TempUnit unit)
        {
            // The sign takes the first place, with a space for zero or above; e.g. −5 with C gives
            // "-005C" and 12 gives " 012C".
            return $"{(offset < 0 ? "-" : " ")}{System.Math.Abs(offset).ToString().PadLeft(3, '0')}{unit}";
        }

        /// <summary>
        /// Convert.ToInt32 rounds to the nearest integer, so 37 °C gives 98.6, which becomes 99.
        /// </summary>
        private static int FahrenheitCalculation(int celsius) => 
            System.Convert.ToInt32(((double)(celsius) * 9 / 5) + 32);

        private static int CelsiusCalculation(int fahrenheit) => 
            System.Convert.ToInt32(((double)(fahrenheit - 32) * 5 / 9));
    }
}
