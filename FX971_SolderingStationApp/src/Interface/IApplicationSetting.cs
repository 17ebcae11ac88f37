using System.Diagnostics;

namespace FX971_SolderingStationApp.Interface
{
    /// <summary>
    /// The program's settings.
    /// </summary>
    public interface IApplicationSetting
    {
        /// <summary>
        /// Level of the log entries written.
        /// </summary>
        SourceLevels LogLevel { get; }

        /// <summary>
        /// True once a locale has been chosen (read from the settings file or set).
        /// </summary>
        bool IsSettingLocale { get; }

        /// <summary>
        /// Language of the window; setting it stores the settings.
        /// </summary>
        ApplicationLocale Locale { get; set; }
    }
}
