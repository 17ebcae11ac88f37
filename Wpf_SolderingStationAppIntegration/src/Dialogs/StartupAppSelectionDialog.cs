using System;
using System.Collections.Generic;
using System.Windows;
using IntegrationDeviceCommunication.CodeDefinitions;

namespace Wpf_SolderingStationAppIntegration.Dialogs
{
    public partial class StartupAppSelectionDialog
    {
        /// <summary>
        /// Device model list.
        /// </summary>
        private readonly List<ConnectDevice> _connectDevices;

        /// <summary>
        /// Null until the startup button confirms a selection. Read it only when the dialog
        /// returned true; the exit button leaves it null.
        /// </summary>
        public ConnectDevice SelectedDevice;
        
        /// <summary>
        /// Construct.
        /// </summary>
        public StartupAppSelectionDialog()
        {
            // Designer init.
            InitializeComponent();
            
            // Focus on this button when dialog display.
            buttonExit.IsDefault = true;
            
            // Create device model list to display devices on control. 
            _connectDevices = new List<ConnectDevice>();

            // Builds one entry per SolderingStationApp value, ordered by underlying value. The
            // list index therefore maps each row back to its application.
            foreach (var item in Enum.GetValues(typeof(SolderingStationApp)))
            {
                // Only the enum member name is set. The other two values stay null, so consumers
                // must not rely on them for these entries.
                _connectDevices.Add(new ConnectDevice(item.ToString(),null,null));
            }
            // The ListBox shows this same list, so SelectedIndex indexes _connectDevices directly.
            deviceList.ItemsSource = _connectDevices;
            
            // Select first record.
            deviceList.SelectedIndex = 0;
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
                // The dialog stays open without a DialogResult.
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
