using System;
using System.IO;

namespace FX971_SolderingStationApp
{
    /// <summary>
    /// Where the program keeps its log, its settings and the files it saves.
    /// </summary>
    public static class DefaultPaths
    {
        private static readonly string AppDataDirectory = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "FX971_SolderingStationApp");

        /// <summary>
        /// Log folder. It is created here, since the logger takes a path that does not exist for a file name.
        /// </summary>
        public static string LogDirectory => Directory.CreateDirectory(Path.Combine(AppDataDirectory, "Log")).FullName;

        /// <summary>
        /// The settings file (key=value lines).
        /// </summary>
        public static string SettingFilePath => Path.Combine(AppDataDirectory, "Setting.ini");

        /// <summary>
        /// Folder the program saves its files in.
        /// </summary>
        public static string FileSaveFolder => Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "FX971_SolderingStationApp");
    }
}
