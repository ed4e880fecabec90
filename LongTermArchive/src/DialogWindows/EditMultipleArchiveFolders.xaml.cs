using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using Models;

namespace LongTermArchive.DialogWindows
{
    /// <summary>
    /// Edits the archive folders as pairs of source and destination. The grid works on copies:
    /// OK stores them in the settings and returns true, Abbrechen leaves the settings as they were.
    /// </summary>
    public partial class EditMultipleArchiveFolders : Window
    {
        private Settings _settings;
        private ObservableCollection<Settings.LocationPair> _pairs;

        public EditMultipleArchiveFolders(Window parent, Settings settings, HelpTexts texts)
        {
            Owner = parent;
            _settings = settings;
            InitializeComponent();
            _pairs = new ObservableCollection<Settings.LocationPair>(
                settings.LocationPairs.Select(p => new Settings.LocationPair(p.Src, p.Dst)));
            datagridPairs.ItemsSource = _pairs;
        }

        /// <summary>
        /// Rows without a source are dropped.
        /// </summary>
        private void Save_Click(object sender, RoutedEventArgs e)
        {
            datagridPairs.CommitEdit(DataGridEditingUnit.Row, true);
            _settings.LocationPairs = _pairs.Where(p => !string.IsNullOrWhiteSpace(p.Src)).ToList();
            DialogResult = true;
        }
    }
}
