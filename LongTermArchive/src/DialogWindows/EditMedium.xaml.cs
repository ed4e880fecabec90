using System.Windows;

using Models;

namespace LongTermArchive.DialogWindows
{
    /// <summary>
    /// Edits one medium of the media list. OK writes the fields back and returns true; "Löschen"
    /// sets DeleteMedium and returns false; Abbrechen returns false and changes nothing.
    /// </summary>
    public partial class EditMedium : Window
    {
        public bool DeleteMedium { get; private set; }

        private Medium _medium;

        public EditMedium(Medium medium)
        {
            _medium = medium;
            InitializeComponent();
            entryfieldName.Text = medium.Name;
            entryfieldNotes.Text = medium.Notes;
            entryfieldLocation.Text = medium.Location;
        }

        private void Save_Click(object sender, RoutedEventArgs e)
        {
            _medium.Name = entryfieldName.Text;
            _medium.Notes = entryfieldNotes.Text;
            _medium.Location = entryfieldLocation.Text;
            DialogResult = true;
        }

        private void Delete_Click(object sender, RoutedEventArgs e)
        {
            DeleteMedium = true;
            DialogResult = false;
        }
    }
}
