using System;
using System.ComponentModel;
using System.Windows;

namespace Wpf_SolderingStationAppIntegration.Dialogs
{
    public partial class PortSearchDialog
    {
        public Action _abortFunc;
        
        /// <summary>
        /// Construct.
        /// </summary>
        /// <param name="abortFunc">Action called to abort the search.</param>
        public PortSearchDialog(Action abortFunc)
        {
            _abortFunc = abortFunc;
            
            // Designer init.
            InitializeComponent();
            
            // Focus on this button when dialog display.
            buttonAbort.IsDefault = true;
        }
        
        private void ButtonAbort_Click(object sender, RoutedEventArgs e)
        {
            _abortFunc();
        }

        /// <summary>
        /// Every close request runs the abort action and is cancelled, so this handler never lets
        /// the window close.
        /// </summary>
        private void PortSearchDialog_Closing(object sender, CancelEventArgs e)
        {
            // abortFunc must be non-null, and it may run more than once.
            _abortFunc();
            
            e.Cancel = true;
        }
    }
}
