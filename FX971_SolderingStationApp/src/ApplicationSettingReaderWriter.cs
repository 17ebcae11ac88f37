/*
 * Loads the settings once through Create and saves them whenever Locale is assigned. Create trims
 * each key and value, and skips lines without '=', unknown keys and values that do not parse, so
 * the default stays in place for anything it cannot read. The constructor is private, so Create is
 * the only way to get an instance.
 */
using System;
using System.Diagnostics;
using System.IO;
using FX971_SolderingStationApp.Interface;

namespace FX971_SolderingStationApp
{
    /// <summary>
    /// The settings read from DefaultPaths.SettingFilePath, one key=value a line (LogLevel, Locale).
    /// A missing file or key keeps the default; setting Locale writes the file back.
    /// </summary>
    public class ApplicationSettingReaderWriter : IApplicationSetting
    {
        /// <summary>
        /// Create writes this field directly instead of going through Locale, so reading the file
        /// never calls Write.
        /// </summary>
        private ApplicationLocale _locale;

        /// <summary>
        /// Reads the settings file.
        /// </summary>
        /// <returns>The settings.</returns>
        public static ApplicationSettingReaderWriter Create()
        {
            var setting = new ApplicationSettingReaderWriter();
            if (!File.Exists(DefaultPaths.SettingFilePath))
            {
                return setting;
            }

            foreach (var line in File.ReadAllLines(DefaultPaths.SettingFilePath))
            {
                // Splitting into at most two parts keeps any further '=' in the value:
                // "Locale=English=x" gives key "Locale" and value "English=x", which does not
                // parse and is ignored.
                var pair = line.Split(new[] { '=' }, 2);
                if (pair.Length != 2)
                {
                    continue;
                }

                var value = pair[1].Trim();
                switch (pair[0].Trim())
                {
                    case "LogLevel":
                        if (Enum.TryParse(value, out SourceLevels level))
                        {
                            setting.LogLevel = level;
                        }
                        break;
                    case "Locale":
                        if (Enum.TryParse(value, out ApplicationLocale locale))
                        {
                            setting._locale = locale;
                            // The flag is raised only when the value parses, so a Locale line with
                            // an unknown name counts as no choice.
                            setting.IsSettingLocale = true;
                        }
                        break;
                }
            }
            return setting;
        }

        private ApplicationSettingReaderWriter()
        {
        }

        public SourceLevels LogLevel { get; private set; } = SourceLevels.Information;

        public bool IsSettingLocale { get; private set; }

        public ApplicationLocale Locale
        {
            get
            {
                return _locale;
            }
            set
            {
                _locale = value;
                IsSettingLocale = true;
                // Every assignment rewrites the whole file, even when the locale is unchanged. If
                // Write throws, the new value and the flag are already stored.
                Write();
            }
        }

        /// <summary>
        /// Writes all settings to the settings file.
        /// </summary>
        private void Write()
        {
            // The folder may not exist before the first save, so it is created first.
            Directory.CreateDirectory(Path.GetDirectoryName(DefaultPaths.SettingFilePath));
            File.WriteAllLines(DefaultPaths.SettingFilePath, new[]
            {
                "LogLevel=" + LogLevel,
                "Locale=" + _locale,
            });
        }
    }
}
