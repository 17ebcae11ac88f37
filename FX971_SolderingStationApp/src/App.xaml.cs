/*
 * Runs the soldering station desktop app as a single instance by holding a named mutex for the
 * whole run. Main loads settings, starts logging and picks a locale when none is stored.
 * ApplicationRun then wires the view model to the main window and blocks in the message loop until
 * that window closes.
 */
using System;
using System.Threading;
using System.Windows;
using FX972_DeviceCommunication;
using FX971_SolderingStationApp.Interface;

namespace FX971_SolderingStationApp
{
    public partial class App : Application
    {
        private const string MutexName = "FX971_SolderingStationApp";

        [STAThread]
        public static void Main()
        {
            bool isCreatedNew;
            using (Mutex mutex = new Mutex(true, MutexName, out isCreatedNew))
            {
                // When another process already created the mutex, this one does not own it, so it
                // only closes its handle and exits.
                if (!isCreatedNew)
                {
                    MessageBox.Show("The application has already been started.");
                    mutex.Close();
                    return;
                }

                try
                {
                    var setting = ApplicationSettingReaderWriter.Create();

                    var logger = LoggerGetter.Get(DefaultPaths.LogDirectory, setting.LogLevel);
                    logger.Info("Start application");

                    if (!setting.IsSettingLocale)
                    {
                        // Only the exact name "ja-JP" selects Japanese; "ja" or "en-US" both fall
                        // back to English.
                        setting.Locale = System.Globalization.CultureInfo.CurrentCulture.Name == "ja-JP" ? ApplicationLocale.Japanese : ApplicationLocale.English;
                    }
                    logger.Info("SetCulture");
                    ApplicationRun(logger, setting);

                    logger.Info("End application");
                }
                finally
                {
                    // Runs even if ApplicationRun throws, so a later launch can start.
                    mutex.ReleaseMutex();
                    mutex.Close();
                }
            }
        }

        public static void ApplicationRun(IDeviceCommunicationLogger logger, IApplicationSetting setting)
        {
            var application = new App();
            logger.Info("NewApp");
            // Closing the main window ends Run and returns control to Main.
            application.ShutdownMode = ShutdownMode.OnMainWindowClose;
            
            var viewModel = new ViewModel(logger, setting, null);
            var window = new MainWindow(logger, setting);
            window.DataContext = viewModel;

            viewModel.RunWhenSelectPort.Invoke();

            // SelectRunMode()で、シリアルポート操作しているから、都度プレヒート温度を取得し直すことにした
            viewModel.SelectRunMode();
            viewModel.CheckFileSaveFolder();
            application.Run(window);
        }
    }
}
