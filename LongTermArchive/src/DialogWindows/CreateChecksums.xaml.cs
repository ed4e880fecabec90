/*
 * A dialog that starts the controller's checksum run and follows it until it ends. Save_Click
 * starts the job, then hands the job's progress queue to a ProgressBarManager. At the End message
 * the manager calls OnEndOfScan, which restores the buttons and opens the protocol. One flag
 * decides whether the close button closes the dialog or cancels the run.
 */
using System.Windows;
using Contracts;
using Models;
using Priretro.Powermanagement;

namespace LongTermArchive.DialogWindows
{
    /// <summary>
    /// Writes the checksum files of the archive folders, like the CheckMedium dialog follows a
    /// medium check.
    /// </summary>
    public partial class CreateChecksums : Window
    {
        /// <summary>
        /// The close button closes the dialog when no run is going, and cancels the run otherwise.
        /// </summary>
        private bool _closeButtonWillActuallyCloseTheDialog;
        internal HelpTexts Texts { get; set; }
        public ILongTermArchivingController Controller { get; internal set; }
        private ProgressBarManager _progressBarManager;

        public CreateChecksums(Window parent, ILongTermArchivingController controller, WindowsPowermanagement powermanagement)
        {
            Owner = parent;
            Controller = controller;
            InitializeComponent();
            // InitializeComponent must come first, because the manager keeps the named controls it
            // creates.
            _progressBarManager = new ProgressBarManager(Dispatcher, this, progressBar, labelFilename, labelRemainingTime, powermanagement);
            _progressBarManager.OnEndOfScan = new ProgressBarManager.OnEndOfScan_delegate(OnEndOfScan);
            // The dialog opens idle: OK is enabled and the close button closes.
            SwitchButtonsOnEnd();
            labelArchiveLocation.Content = Controller.Settings.FormatSourceLocations();
        }

        private void Save_Click(object sender, RoutedEventArgs e)
        {
            // Without an archive location no run starts and the buttons stay idle.
            if (!Controller.Settings.ArchiveLocationHasBeenSet())
            {
                MessageBoxWindow.Show(this, "Bitte stellen Sie in den Einstellungen die Pfade zu Ihrem Archiv ein.\nDrücken Sie auf das Zahnrad-Symbol");
                return;
            }

            // The buttons switch before the job starts, so the close button already cancels. The
            // manager polls the queue that CreateChecksums fills.
            SwitchButtonsOnStart();
            Controller.CreateChecksums();
            _progressBarManager.Start(Controller.CreateChecksumsProgress);
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            if (_closeButtonWillActuallyCloseTheDialog)
            {
                Close();
            }
            else
            {
                // Cancelling only asks the job to stop. The dialog stays in run mode until the End
                // message reaches OnEndOfScan.
                Controller.CancelCreateChecksums();
            }
        }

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
