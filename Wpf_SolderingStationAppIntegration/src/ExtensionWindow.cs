using System.Windows;

namespace Wpf_SolderingStationAppIntegration
{
    /// <summary>
    /// The window every dialog of this library derives from (the root element of their XAML).
    /// </summary>
    public class ExtensionWindow : Window
    {
    }
}
