using System.Collections.Generic;
using System.Windows;

namespace Wpf_SolderingStationAppIntegration.Dialogs
{
    public partial class ConnectDeviceSelectionDialog
    {
        /// <summary>
        /// Device model list.
        /// </summary>
        private readonly List<ConnectDevice> _connectDevices;

        /// <summary>
        /// Null until the startup button confirms a selection. The ListBox and _connectDevices
        /// share the caller's list, so its order must not change while the dialog is open, or the
        /// index lookup returns the wrong device.
        /// </summary>
        public ConnectDevice SelectedDevice;
        
        /// <summary>
        /// Construct. List is selection target.
        /// </summary>
        /// <param name="connectDevices">Device model list.</param>
        public ConnectDeviceSelectionDialog(List<ConnectDevice> connectDevices)
        {
            // Designer init.
            InitializeComponent();
            
            // Focus on this button when dialog display.
            buttonExit.IsDefault = true;

            // Set selection target list.            
            deviceList.ItemsSource = connectDevices;
            
            // Select first record.
            deviceList.SelectedIndex = 0;
            
            // Backup for use on click event. (reference copy)
            _connectDevices = connectDevices;
        }

        /// <summary>
        /// OK button click event. (it means dialog OK) 
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event parameters.</param>
        private void ButtonStartup_Click(object sender, RoutedEventArgs e)
        {
            // Nothing selected.
            if (deviceList.SelectedIndex < 0)
            {
                // Reached on an empty list or a cleared selection. The dialog stays open and
                // SelectedDevice is unchanged.
                return;
            }

            // Save selected device model.
            SelectedDevice = _connectDevices[deviceList.SelectedIndex];
            
            // Set OK flag on dialog(for method return value).
            DialogResult = true;
            
            // Close dialog.
            Close();
        }
        
        /// <summary>
        /// Cancel button click event. 
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event parameters.</param>
        private void ButtonExit_Click(object sender, RoutedEventArgs e)
        {
            // Close dialog.
            Close();
        }
    }
}
