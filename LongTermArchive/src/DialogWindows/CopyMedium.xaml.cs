/*
 * Copies the contents of one external medium folder to another through the controller, either for
 * real or as a simulation, and shows the progress. The source and destination folders come from
 * two settings entries at start-up and are written back whenever the user picks a folder or starts
 * a run. Start checks that both folders exist, saves them, disables both start buttons, calls the
 * controller's CopyMedium and then hands CopyMediumProgress to the progress bar manager. The close
 * button closes the window when idle and cancels the copy while one runs. OnEndOfScan, called by
 * the progress bar manager, restores the idle state and opens the protocol.
 */
using System;
using System.Windows;
using Contracts;
using System.IO;
using Models;
using Priretro.Powermanagement;
using Microsoft.WindowsAPICodePack.Dialogs;

namespace LongTermArchive.DialogWindows
{
    public partial class CopyMedium : Window
    {
        /// <summary>
        /// True when the close button closes the window; false between SwitchButtonsOnStart and
        /// SwitchButtonsOnEnd, when the button cancels the copy instead.
        /// </summary>
        private bool _closeButtonWillActuallyCloseTheDialog;
        internal HelpTexts Texts { get; set; }
        public ILongTermArchivingController Controller { get; internal set; }
        private ProgressBarManager _progressBarManager;

        public CopyMedium(Window parent, ILongTermArchivingController controller, WindowsPowermanagement powermanagement)
        {
            Owner = parent;
            Controller = controller;
            InitializeComponent();
            // This is set directly rather than through SwitchButtonsOnEnd, so the button captions
            // stay as the markup defines them until the first run ends.
            _closeButtonWillActuallyCloseTheDialog = true;
            _progressBarManager = new ProgressBarManager(Dispatcher, this, progressBar, labelFilename, labelRemainingTime, powermanagement);
            _progressBarManager.OnEndOfScan = new ProgressBarManager.OnEndOfScan_delegate(OnEndOfScan);
            InitEntryfields();
        }

        private void InitEntryfields()
        {
            // A setting that is empty or only whitespace leaves the field with its text from the
            // markup.
            if (!string.IsNullOrWhiteSpace(Controller.Settings.ExternalMediumLocation))
            {
                entryfieldSourceMedium.Text = Controller.Settings.ExternalMediumLocation;
            }

            // The destination comes from the second location setting, ExternalMediumLocation2.
            if (!string.IsNullOrWhiteSpace(Controller.Settings.ExternalMediumLocation2))
            {
                entryfieldDestMedium.Text = Controller.Settings.ExternalMediumLocation2;
            }
        }

        private void SelectSourceFolder_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new CommonOpenFileDialog();
            dialog.IsFolderPicker = true;
            // The picker opens at the folder currently in the source field.
            dialog.DefaultDirectory = entryfieldSourceMedium.Text;

            var result = dialog.ShowDialog();
            BringIntoView();
            if (result == CommonFileDialogResult.Ok)
            {
                entryfieldSourceMedium.Text = dialog.FileName;
                // A picked folder goes into the settings at once, before any run; a cancelled
                // picker changes neither the field nor the settings.
                Controller.Settings.ExternalMediumLocation = dialog.FileName;
            }
        }

        private void SelectDestFolder_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new CommonOpenFileDialog();
            dialog.IsFolderPicker = true;
            dialog.DefaultDirectory = entryfieldDestMedium.Text;

            var result = dialog.ShowDialog();
            BringIntoView();
            if (result == CommonFileDialogResult.Ok)
            {
                entryfieldDestMedium.Text = dialog.FileName;
                Controller.Settings.ExternalMediumLocation2 = dialog.FileName;
            }
        }

        private void Save_Click(object sender, RoutedEventArgs e)
        {
            // The real run passes false. Simulation_Click passes true, and the controller's
            // CopyMedium decides what a simulation does.
            Start(false);
        }

        private void Simulation_Click(object sender, RoutedEventArgs e)
        {
            Start(true);
        }

        private void Start(bool simulation)
        {
            // The source is checked first, so with both folders missing the user sees only the
            // source message, and nothing is saved.
            if (SourceIsInvalid()) return;
            if (DestinationIsInvalid()) return;

            // This also stores folders typed by hand, which the picker handlers never saw.
            SaveChangedMediumLocations();

            SwitchButtonsOnStart();
            // The buttons are already disabled here, and the progress manager is started only
            // after the controller has begun the copy.
            Controller.CopyMedium(simulation);
            _progressBarManager.Start(Controller.CopyMediumProgress);
        }

        private void SaveChangedMediumLocations()
        {
            // Each setting is assigned only when the field text differs from it.
            if (Controller.Settings.ExternalMediumLocation != entryfieldSourceMedium.Text)
            {
                Controller.Settings.ExternalMediumLocation = entryfieldSourceMedium.Text;
            }
            if (Controller.Settings.ExternalMediumLocation2 != entryfieldDestMedium.Text)
            {
                Controller.Settings.ExternalMediumLocation2 = entryfieldDestMedium.Text;
            }
        }

        private bool SourceIsInvalid()
        {
            if (!Directory.Exists(entryfieldSourceMedium.Text))
            {
                MessageBoxWindow.Show(this, "Bitte wählen sie ein vorhandenes Quelllaufwerk aus!");
                return true;
            }
            return false;
        }

        private bool DestinationIsInvalid()
        {
            if (!Directory.Exists(entryfieldDestMedium.Text))
            {
                MessageBoxWindow.Show(this, "Bitte wählen sie ein vorhandenes Ziellaufwerk aus!");
                return true;
            }
            return false;
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            // When idle this closes the window; during a run it asks the controller to cancel the
            // copy and leaves the window open.
            if (_closeButtonWillActuallyCloseTheDialog)
            {
                Close();
            }
            else
            {
                Controller.CancelCopyMedium();
            }
        }

        /// <summary>
        /// Runs through the progress bar manager's OnEndOfScan delegate, for a real run and a
        /// simulation alike.
        /// </summary>
        private void OnEndOfScan(Progress progress)
        {
            SwitchButtonsOnEnd();
            ExternalProgramManager.OpenProtocolInExternalViewer(progress);
        }

        /// <summary>
        /// Both start buttons are disabled while a copy is running, so only one run goes at a time.
        /// </summary>
        private void SwitchButtonsOnStart()
        {
            buttonOK.IsEnabled = false;
            buttonSimulation.IsEnabled = false;
            buttonClose.Content = "Abbruch";
            _closeButtonWillActuallyCloseTheDialog = false;
        }

        /// <summary>
        /// The reverse of SwitchButtonsOnStart: both start buttons are enabled again and the close
        /// button closes the window once more.
        /// </summary>
        private void SwitchButtonsOnEnd()
        {
            _closeButtonWillActuallyCloseTheDialog = true;
            buttonOK.IsEnabled = true;
            buttonSimulation.IsEnabled = true;
            buttonClose.Content = "Schließen";
        }
    }
}
