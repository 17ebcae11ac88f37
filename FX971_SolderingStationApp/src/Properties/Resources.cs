/*
 * Exposes each display string as a static property that looks up the resource of the same name
 * through one shared ResourceManager. The lookup uses the current UI culture, which MainWindow
 * sets before building its controls.
 */
using System.Resources;

namespace FX971_SolderingStationApp.Properties
{
    /// <summary>
    /// The strings the program shows, from Resources.resx (Resources.ja.resx in Japanese), in the
    /// current UI culture.
    /// </summary>
    public class Resources
    {
        /// <summary>
        /// With typeof(Resources), the manager derives the resource base name from this class's
        /// full name, so the namespace and class name must match the embedded resource.
        /// </summary>
        private static readonly ResourceManager ResourceManager = new ResourceManager(typeof(Resources));

        /// <summary>
        /// nameof keeps each key equal to its property name. A key absent from the resources gives
        /// null.
        /// </summary>
        public static string MainWindowTitle => ResourceManager.GetString(nameof(MainWindowTitle));

        public static string StationId => ResourceManager.GetString(nameof(StationId));

        public static string OperationState => ResourceManager.GetString(nameof(OperationState));

        public static string Channel1 => ResourceManager.GetString(nameof(Channel1));

        public static string Channel2 => ResourceManager.GetString(nameof(Channel2));

        public static string ChannelState => ResourceManager.GetString(nameof(ChannelState));

        public static string Temperature => ResourceManager.GetString(nameof(Temperature));

        public static string Error => ResourceManager.GetString(nameof(Error));

        public static string StationError => ResourceManager.GetString(nameof(StationError));

        public static string NoStationFound => ResourceManager.GetString(nameof(NoStationFound));
    }
}
