/*
 * Lets the user pick a folder on an external medium and run a medium check through the controller
 * while a progress bar shows its state. The constructor builds a MediaManager from the
 * controller's settings and a ProgressBarManager, and routes the progress bar manager's
 * end-of-scan callback to OnEndOfScan. Save_Click checks that the folder exists, stores it in the
 * settings, passes it to the media manager, then starts the controller's check and hands its
 * progress object to the progress bar manager. While a check runs, the close button cancels it
 * instead of closing the window.
 */
using System;
using System.Windows;
using Contracts;
using Microsoft.WindowsAPICodePack.Dialogs;
using System.IO;
using Models;
using Priretro.Powermanagement;

namespace LongTermArchive.DialogWindows
{
    public partial class CheckMedium : Window
    {
        /// <summary>
        /// True when the close button closes the window; false while a check runs, when the button
        /// asks the controller to cancel. Only SwitchButtonsOnStart and SwitchButtonsOnEnd change
        /// it.
        /// </summary>
        private bool _closeButtonWillActuallyCloseTheDialog;
        internal HelpTexts Texts { get; set; }
        public ILongTermArchivingController Controller { get; internal set; }
        private MediaManager _mediaManager;
        private ProgressBarManager _progressBarManager;

        public CheckMedium(Window parent, ILongTermArchivingController controller, WindowsPowermanagement powermanagement)
        {
            Owner = parent;
            Controller = controller;
            InitializeComponent();
            _mediaManager = new MediaManager(Controller.Settings);
            // The progress bar manager gets the window's Dispatcher, the progress bar, both labels
            // it writes to and the power management object.
            _progressBarManager = new ProgressBarManager(Dispatcher, this, progressBar, labelFilename, labelRemainingTime, powermanagement);
            _progressBarManager.OnEndOfScan = new ProgressBarManager.OnEndOfScan_delegate(OnEndOfScan);
            // The dialog starts idle, so the close button closes the window until a check is
            // started.
            SwitchButtonsOnEnd();
            InitEntryfield();
        }

        private void SelectArchiveFolder_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new CommonOpenFileDialog();
            dialog.IsFolderPicker = true;
            // The picker opens at the folder currently in the entry field.
            dialog.DefaultDirectory = entryfieldMedium.Text;

            var result = dialog.ShowDialog();
            BringIntoView();
            if (result == CommonFileDialogResult.Ok)
            {
                entryfieldMedium.Text = dialog.FileName;
                Controller.Settings.ExternalMediumLocation = dialog.FileName;
            }
            // This runs even when the picker was cancelled, using whatever text the field holds.
            _mediaManager.CheckIfMediumIsKnown(entryfieldMedium.Text, this);
        }

        private void InitEntryfield()
        {
            if (!string.IsNullOrWhiteSpace(Controller.Settings.ExternalMediumLocation))
            {
                entryfieldMedium.Text = Controller.Settings.ExternalMediumLocation;
            }
        }

        private void Save_Click(object sender, RoutedEventArgs e)
        {
            // A folder that does not exist stops here with a message, and nothing is saved or
            // started.
            if (MediumLocationIsInvalid()) return;

            if (entryfieldMedium.Text != Controller.Settings.ExternalMediumLocation)
            {
                Controller.Settings.ExternalMediumLocation = entryfieldMedium.Text;
            }
            _mediaManager.CheckIfMediumIsKnown(entryfieldMedium.Text, this);

            // The buttons switch before the check starts, and the progress manager gets
            // MediaCheckProgress only after CheckMedium has been called.
            SwitchButtonsOnStart();
            Controller.CheckMedium();
            _progressBarManager.Start(Controller.MediaCheckProgress);
        }

        private bool MediumLocationIsInvalid()
        {
            if (!Directory.Exists(entryfieldMedium.Text))
            {
                MessageBoxWindow.Show(this, "Bitte wählen sie ein vorhandenes Laufwerk aus!");
                return true;
            }
            return false;
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            // When idle this closes the window; during a check it only asks the controller to
            // cancel and leaves the window open.
            if (_closeButtonWillActuallyCloseTheDialog)
            {
                Close();
            }
            else
            {
                Controller.CancelMediaCheck();
            }
        }

        /// <summary>
        /// Called through the progress bar manager's OnEndOfScan delegate; it restores the idle
        /// buttons and opens the run's protocol in an external viewer.
        /// </summary>
        private void OnEndOfScan(Progress progress)
        {
            SwitchButtonsOnEnd();
            ExternalProgramManager.OpenProtocolInExternalViewer(progress);
        }

        private void SwitchButtonsOnStart()
        {
            buttonOK.IsEnabled = false;
            buttonClose.Content = "Abbruch";
            _closeButtonWillActuallyCloseTheDialog = false;
        }

        private void SwitchButtonsOnEnd()
        {
            _closeButtonWillActuallyCloseTheDialog = true;
            buttonOK.IsEnabled = true;
            buttonClose.Content = "Schließen";
        }
    }
}
