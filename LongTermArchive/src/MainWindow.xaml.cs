/*
 * Main window of the archiving program. It sets up the working directory and the controller, opens
 * each task dialog, shows the list of known media and runs the optional update check. The
 * constructor creates the layout manager, makes a folder under Documents the current directory and
 * creates the controller. Window_Loaded then loads the controller, binds the media list, shows the
 * introduction on the first start and sets up the updater. The task buttons open modal dialogs
 * that share one controller, and most of them save the program settings when the dialog returns
 * true. Closing stops the updater, unloads the controller and saves the layout.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using Contracts;
using DomainLogic;
using Priretro.AutoUpdater;
using LongTermArchive.DialogWindows;
using Models;
using LongTermArchive;
using System.IO;
using Priretro.Powermanagement;
using Priretro.ShellFunctions;
using Priretro.UI;

namespace LongTermArchive
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Passed to the info window, used as the updater's current version and filled into the
        /// update question as the running version.
        /// </summary>
        private const string VERSION = "2020-12-09";



        /// <summary>
        /// A single controller is shared by every dialog this window opens, so they all read and
        /// change the same Settings.
        /// </summary>
        private ILongTermArchivingController _controller;
        private HelpTexts _texts;
        private Updater _updater;
        /// <summary>
        /// Both fields are static and are set by SetOrCreateWorkingDirectory; _programDirectory
        /// keeps the program folder for finding the manual.
        /// </summary>
        private static string _programDirectory;
        private static string _workingDirectory;
        /// <summary>
        /// Created in Window_Loaded from the loaded settings; the media grid is bound to its Items.
        /// </summary>
        private static DialogWindows.MediaManager _mediaManager;
        /// <summary>
        /// Created in Window_Loaded with this window and passed to every task dialog except the
        /// analysis window.
        /// </summary>
        private WindowsPowermanagement _powermanagement;
        private LayoutManager _layoutManager;

        public MainWindow()
        {
            // Created before InitializeComponent under the key "MainWindow"; Window_Closing saves
            // it through Stop_LayoutManager.
            Init_LayoutManager();
            InitializeComponent();
            // Relative paths used later, such as the copied manual and updater.log, resolve
            // against the current directory this sets.
            SetOrCreateWorkingDirectory();
            _controller = new LongTermArchivingController();
            _texts = new HelpTexts();
        }

        /// <summary>
        /// Makes a folder named Langzeitarchivierung under the user's Documents folder the current
        /// directory, and keeps the program's folder in _programDirectory so the bundled manual
        /// can still be found.
        /// </summary>
        private static void SetOrCreateWorkingDirectory()
        {
            // The program's own folder, whatever folder it was started from.
            _programDirectory = AppContext.BaseDirectory.TrimEnd(System.IO.Path.DirectorySeparatorChar);
            // If reading the Documents path throws, the value stays empty, the later directory
            // calls fail, and each failure is shown in a message box while start-up continues.
            _workingDirectory = "";
            try
            {
                // For example, a Documents folder of C:\Users\name\Documents gives
                // C:\Users\name\Documents\Langzeitarchivierung.
                _workingDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + System.IO.Path.DirectorySeparatorChar + "Langzeitarchivierung";
            }
            catch (Exception exception)
            {
                System.Windows.MessageBox.Show(exception.ToString());
            }

            try
            {
                if (!Directory.Exists(_workingDirectory))
                {
                    Directory.CreateDirectory(_workingDirectory);
                }

                System.IO.Directory.SetCurrentDirectory(_workingDirectory);
            }
            catch (Exception exception)
            {
                System.Windows.MessageBox.Show(exception.ToString());
            }

            try
            {
                System.IO.Directory.SetCurrentDirectory(_workingDirectory);
            }
            catch (Exception exception)
            {
                System.Windows.MessageBox.Show(exception.ToString());
            }
        }

        #region MainWindow_Fenster_Behandlung
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            _powermanagement = new WindowsPowermanagement(this);
            // Load has to come first: the media manager is built from the loaded settings, and
            // FirstStart and Init_Updater read them.
            _controller.Load();
            _mediaManager = new LongTermArchive.DialogWindows.MediaManager(_controller.Settings);
            InitMediaList();
            FirstStart();
            Init_Updater();
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // _updater stays null when no updater was created in Init_Updater_internal, so the
            // call is null-conditional.
            _updater?.Stop();
            _controller.Unload();
            Stop_LayoutManager();

        }
        #endregion



        #region Layout_Manager
        private void Init_LayoutManager()
        {
            _layoutManager = new LayoutManager(this, "MainWindow");
        }

        private void Stop_LayoutManager()
        {
            _layoutManager.Save();
        }
        #endregion



        private void Button_Manual_Click(object sender, RoutedEventArgs e)
        {
            Open_PDF_file();
        }

        private void Open_PDF_file()
        {
            // The manual is copied from the program's Documentation folder into the working
            // directory under a name ending in an underscore and opened from there. An existing
            // copy is reused and never overwritten.
            var pdfSource = _programDirectory + @"\Documentation\LongTermArchive-Manual-DE.pdf";
            var pdfDest = "LongTermArchive-Manual-DE_.pdf";
            if (!File.Exists(pdfDest) && File.Exists(pdfSource))
            {
                File.Copy(pdfSource, pdfDest);
            }
            new ExternalPrograms().OpenFileInStandardBrowser(pdfDest);
        }

        private void Button_Click_Analysieren(object sender, RoutedEventArgs e)
        {
            OpenAnalysisWindow();
        }

        private void OpenAnalysisWindow()
        {
            try
            {
                // The analysis window gets the help texts but no power management object, and its
                // result does not lead to a settings save.
                var window = new AnalysisWindow(this, _controller, _texts);
                window.ShowDialog();
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.ToString());
            }
        }

        private void Button_Click_Medium_prüfen(object sender, RoutedEventArgs e)
        {
            try
            {
                // Texts is assigned through the object initializer, so it is set after the
                // constructor has run and before ShowDialog.
                var window = new DialogWindows.CheckMedium(this, _controller, _powermanagement) { Texts = _texts };
                var result = window.ShowDialog();
                if (result == true)
                {
                    _controller.SaveProgramSettings();
                }
                // The media list is refreshed, and the settings saved, whatever the dialog
                // returned.
                RefreshMediaList();
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.ToString());
            }
        }

        private void Button_Click_Prüfinformationen(object sender, RoutedEventArgs e)
        {
            try
            {
                var window = new DialogWindows.CreateChecksums(this, _controller, _powermanagement) { Texts = _texts };
                var result = window.ShowDialog();
                if (result == true)
                {
                    _controller.SaveProgramSettings();
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.ToString());
            }
        }

        private void Button_SaveToMedium_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var window = new DialogWindows.SaveToMedium(this, _controller, _powermanagement) { Texts = _texts };
                var result = window.ShowDialog();
                if (result == true)
                {
                    _controller.SaveProgramSettings();
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.ToString());
            }
        }

        private void Button_Click_Differenzen_finden(object sender, RoutedEventArgs e)
        {
            try
            {
                var window = new DialogWindows.FindDifferences(this, _controller, _powermanagement) { Texts = _texts };
                var result = window.ShowDialog();
                if (result == true)
                {
                    _controller.SaveProgramSettings();
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.ToString());
            }
        }

        private void Button_Click_Medium_umkopieren(object sender, RoutedEventArgs e)
        {
            try
            {
                var window = new DialogWindows.CopyMedium(this, _controller, _powermanagement) { Texts = _texts };
                var result = window.ShowDialog();
                if (result == true)
                {
                    _controller.SaveProgramSettings();
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.ToString());
            }
        }

        #region Einstellungen_InfoDialog
        private void SettingsSymbol_Click(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // The settings window edits the controller's Settings object, and the settings are
                // written only when it returns true.
                var window = new SettingsWindow(_controller.Settings, _texts, Dispatcher) { Owner = this };
                var result = window.ShowDialog();
                if (result == true)
                {
                    _controller.SaveProgramSettings();
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.ToString());
            }
        }

        /// <summary>
        /// Shows the introduction once. After the first start IntroductionWasShown is true, and
        /// this returns at once.
        /// </summary>
        private void FirstStart()
        {
            if (_controller.Settings.IntroductionWasShown == true)
            {
                return;
            }
            try
            {
                var window = new MessageBoxWindow(this, true);
                window.checkboxDontShowAgain.IsChecked = true;
                // The introduction text is the Recommendation of the INTRODUCTION help entry.
                window.ContentBox.Text = _texts.Data[HelpTexts.ID.INTRODUCTION].Recommendation;
                window.ShowDialog();
                _controller.Settings.IntroductionWasShown = window.checkboxDontShowAgain.IsChecked == true;
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.ToString());
            }
            finally
            {
                // The finally block also runs after an exception, so the introduction is marked as
                // shown and the settings are saved on every path past the first check.
                _controller.Settings.IntroductionWasShown = true;
                _controller.SaveProgramSettings();
            }
        }

        private void InfoSymbol_Click(object sender, MouseButtonEventArgs e)
        {
            var window = new DialogWindows.InfoWindow(VERSION) { Owner = this };
            window.ShowDialog();
        }
        #endregion

        #region AutoUpdater
        private void Init_Updater()
        {
            try
            {
                Init_Updater_internal();
            }
            catch (Exception exception)
            {
                System.Windows.MessageBox.Show(exception.ToString());
            }
        }

        private void Init_Updater_internal()
        {
            // No updater is created before the introduction is marked as shown, or when updates
            // are disabled; _updater then stays null.
            if (_controller.Settings.IntroductionWasShown == false)
            {
                return;
            }

            if (_controller.Settings.DisableUpdate == true)
            {
                return;
            }
            _updater = new Updater();
            _updater.PollingIntervalInSeconds = 0;
            _updater.Logfile = "updater.log";
            _updater.CurrentVersion = VERSION;
            _updater.RepositoryURL = @"https://www.archive-updates.example/wp-content/uploads/2020/11/version.html";
            // Unlike RepositoryURL, the start of the download link is written with
            // regular-expression escapes; DownloadLinkEnd gives the ending of the file name.
            _updater.DownloadLinkStart = @"https:\/\/www\.archive-updates\.example\/wp-content\/uploads";
            _updater.DownloadLinkEnd = @"zip";
            _updater.DestinationDirectory = @"C:\Program Files (x86)\Example Software\Langzeitarchivierung";
            // The callback stops polling first. BeginInvoke then queues the notification on this
            // window's dispatcher, so the dialog is shown on the UI thread whatever thread raises
            // the callback.
            _updater.OnUpdateAvailable = new Updater.OnEndProgram_Handler(() =>
            {
                _updater.Stop();
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    Show_Update_notification();
                }));
            });
            if (_controller.Settings.DisableUpdate == false)
            {
                _updater.Start();
            }
        }

        private void Show_Update_notification()
        {
            try
            {
                AskUserIfSheWantsToInstallTheUpdate();
            }
            catch (Exception exception)
            {
                System.Windows.MessageBox.Show(exception.ToString());
            }
        }

        private void AskUserIfSheWantsToInstallTheUpdate()
        {
            // The help text is a format string: {0} receives this program's VERSION and {1} the
            // updater's NewVersion.
            var message = string.Format(_texts.Data[HelpTexts.ID.UPDATEAVAILABLE].Recommendation, VERSION, _updater.NewVersion);
            // The message box shows Yes and No instead of OK.
            var window = new MessageBoxWindow(this) { checkboxDontShowAgain = { IsChecked = true }, ContentBox = { Text = message }, PanelOk = { Visibility = Visibility.Hidden }, PanelYesNo = { Visibility = Visibility.Visible } };
            window.ShowDialog();
            // On Yes the update is started, the updater is stopped and the main window closes,
            // which runs Window_Closing. Any other answer only stops the updater.
            if (window.MessageBoxResult == MessageBoxResult.Yes)
            {
                _updater.StartUpdate();
                _updater.Stop();
                Close();
            }
            else
            {
                _updater.Stop();
            }
        }
        #endregion

        #region Medienliste
        private void InitMediaList()
        {
            datagridMedia.ItemsSource = _mediaManager.Items;
        }

        private void RefreshMediaList()
        {
            // The grid's source is assigned to the media manager's Items again, and the program
            // settings are saved.
            datagridMedia.ItemsSource = _mediaManager.Items;
            _controller.SaveProgramSettings();
        }

        private void MediaList_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var item = datagridMedia.SelectedItem as Medium;
            // A double-click with no selected row, or with a selected item that is not a Medium,
            // does nothing.
            if (item == null) return;
            try
            {
                var window = new DialogWindows.EditMedium(item) { Owner = this };
                var result = window.ShowDialog();
                // True keeps the edits. Otherwise the window's DeleteMedium flag decides whether
                // the medium is removed, and a plain cancel changes nothing.
                if (result == true)
                {
                    _controller.SaveProgramSettings();
                    RefreshMediaList();
                }
                else
                {
                    if (window.DeleteMedium == true)
                    {
                        _mediaManager.DeleteItem(item);
                        _controller.SaveProgramSettings();
                        RefreshMediaList();
                    }
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.ToString());
            }
        }
        #endregion
    }
}
