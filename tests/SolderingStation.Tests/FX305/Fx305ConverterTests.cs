/*
 * Checks the temperature text rules and the CSV appender. Temperatures are five characters, four
 * for the number and one for the unit letter; reading is expected to fail for another unit,
 * another width or an unknown letter. Written values are expected zero-padded, while offsets keep
 * their first place for a sign. CSV rows are expected to be quoted and appended across calls to
 * one file.
 */
using System;
using System.IO;
using FX305_DeviceCommunication;
using FX305_DeviceCommunication.CodeDefinitions;
using Xunit;

namespace SolderingStation.Tests.FX305
{
    /// <summary>
    /// The text rules of 001's parameter files and CSV output.
    /// </summary>
    public class Fx305ConverterTests
    {
        /// <summary>
        /// A leading space marks a positive offset and a minus a negative one, so " 012C" reads as
        /// 12 and "-005C" as -5.
        /// </summary>
        [Theory]
        [InlineData("0350C", TempUnit.C, 350)]
        [InlineData("-005C", TempUnit.C, -5)]
        [InlineData(" 012C", TempUnit.C, 12)]
        public void TemperatureTextReadsInTheSystemUnit(string text, TempUnit unit, int expected)
        {
            Assert.Equal(expected, TemperatureConverter.GetTemperatureInt(text, unit));
        }

        [Theory]
        [InlineData("0350C", TempUnit.F)]
        [InlineData("350C", TempUnit.C)]
        [InlineData("0350K", TempUnit.C)]
        public void TemperatureTextInAnotherUnitOrWidthIsRefused(string text, TempUnit unit)
        {
            // ThrowsAny accepts any exception type, so these cases fix only that each text is
            // refused, not how.
            Assert.ThrowsAny<Exception>(() => TemperatureConverter.GetTemperatureInt(text, unit));
        }

        /// <summary>
        /// A temperature fills four digits (35 -&gt; "0035C"); an offset keeps the first place for
        /// its sign and uses three digits (-5 -&gt; "-005F").
        /// </summary>
        [Theory]
        [InlineData(false, 35, TempUnit.C, "0035C")]
        [InlineData(true, 35, TempUnit.C, " 035C")]
        [InlineData(true, -5, TempUnit.F, "-005F")]
        public void TemperaturesAndOffsetsAreWrittenInTheirWidth(bool isOffset, int value, TempUnit unit, string expected)
        {
            Assert.Equal(expected, isOffset
                ? TemperatureConverter.GetOffsetTemperatureString(value, unit)
                : TemperatureConverter.GetTemperatureString(value, unit));
        }

        [Fact]
        public void CsvWriterAppendsQuotedRows()
        {
            // A fresh name in the temp folder for each run; the finally block deletes it even when
            // an assertion fails.
            var path = Path.Combine(Path.GetTempPath(), $"fx305-{Guid.NewGuid():N}.csv");
            try
            {
                // Both calls write to one path, so the three expected lines show appending; the
                // first call's null item is expected as an empty quoted field.
                CsvWriter.WriteLine(path, new[] { "Id", null, "say \"hi\"" });
                CsvWriter.WriteLine(path, new[] { new[] { "a,b" }, new[] { "", "c" } });

                // Every field is quoted, a comma stays inside its field and an inner quote is
                // doubled.
                Assert.Equal(new[] { "\"Id\",\"\",\"say \"\"hi\"\"\"", "\"a,b\"", "\"\",\"c\"" }, File.ReadAllLines(path));
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
