/*
 * Shows the program version passed in by the caller, filled in when the window loads, and a button
 * that closes the window.
 */
using Contracts;
using LongTermArchive.DialogWindows;
using Microsoft.WindowsAPICodePack.Dialogs;
using System;
using System.Windows;

namespace LongTermArchive.DialogWindows
{
    /// <summary>
    /// Interaction logic for InfoWindow.xaml
    /// </summary>
    public partial class InfoWindow : Window
    {
        #region member variables
        string _version;

        #endregion member variables

        #region constructors
        public InfoWindow(string version)
        {
            _version = version;
            InitializeComponent();
        }
        #endregion constructors

        #region event handlers
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            labelVersion.Content = "Version " + _version;
            // This text is fixed; no version comparison is made here.
            labelVersionCheck.Content = "Sie haben die neueste Version";
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            base.Close();
        }
        #endregion event handlers
    }
}
