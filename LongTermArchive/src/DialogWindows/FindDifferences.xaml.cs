/*
 * Runs the comparison between the archive and an external medium as a modal child window that the
 * user can cancel. The medium folder comes from the shared controller settings, is edited through
 * a text box or folder picker, and is written back before each run. Save_Click starts the
 * controller's comparison and hands its progress object to a ProgressBarManager, which calls
 * OnEndOfScan when the scan finishes. A single flag, toggled by the two SwitchButtons methods,
 * decides whether the close button cancels the running scan or closes the window.
 */
using Priretro.Powermanagement;
using Contracts;
using LongTermArchive.DialogWindows;
using Microsoft.WindowsAPICodePack.Dialogs;
using Models;
using System.Windows;
using System.Windows.Controls;
using static Models.Progress;

namespace LongTermArchive.DialogWindows
{
    /// <summary>
    /// Interaction logic for FindDifferences.xaml
    /// </summary>
    public partial class FindDifferences : Window
    {
        #region properties
        internal HelpTexts Texts { get; set; }
        public ILongTermArchivingController Controller { get; internal set; }

        /// <summary>
        /// True while idle, so the close button closes the window; false while a scan runs, so the
        /// same button cancels the scan instead.
        /// </summary>
        bool _closeButtonWillActuallyCloseTheDialog = false;
        private ProgressBarManager _progressBarManager;

        #endregion properties

        #region constructors
        public FindDifferences(Window parent, ILongTermArchivingController controller, WindowsPowermanagement powermanagement)
        {
            Owner = parent;

            Controller = controller;

            InitializeComponent();

            // Puts the buttons into the idle state before the progress manager exists, so a fresh
            // window can start a scan at once.
            SwitchButtonsOnEnd();

            _progressBarManager = new ProgressBarManager(this.Dispatcher, this, progressBar, labelFilename, labelRemainingTime, powermanagement);
            // The manager calls this back when the scan ends; that callback is the only place the
            // buttons return to idle after a run.
            _progressBarManager.OnEndOfScan = this.OnEndOfScan;

            InitEntryfields();
        }

        /// <summary>
        /// An empty or whitespace stored location leaves the text box at its XAML default rather
        /// than overwriting it with blank.
        /// </summary>
        private void InitEntryfields()
        {
            if(!string.IsNullOrWhiteSpace(Controller.Settings.ExternalMediumLocation))
            {
                entryfieldMedium.Text = Controller.Settings.ExternalMediumLocation;
            }
        }
        #endregion constructors

        #region event handlers
        private void SelectFolder_Click(object sender, RoutedEventArgs e)
        {
            CommonOpenFileDialog dialog = new CommonOpenFileDialog();
            // The picker opens at whatever the text box currently holds; choosing a folder stores
            // it in the settings immediately, even if no scan follows.
            dialog.IsFolderPicker = true;
            dialog.DefaultDirectory = entryfieldMedium.Text;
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
            // A non-existent folder shows a message and aborts before any settings change or
            // button switch.
            if(MediumLocationIsInvalid())
            { 
                return; 
            }

            // Also covers a path typed by hand, which the folder picker never saw.
            SaveChangeMediumLocation();

            SwitchButtonsOnStart();
            Controller.FindDifferences();
            // The progress object is read from the controller only after the comparison has been
            // started.
            _progressBarManager.Start(Controller.FindDifferencesProgress);
        }

        void SaveChangeMediumLocation()
        {
            // Writes only when the text differs, so an unchanged path does not reassign the
            // setting.
            if (entryfieldMedium.Text != Controller.Settings.ExternalMediumLocation)
            {
                Controller.Settings.ExternalMediumLocation = entryfieldMedium.Text;
            }
        }

        private bool MediumLocationIsInvalid()
        {
            if (!System.IO.Directory.Exists(entryfieldMedium.Text))
            {
                MessageBoxWindow.Show(this, "Bitte wählen sie ein vorhandenes Laufwerk aus!");
                return true;
            }
            return false;
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            if (_closeButtonWillActuallyCloseTheDialog)
            {
                Close();
                return;
            }

            // Reached only while a scan runs; the buttons are not reset here.
            Controller.CancelFindDifferences();
        }

        private void OnEndOfScan(Progress progress)
        {
            SwitchButtonsOnEnd();
            // The finished progress is passed on so its protocol can be opened in an outside
            // viewer.
            ExternalProgramManager.OpenProtocolInExternalViewer(progress);
        }

        void SwitchButtonsOnStart()
        {
            buttonOK.IsEnabled = false;
            buttonClose.Content = "Abbruch";
            _closeButtonWillActuallyCloseTheDialog = false;

            // Clears the bar so a previous run's fill does not show at the start of a new one.
            progressBar.Value = 0;
        }

        void SwitchButtonsOnEnd()
        {
            _closeButtonWillActuallyCloseTheDialog = true;
            buttonOK.IsEnabled = true;
            buttonClose.Content = "Schließen";
        }
        #endregion event handlers
    }
}
