/*
 * Appends rows to a CSV file in UTF-8, either one row or many per call. Each field goes through
 * ToCsvValue, so both overloads write rows in the same format.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace FX305_DeviceCommunication
{
    public static class CsvWriter
    {
        /// <summary>
        /// CSVファイルに複数レコードを追加
        /// </summary>
        /// <param name="filePath">出力ファイルのフルパス</param>
        /// <param name="values">行データ配列の一覧</param>
        public static void WriteLine(string filePath, IEnumerable<IEnumerable<string>> values)
        {
            var lines = new List<string>();

            foreach (var value in values)
            {
                lines.Add(string.Join(",", value.Select(ToCsvValue).ToArray()));
            }

            // All rows are built first, then written with a single append call, which creates the
            // file if it is missing.
            File.AppendAllLines(filePath, lines, Encoding.GetEncoding("UTF-8"));
        }
        
        /// <summary>
        /// CSVファイルに1レコードを追加
        /// </summary>
        /// <param name="filePath">出力ファイルのフルパス</param>
        /// <param name="values">1行データ配列</param>
        public static void WriteLine(string filePath, IEnumerable<string> values)
        {
            var contents = string.Join(",", values.Select(ToCsvValue).ToArray());

            File.AppendAllLines(filePath, new[] { contents }, Encoding.GetEncoding("UTF-8"));
        }

        public static string ToCsvValue(string value)
        {
            // A null field is mapped to an empty string so that Replace is not called on null.
            if (string.IsNullOrEmpty(value))
            {
                value = "";
            }

            // Every field is quoted and embedded quotes are doubled; for example a"b becomes
            // "a""b", and null becomes "".
            return "\"" + value.Replace("\"", "\"\"") + "\"";
        }
    }
}
