/*
 * Copies the archive to an external medium, or simulates the copy, as a modal child window that
 * the user can cancel. The Save and Simulation buttons both pass a confirmation step for multiple
 * archive locations, then call Start, which checks the target folder, stores it in the controller
 * settings and, for a real run only, requires a checksum file on every source. Start then launches
 * the controller's job and hands its progress object to a ProgressBarManager, whose OnEndOfScan
 * callback restores the buttons and opens the run's protocol. A single flag decides whether the
 * close button cancels the job or closes the window.
 */
using Priretro.Powermanagement;
using DomainLogic;
using Microsoft.WindowsAPICodePack.Dialogs;
using Models;
using System.Windows;
using System.Windows.Controls;
using static Models.Progress;

namespace LongTermArchive.DialogWindows
{
    /// <summary>
    /// Interaction logic for SaveToMedium.xaml
    /// </summary>
    public partial class SaveToMedium : Window
    {
        #region properties
        internal HelpTexts Texts { get; set; }
        public Contracts.ILongTermArchivingController Controller { get; internal set; }

        /// <summary>
        /// True while idle, so the close button closes the window; false during a run, so the same
        /// button cancels the job.
        /// </summary>
        bool _closeButtonWillActuallyCloseTheDialog = false;
        private ProgressBarManager _progressBarManager;

        #endregion properties

        #region constructors
        public SaveToMedium(Window parent, Contracts.ILongTermArchivingController controller, WindowsPowermanagement powermanagement)
        {
            Owner = parent;

            Controller = controller;

            InitializeComponent();

            // Sets the idle state before the progress manager is created, so a fresh window can
            // start a job at once.
            SwitchButtonsOnEnd();

            _progressBarManager = new ProgressBarManager(this.Dispatcher, this, progressBar, labelFilename, labelRemainingTime, powermanagement);
            _progressBarManager.OnEndOfScan = this.OnEndOfScan;

            InitEntryfields();
        }

        private void InitEntryfields()
        {
            // Shows the source locations as formatted by the settings; the window does not edit
            // them.
            labelArchiveLocation.Content = Controller.Settings.FormatSourceLocations();

            if(!string.IsNullOrWhiteSpace(Controller.Settings.ExternalMediumLocation))
            {
                entryfieldMedium.Text = Controller.Settings.ExternalMediumLocation;
            }
        }
        #endregion constructors

        #region event handlers
        private void SelectExternalFolder_Click(object sender, RoutedEventArgs e)
        {
            CommonOpenFileDialog dialog = new CommonOpenFileDialog();
            dialog.IsFolderPicker = true;
            dialog.DefaultDirectory = entryfieldMedium.Text;
            // Choosing a folder stores it in the settings immediately, whether or not a job is
            // started afterwards.
            CommonFileDialogResult result = dialog.ShowDialog();
            this.BringIntoView();

            if (result == CommonFileDialogResult.Ok)
            {
                entryfieldMedium.Text = dialog.FileName;

                Controller.Settings.ExternalMediumLocation = dialog.FileName;
            }
        }

        private void Save_Click(object sender, RoutedEventArgs e)
        {
            if (ShowValidationPage_UserWantsToCancel())
            { 
                return; 
            }

            // A real copy; Start also checks that the sources have checksum files.
            Start(false);
        }

        private void Simulation_Click(object sender, RoutedEventArgs e)
        {
            if (ShowValidationPage_UserWantsToCancel())
            { 
                return; 
            }

            // A simulation skips the checksum file check in Start.
            Start(true);
        }

