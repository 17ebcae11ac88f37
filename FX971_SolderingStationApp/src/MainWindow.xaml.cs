using System;
using System.Globalization;
using System.Threading;
using System.Windows;
using FX971_SolderingStationApp.Interface;
using FX972_DeviceCommunication;

namespace FX971_SolderingStationApp
{
    /// <summary>
    /// The main window; it shows the station its ViewModel (the DataContext) runs.
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Construct.
        /// </summary>
        /// <param name="logger">The logger.</param>
        /// <param name="setting">The settings; their locale picks the language of the window and its messages.</param>
        public MainWindow(IDeviceCommunicationLogger logger, IApplicationSetting setting)
        {
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(setting.Locale == ApplicationLocale.Japanese ? "ja-JP" : "en-US");
            logger.Info("Locale:" + setting.Locale);

            // Designer init.
            InitializeComponent();
        }

        /// <summary>
        /// Closing the window stops the station run.
        /// </summary>
        /// <param name="e">Event parameters.</param>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            (DataContext as ViewModel)?.StopRun();
        }
    }
}
