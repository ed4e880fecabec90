using System.Windows;

namespace LongTermArchive.DialogWindows
{
    /// <summary>
    /// The program's message box: a read-only text, an optional "Nicht mehr anzeigen" check box,
    /// and either OK or Ja/Nein (callers switch the panels).
    /// </summary>
    public partial class MessageBoxWindow : Window
    {
        /// <summary>
        /// The button that closed the window; None when it was closed otherwise.
        /// </summary>
        public MessageBoxResult MessageBoxResult { get; private set; }

        public MessageBoxWindow(Window owner, bool checkbox = false)
        {
            Owner = owner;
            InitializeComponent();
            if (checkbox)
            {
                checkboxDontShowAgain.Visibility = Visibility.Visible;
            }
        }

        public static void Show(Window owner, string text)
        {
            new MessageBoxWindow(owner) { ContentBox = { Text = text } }.ShowDialog();
        }

        private void Ok_Click(object sender, RoutedEventArgs e)
        {
            CloseWith(MessageBoxResult.OK);
        }

        private void Yes_Click(object sender, RoutedEventArgs e)
        {
            CloseWith(MessageBoxResult.Yes);
        }

        private void No_Click(object sender, RoutedEventArgs e)
        {
            CloseWith(MessageBoxResult.No);
        }

        private void CloseWith(MessageBoxResult result)
        {
            MessageBoxResult = result;
            Close();
        }
    }
}