        /// <summary>
        /// With a single archive location nothing is asked and false is returned. With several, the
        /// user must confirm the source-to-target list; any answer but Yes closes this whole window
        /// with DialogResult false and returns true, so the caller must not touch the window
        /// afterwards.
        /// </summary>
        private bool ShowValidationPage_UserWantsToCancel()
        {
            if (Controller.Settings.MultipleArchiveLocations)
            {
                string content = "Sie haben mehrere Archivverzeichnisse angegeben.\nBitte prüfen Sie, ob diese Zuordnungen richtig sind:\n\n" + FormatLocations(Controller.Settings);

                MessageBoxWindow dialog = new MessageBoxWindow(this);
                dialog.ContentBox.Text = content;
                // Widened so the longer source-to-target lines fit.
                dialog.Width += 300;
                dialog.PanelYesNo.Visibility = Visibility.Visible;
                dialog.PanelOk.Visibility = Visibility.Hidden;
                dialog.ShowDialog();

                if (dialog.MessageBoxResult != MessageBoxResult.Yes)
                {
                    DialogResult = false;
                    Close();
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Builds one line per pair, for example a pair with Src "A" and Dst "B" gives "A ==&gt; B"
        /// followed by a newline; no pairs gives an empty string.
        /// </summary>
        string FormatLocations(Settings settings)
        {
            string result = "";

            foreach(Settings.LocationPair pair in settings.LocationPairs)
            {
                result += pair.Src + " ==> " + pair.Dst + "\n";
            }

            return result;
        }

        void Start(bool simulation)
        {
            // Checks run in this order: target folder, then the stored location is saved, then
            // checksums, so a valid typed path is kept even if the checksum check then stops the
            // run.
            if (MediumLocationIsInvalid())
            { 
                return; 
            }

            SaveChangedMediaLocation();

            if (!simulation)
            {
                if (UnableToFindAndReadChecksumFilesOnSourceMedia())
                {
                    return;
                }
            }

            SwitchButtonsOnStart();
            Controller.SaveToMedium(simulation);
            // The progress object is read only after the job has been started.
            _progressBarManager.Start(Controller.SaveToMediumProgress);
        }

        /// <summary>
        /// Returns true on the first source whose checksum file cannot be found, after naming that
        /// source in a message; a null or whitespace result from the lookup counts as missing. With
        /// multiple locations each pair's Src is checked in turn, otherwise only ArchiveLocation.
        /// </summary>
        private bool UnableToFindAndReadChecksumFilesOnSourceMedia()
        {
            if (Controller.Settings.MultipleArchiveLocations)
            {
                foreach (Settings.LocationPair pair in Controller.Settings.LocationPairs)
                {
                    if (string.IsNullOrWhiteSpace(ChecksumFileManager.FindChecksumFileOnMedium(pair.Src)))
                    {
                        MessageBoxWindow.Show(this, "Es sind noch keine Prüfinformationen für das Archiv erstellt (" +
                            pair.Src + ").\nBitte erstellen Sie diese zunächst!");
                        return true;
                    }
                }
            }
            else if (string.IsNullOrWhiteSpace(ChecksumFileManager.FindChecksumFileOnMedium(Controller.Settings.ArchiveLocation)))
            {
                MessageBoxWindow.Show(this, "Es sind noch keine Prüfinformationen für das Archiv erstellt (" +
                                Controller.Settings.ArchiveLocation + ").\nBitte erstellen Sie diese zunächst!");
                return true;
            }

            return false;
        }

        private bool MediumLocationIsInvalid()
        {
            if (!System.IO.Directory.Exists(entryfieldMedium.Text))
            {
                // The message includes the rejected path, which may be empty.
                MessageBoxWindow.Show(this, "Bitte wählen sie ein existierendes Ziel für die Datensicherung aus!" + 
                    "\nDas Verzeichnis oder Laufwerk '" + entryfieldMedium.Text + "' existiert nicht.");
                return true;
            }
            return false;
        }

        void SaveChangedMediaLocation()
        {
            // Also picks up a path typed by hand; an equal value is not reassigned.
            if (Controller.Settings.ExternalMediumLocation != entryfieldMedium.Text)
            {
                Controller.Settings.ExternalMediumLocation = entryfieldMedium.Text;
            }
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            if(_closeButtonWillActuallyCloseTheDialog)
            {
                Close();
                return;
            }

            // Reached only while a job runs; the buttons are not reset here.
            Controller.CancelSaveToMedium();
        }

        private void OnEndOfScan(Progress progress)
        {
            SwitchButtonsOnEnd();
            // Runs when the progress manager reports the end; it is where the buttons return to
            // idle after a run.
            ExternalProgramManager.OpenProtocolInExternalViewer(progress);
        }

        void SwitchButtonsOnEnd()
        {
            _closeButtonWillActuallyCloseTheDialog = true;
            buttonOK.IsEnabled = true;
            // Both start buttons are turned off together while a job runs so a second job cannot
            // be started from this window.
            buttonSimulation.IsEnabled = true;
            buttonClose.Content = "Schließen";

        }

        void SwitchButtonsOnStart()
        {
            buttonOK.IsEnabled = false;
            buttonSimulation.IsEnabled = false;
            buttonClose.Content = "Abbruch";
            _closeButtonWillActuallyCloseTheDialog = false;
        }
        #endregion event handlers
    }
}
