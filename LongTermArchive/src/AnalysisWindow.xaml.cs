/*
 * Shows the results of an archive analysis in two grids. The controller runs the analysis and puts
 * Progress entries into its ArchiveProgress queue, and a 100 ms dispatcher timer drains that queue
 * on the UI thread. Drained entries go into the left list of files, and each one also updates a
 * count and total size per extension in the right grid. An entry flagged EndOfData stops the timer
 * and replaces the running tally with the controller's final file-type list, which gets help
 * texts, is appended to two report files and is announced. Selecting a type filters the file list,
 * and a right-click popup, double-clicks and cell edits open, convert, delete or rename the
 * selected file.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

using Priretro.ShellFunctions;
using Priretro.WPF;

using Contracts;

using LongTermArchive.DialogWindows;

using Models;

namespace LongTermArchive
{
    /// <summary>
    /// Interaction logic for AnalysisWindow.xaml
    /// </summary>
    public partial class AnalysisWindow : Window
    {
        /// <summary>
        /// Help texts keyed by extension and by HelpTexts.ID values; they supply the per-type
        /// description and advice and the text of the closing message.
        /// </summary>
        private HelpTexts         _texts;
        /// <summary>
        /// All entries received so far; the left grid shows this collection directly unless a type
        /// filter has swapped in a filtered copy.
        /// </summary>
        private ObservableCollection<Progress> _filesItemsSource;
        /// <summary>
        /// Running per-extension tally built while entries arrive; the right grid stops showing it
        /// once the final list from the end marker is bound.
        /// </summary>
        private ObservableCollection<ArchiveFileType> _typesItemsSource;
        /// <summary>
        /// Created by StartTimer and null until the analysis starts, which is why StopTimer checks
        /// it first.
        /// </summary>
        private DispatcherTimer _timer;
        private DataGridExtensions _leftDatagridExtensions;
        private PopupManager _popupManager;

        public ILongTermArchivingController Controller { get; internal set; }


        /// <summary>
        /// Only stores its inputs; the lists, grids and analysis are set up in Window_Loaded, so
        /// Controller and its Settings must be usable by then.
        /// </summary>
        public AnalysisWindow(Window parent,ILongTermArchivingController controller, HelpTexts texts)
        {
            Owner = parent;
            Controller = controller;
            _texts = texts;

            InitializeComponent();
        }


        /// <summary>
        /// The order matters: the lists must exist before the grids bind to them, and the timer's
        /// tick uses the left grid helper, so both grids are prepared before StartAnalysis. Without
        /// an archive location the window closes and nothing is started.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (ArchiveLocationIsInvalid()) { return; }

            InitWorkingLists();
            InitLeftGrid();
            InitRightGrid();

            StartAnalysis();
        }

        private void InitWorkingLists()
        {
            _filesItemsSource = new ObservableCollection<Progress>();
            _typesItemsSource = new ObservableCollection<ArchiveFileType>();
        }

        private void Window_Unloaded(object sender, RoutedEventArgs e)
        {
            StopTimer();
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Acts only while the controller has a progress queue; it cancels the background
            // analysis and stops the timer so the queue is no longer polled.
            if (Controller?.ArchiveProgress == null) { return; }

            Controller.CancelAnalysis();
            StopTimer();
        }

        private bool ArchiveLocationIsInvalid()
        {
            if (!Controller.Settings.ArchiveLocationHasBeenSet())
            {
                MessageBoxWindow.Show(this, "Bitte stellen Sie in den Einstellungen die Pfade zu Ihrem Archiv ein.\nDrücken Sie auf das Zahnrad-Symbol");
                this.Close();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Starts the controller's analysis first and then the timer that collects its output.
        /// </summary>
        private void StartAnalysis()
        {
            if (!Controller.Settings.ArchiveLocationHasBeenSet()) { return; }

            Controller.AnalyzeArchive();
            StartTimer();
        }

        private void InitLeftGrid()
        {
            _leftDatagridExtensions = new DataGridExtensions(this.filesDataGrid);
            InitPopupManagerForLeftDataGrid();
            LeftGrid_SetItemsSource();
        }

        private void LeftGrid_SetItemsSource()
        {
            this.filesDataGrid.ItemsSource = _filesItemsSource;
        }

        private void InitRightGrid()
        {
            RightGrid_SetItemsSource();
        }

        private void RightGrid_SetItemsSource()
        {
            this.fileTypesDataGrid.ItemsSource = _typesItemsSource;
        }

        private void StartTimer()
        {
            // Ticks every 100 ms, ten times a second, on this window's dispatcher, so the handler
            // runs on the UI thread and may change the grids and collections directly.
            _timer = new DispatcherTimer(new TimeSpan(0, 0, 0, 0, 100), DispatcherPriority.Normal,
                TimerEventTenPerSecond,
                this.Dispatcher);

            _timer.Start();
        }

        private void StopTimer()
        {
            if (_timer != null)
                _timer.Stop();
        }

        private void TimerEventTenPerSecond(object sender, EventArgs e)
        {
            CopyDataFromWorkerListToLocalList();
            // _leftDatagridExtensions is created in InitLeftGrid, which Window_Loaded runs before
            // the timer starts.
            _leftDatagridExtensions.ScrollToEnd();
        }

        private void CopyDataFromWorkerListToLocalList()
        {
            // Drains the queue until it is empty or the end marker appears; anything queued behind
            // the marker stays in the queue. For example, if a tick finds three files and then the
            // marker, the three are added and tallied before the final list is shown.
            while (Controller.ArchiveProgress.TryDequeue(out Progress file))
            {
                // The end marker is not a file: it carries the final Filetypes list and is never
                // added to the left grid.
                if (file.EndOfData)
                {
                    StopTimer();
                    FillRightDataGridAndEnd(file.Filetypes);
                    break;
                }

                _filesItemsSource.Add(file);
                FillRightDataGrid(file);
            }

            // Updated on every tick even when nothing arrived, e.g. 'Analyse Ihres Archivs - 120
            // Dateien' after 120 entries.
            Title = $"Analyse Ihres Archivs - { _filesItemsSource.Count } Dateien";
        }

        /// <summary>
        /// Keeps one ArchiveFileType per extension: an unseen extension gets a new row built from
        /// that file, while a known one has its Count raised by one and the file's size added. For
        /// example, .pdf files of 100 and 250 bytes give one row, with 250 added to the
        /// TotalFilesize of the row created from the first file.
        /// </summary>
        private void FillRightDataGrid(Progress file)
        {
            if (WeKnowThisType(file))
            {
                UpdateCountFor(file);
                return;
            }

            Add(file);
        }

        /// <summary>
        /// Matching is case-sensitive string equality, so '.PDF' and '.pdf' become separate rows.
        /// </summary>
        private bool WeKnowThisType(Progress file)
        {
            foreach (ArchiveFileType type in _typesItemsSource)
            {
                if (type.Extension == file.Extension)
                {
                    return true;
                }
            }

            return false;
        }

        private void UpdateCountFor(Progress file)
        {
            foreach (ArchiveFileType type in _typesItemsSource)
            {
                if (type.Extension == file.Extension)
                {
                    type.Count++;
                    type.TotalFilesize += file.FileSize;
                    return;
                }
            }
        }

        private void Add(Progress file)
        {
            _typesItemsSource.Add(new ArchiveFileType(file.Extension, file.FileSize));
        }


        /// <summary>
        /// Runs once, when the end marker arrives. Help texts are looked up first so that the grid
        /// and the report files already carry them, and the message comes last.
        /// </summary>
        private void FillRightDataGridAndEnd(List<ArchiveFileType> filetypes)
        {
            LookupRecommendationsForAllFiletypes(filetypes);

            FillRightDataGrid(filetypes);

            SaveFiletypesinAFile(filetypes);

            ShowAnalysisFinishedMessageBox();
        }

        private void LookupRecommendationsForAllFiletypes(List<ArchiveFileType> filetypes)
        {
            foreach (ArchiveFileType filetype in filetypes)
            {
                string extension = filetype.Extension;

                // Extensions without a help text keep whatever descriptive values the list already
                // had.
                if (_texts.Data.ContainsKey(extension))
                {
                    filetype.FileTypeDescription     = _texts.Data[extension].FileTypeDescription;
                    filetype.Vendor                  = _texts.Data[extension].Vendor;
                    filetype.In50YearsReadable       = _texts.Data[extension].In50YearsReadable;
                    filetype.Recommendation          = _texts.Data[extension].Recommendation;
                }
            }
        }

        /// <summary>
        /// Appends rather than overwrites, to two files named relative to the current working
        /// directory, so every analysis adds lines after earlier runs. One file gets lines like
        /// '.pdf - advice', the other gets C# Data.Add statements built from the same extension and
        /// recommendation.
        /// </summary>
        private void SaveFiletypesinAFile(List<ArchiveFileType> filetypes)
        {
            foreach (ArchiveFileType filetype in filetypes)
            {
                string output  = filetype.Extension + " - " + filetype.Recommendation;
                File.AppendAllText("Analysis-report.txt", output + "\n");

                output         = "\t\t\tData.Add(ID.EXTENSION+\"" + filetype.Extension + "\"\t\t, @\"" + filetype.Recommendation + "\");";
                File.AppendAllText("Analysis-report.cs", output + "\n");
            }
        }


        /// <summary>
        /// Binds the final list directly, so from now on the right grid no longer shows
        /// _typesItemsSource.
        /// </summary>
        private void FillRightDataGrid(List<ArchiveFileType> filetypes)
        {
            this.fileTypesDataGrid.ItemsSource = filetypes;
        }

        private void ShowAnalysisFinishedMessageBox()
        {
            // Checking the dialog's checkbox stores true in this setting, and later analyses then
            // skip the message.
            if (Controller.Settings.NoInfoAtTheEndOfAnalysis) { return; }

            MessageBoxWindow dialog = new MessageBoxWindow(this, checkbox: true);
            
            // Expects the help texts to contain the ANALYSISDONE entry; its Recommendation field
            // holds the message text.
            dialog.ContentBox.Text =  _texts.Data[HelpTexts.ID.ANALYSISDONE].Recommendation;
            dialog.ShowDialog();

            Controller.Settings.NoInfoAtTheEndOfAnalysis = dialog.checkboxDontShowAgain.IsChecked == true;
        }

        private void fileTypesDataGrid_SelectedCellsChanged(object sender, SelectedCellsChangedEventArgs e)
        {
            // The event also fires when the selection is cleared, and then nothing is filtered.
            if (this.fileTypesDataGrid.SelectedItem == null) { return; }
            string extension = (this.fileTypesDataGrid.SelectedItem as ArchiveFileType).Extension;
            FilterLeftGridByExtension(extension);
        }

        private void FilterLeftGridByExtension(string extension)
        {
            // The filter result is a snapshot copy, so entries that arrive later do not appear in
            // it until it is filtered again.
            List<Progress> filteredFiles = _filesItemsSource.Where(p => p.Extension == extension).ToList();

            this.filesDataGrid.ItemsSource = filteredFiles;
        }



#region Popup
        /// <summary>
        /// The left grid's popup gets its menu entries from _PopupManager_OnOpen and reports the
        /// chosen entry to _PopupManager_OnClose.
        /// </summary>
        private void InitPopupManagerForLeftDataGrid()
        {
            _popupManager                = new PopupManager();
            _popupManager.OnOpen        += _PopupManager_OnOpen;
            _popupManager.OnClose       += _PopupManager_OnClose;
        }

        internal void filesDataGrid_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            _popupManager.GetClickedItem<Progress>(e);

            // The popup is placed in the data grid's parent Grid, with the mouse position used as
            // its left and top margin.
            Grid grid = (sender as DataGrid).Parent as Grid;
            Point position     = e.MouseDevice.GetPosition(grid);

            _popupManager.ShowDataGridPopup(grid, new Thickness(position.X, position.Y, 0, 0), "ArchiveFilePopup");
        }

        internal void filesDataGrid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            _popupManager.ClosePopup();
        }

        private void FilesDataGrid_SelectedCellsChanged(object sender, SelectedCellsChangedEventArgs e)
        {
            _popupManager.ClosePopup();
        }

        /// <summary>
        /// Only the tag ArchiveFilePopup yields entries; any other tag gives an empty list and so a
        /// popup of zero height.
        /// </summary>
        private List<object> _PopupManager_OnOpen(string tag)
        {
            List<object> items = new List<object>();

            if (tag == "ArchiveFilePopup")
            {
                items.Add("Speicherort öffnen");
                items.Add("Öffnen");
                items.Add("Umwandeln");
                items.Add("Löschen");
            }

            return items;
        }

        private void _PopupManager_OnClose(object selectedItem)
        {
            // Acts only while a row is selected in the left grid, because every action reads
            // filesDataGrid.SelectedItem; an unknown string does nothing.
            if (selectedItem is string && this.filesDataGrid.SelectedItem != null)
            {
                if (selectedItem as string == "Speicherort öffnen")
                {
                    OpenSelectedDirectoryInWindowsExplorer();
                    return;
                }
                if (selectedItem as string == "Öffnen")
                {
                    OpenSelectedFile();
                    return;
                }
                if (selectedItem as string == "Umwandeln")
                {
                    ConvertFile(selectedItem);
                    return;
                }
                if (selectedItem as string == "Löschen")
                {
                    DeleteFile(selectedItem);
                }
            }
        }

#endregion




        private void OpenSelectedDirectoryInWindowsExplorer()
        {
            // GetDirectoryName turns e.g. D:\Docs\a.pdf into D:\Docs.
            string filename = (this.filesDataGrid.SelectedItem as Progress).Filename;
            string directory = Path.GetDirectoryName(filename);

            ExternalProgramManager.OpenDirectoryInWindowsExplorer(directory);
        }

        private void OpenSelectedFile()
        {
            string filename = (this.filesDataGrid.SelectedItem as Progress).Filename;
            ExternalProgramManager.OpenFileInExternalEditor(filename);
        }

        /// <summary>
        /// Writes a .jpg beside the file for the types whose advice is JPG and that WPF's decoders
        /// read; every other type gets its advice instead.
        /// </summary>
        private void ConvertFile(object selectedItem)
        {
            string filename = (this.filesDataGrid.SelectedItem as Progress).Filename;
            // Lower-casing makes the check case-insensitive, so 'Scan.TIF' qualifies.
            string extension = Path.GetExtension(filename).ToLower();
            if (!new[] { ".gif", ".bmp", ".tif", ".tiff" }.Contains(extension))
            {
                // 'keine' is shown when the help texts have no entry for the extension.
                string advice = _texts.Data.ContainsKey(extension) ? _texts.Data[extension].Recommendation : "keine";
                MessageBoxWindow.Show(this, "Dateien vom Typ '" + extension + "' können hier nicht umgewandelt werden.\nEmpfehlung: " + advice);
                return;
            }

            string jpgFilename = Path.ChangeExtension(filename, ".jpg");
            try
            {
                var encoder = new JpegBitmapEncoder();
                // Only the first frame is encoded, so a multi-page TIFF or animated GIF yields a
                // JPG of its first image; OnLoad reads the source completely during the call.
                encoder.Frames.Add(BitmapDecoder.Create(new Uri(filename), BitmapCreateOptions.None, BitmapCacheOption.OnLoad).Frames[0]);
                // CreateNew throws if the .jpg already exists, so an existing file is not
                // overwritten and the exception is shown instead.
                using (var stream = new FileStream(jpgFilename, FileMode.CreateNew))
                {
                    encoder.Save(stream);
                }
                MessageBoxWindow.Show(this, "Die Datei wurde umgewandelt in:\n" + jpgFilename);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        private void DeleteFile(object selectedItem)
        {
            Progress entry = this.filesDataGrid.SelectedItem as Progress;
            string filename = entry.Filename;

            // The file is deleted from disk before its entry is removed, so if the delete throws,
            // the list stays unchanged.
            if (MessageBox.Show("Datei löschen?", "Frage", MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
            {
                return;
            }
            try
            {
                File.Delete(filename);
                _filesItemsSource.Remove(entry);
                // A filtered view is a copy of the list, so it is filtered anew.
                if (this.filesDataGrid.ItemsSource != _filesItemsSource)
                {
                    FilterLeftGridByExtension(entry.Extension);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        private void filesDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (this.filesDataGrid.SelectedItem == null) { return; }
            // Ctrl with double-click opens the containing folder, while a plain double-click opens
            // the file itself.
            bool ctrlPressed      = Keyboard.IsKeyDown(Key.LeftCtrl)      || Keyboard.IsKeyDown(Key.RightCtrl);


            if (ctrlPressed)
            {
                OpenSelectedDirectoryInWindowsExplorer();
                return;
            }

            OpenSelectedFile();
        }

        private void filesDataGrid_BeginningEdit(object sender, DataGridBeginningEditEventArgs e)
        {
        }

        /// <summary>
        /// Only a committed edit is handled. The edited text is taken as the new full path and,
        /// after a Yes, the file is moved there; after a No the edit is cancelled and the old name
        /// is put back into the box.
        /// </summary>
        private void filesDataGrid_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            if ((e.EditAction != DataGridEditAction.Commit) || (e.EditingElement == null))
            {
                return;
            }

            string filename = (e.EditingElement.DataContext as Progress).Filename;
            TextBox txt = e.EditingElement as TextBox;
            string editedFilename = txt.Text;

            if (filename != editedFilename)
            {
                var result = MessageBox.Show("Datei umbenennen?", "Frage", MessageBoxButton.YesNo, MessageBoxImage.Question);

                if (result == MessageBoxResult.Yes)
                {
                    try
                    {
                        // Exceptions, for example when the target already exists, are shown, and
                        // the edit is not cancelled.
                        File.Move(filename, editedFilename);
                    }
                    catch(Exception ex)
                    {
                        MessageBox.Show(ex.ToString());
                    }
                }
                else
                {
                    e.Cancel = true;
                    txt.Text = filename;
                }
            }
        }
    }
}
