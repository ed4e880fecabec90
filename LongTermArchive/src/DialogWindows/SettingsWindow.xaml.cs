/*
 * Edits a Settings object in place through a property grid and reports the outcome through
 * DialogResult. A clone taken in the constructor is copied back on Cancel, so the caller's object
 * is unchanged after a cancel. Turning on multiple archive locations opens the
 * EditMultipleArchiveFolders sub-window; confirming it sets ArchiveLocation to the placeholder
 * "\mehrere\" and closes this window as saved. Save accepts that placeholder or any existing or
 * blank archive folder.
 */
using DomainLogic;
using Microsoft.WindowsAPICodePack.Dialogs;
using Models;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using Xceed.Wpf.Toolkit.PropertyGrid;

namespace LongTermArchive.DialogWindows
{
    /// <summary>
    /// Interaction logic for SettingsWindow.xaml
    /// </summary>
    public partial class SettingsWindow : Window
    {
        #region properties
        /// <summary>
        /// The same instance the caller passed in, not a copy, so it holds the edits whatever the
        /// dialog result.
        /// </summary>
        public Settings ChangedSettings
        {
            get
            {
                return _settings;
            }
        }

        Settings _settings;
        Settings _settingsBackup;
        HelpTexts _texts;
        Dispatcher _dispatcher;
        /// <summary>
        /// Guards against a second sub-window opening while one is shown modally, since both grid
        /// events can call OpenMultipleArchiveSettings.
        /// </summary>
        bool _subWindowIsAlreadyOpen = false;
        #endregion properties

        #region constructors
        public SettingsWindow(Settings settings, HelpTexts texts, Dispatcher dispatcher)
        {
            _texts = texts;
            _dispatcher = dispatcher;
            _settings = settings;
            // Backup used only by Cancel_Click to undo in-place edits.
            _settingsBackup = _settings.Clone();

            InitializeComponent();

            // Existing location pairs force the flag on before the grid binds, so the grid shows
            // the mode the data is in.
            if (_settings.LocationPairs.Any())
            {
                _settings.MultipleArchiveLocations = true;
            }

            _propertyGrid.SelectedObject = _settings;

            KeyUp += (object sender, System.Windows.Input.KeyEventArgs e) =>
            {
                // Return closes without setting DialogResult and without restoring the backup, so
                // edits stay in the settings object.
                if (e.Key == System.Windows.Input.Key.Return)
                {
                    this.Close();
                }
            };
        }
        #endregion constructors

        #region event handlers
        void InitializeArchiveLocationIfInvalid()
        {
            if (LocationIsInvalid(_settings.ArchiveLocation))
            {
                _settings.ArchiveLocation = "C:\\";
            }
        }

        private void Save_Click(object sender, RoutedEventArgs e)
        {
            // The placeholder written for multiple locations is not a real folder and would fail
            // the existence check.
            if (_settings.ArchiveLocation != "\\mehrere\\")
            {
                if (LocationIsInvalid(_settings.ArchiveLocation))
                {
                    MessageBox.Show("Archivspeicherort existiert nicht!");
                    return;
                }
            }

            DialogResult = true;
            this.Close();
        }

        /// <summary>
        /// Only a non-blank path that does not exist is invalid; null, empty or whitespace counts
        /// as valid, for example "" gives false.
        /// </summary>
        bool LocationIsInvalid(string location)
        {
            return !string.IsNullOrWhiteSpace(location) && !System.IO.Directory.Exists(location);
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            // Copies the constructor's clone back onto the shared object, undoing every edit made
            // through the grid.
            _settings.CopyPropertiesFrom(_settingsBackup);
            DialogResult = false;
            this.Close();
        }

        private void _propertyGrid_SelectedPropertyItemChanged(object sender, RoutedPropertyChangedEventArgs<Xceed.Wpf.Toolkit.PropertyGrid.PropertyItemBase> e)
        {
            // Selecting the row while the flag is already on reopens the editor for the pairs.
            if (_propertyGrid.SelectedProperty as string == "MultipleArchiveLocations")
            {
                if (_settings.MultipleArchiveLocations)
                {
                    OpenMultipleArchiveSettings();
                }
            }
        }

        private void _propertyGrid_PropertyValueChanged(object sender, Xceed.Wpf.Toolkit.PropertyGrid.PropertyValueChangedEventArgs e)
        {
            // When the flag is on after the change, the editor opens. When it is off after
            // changing from true to false, the change is marked handled and the flag is set back
            // to true, so the grid cannot switch the mode off.
            if ((e.OriginalSource as Xceed.Wpf.Toolkit.PropertyGrid.PropertyItem).PropertyName == "MultipleArchiveLocations")
            {
                if (_settings.MultipleArchiveLocations)
                {
                    OpenMultipleArchiveSettings();
                }
                else
                {
                    if (!(bool)e.OldValue && (bool)e.NewValue)
                    {
                        AskUserIfSheWantsToSwitchToMultipleArchiveFolders();
                    }
                    else if ((bool)e.OldValue && !(bool)e.NewValue)
                    {
                        e.Handled = true;
                        _settings.MultipleArchiveLocations = true;
                        _settings.NotifyPropertyChanged("MultipleArchiveLocations");
                    }
                }
            }
        }

        private void AskUserIfSheWantsToSwitchToMultipleArchiveFolders()
        {
            MessageBoxWindow dialog = new MessageBoxWindow(this)
            {
                Title = _texts.Data[HelpTexts.ID.QUESTION].Recommendation,
                ContentBox = { Text = _texts.Data[HelpTexts.ID.MULTIPLEARCHIVEFOLDERS].Recommendation }
            };
            dialog.PanelOk.Visibility = Visibility.Hidden;
            dialog.PanelYesNo.Visibility = Visibility.Visible;

            dialog.ShowDialog();

            // Declining sets the flag back to false and notifies the grid so it shows the reverted
            // value.
            if (dialog.MessageBoxResult != MessageBoxResult.Yes)
            {
                _settings.MultipleArchiveLocations = false;
                _settings.NotifyPropertyChanged("MultipleArchiveLocations");
            }
            else
            {
                OpenMultipleArchiveSettings();
            }
        }

        private void OpenMultipleArchiveSettings()
        {
            // If the sub-window throws, the guard flag is not cleared.
            if (_subWindowIsAlreadyOpen) return;
            _subWindowIsAlreadyOpen = true; 
            
            OpenMultipleArchiveSettings_internal(); 
            
            _subWindowIsAlreadyOpen = false;
        }
        
        private void OpenMultipleArchiveSettings_internal()
        {
            var subWindow = new EditMultipleArchiveFolders(this, _settings, _texts);
            subWindow.Owner = this;
            subWindow.ShowDialog();

            // On confirm, the flag and the placeholder location are set and announced to the grid,
            // and this window closes with DialogResult true.
            if (subWindow.DialogResult == true)
            {
                _settings.MultipleArchiveLocations = true;
                _settings.NotifyPropertyChanged("MultipleArchiveLocations");

                _settings.ArchiveLocation = "\\mehrere\\";
                _settings.NotifyPropertyChanged("ArchiveLocation");

                DialogResult = true;
                this.Close();
            }
            else
            {
                // A cancelled sub-window turns the mode off only when no pairs exist; with
                // existing pairs the flag stays on.
                if (!_settings.LocationPairs.Any())
                {
                    _settings.MultipleArchiveLocations = false;
                    _settings.NotifyPropertyChanged("MultipleArchiveLocations");
                }
            }
        }
        #endregion event handlers
    }
}
