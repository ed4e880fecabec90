// Stand-in for Priretro.UI.LayoutManager of the Priretro library, which no registry serves.
// It keeps a window's position and size between runs.
using System;
using System.Globalization;
using System.IO;
using System.Windows;

namespace Priretro.UI
{
    /// <summary>
    /// The file lives in the user's application-data folder, fixed at construction, so a later
    /// change of the current directory does not move it. The stored bounds are applied when the
    /// window is initialised, after the XAML has set its own size.
    /// </summary>
    public class LayoutManager
    {
        private readonly Window _window;
        private readonly string _file;

        public LayoutManager(Window window, string name)
        {
            _window = window;
            _file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                "Langzeitarchivierung", name + ".layout");
            _window.SourceInitialized += (sender, e) => Apply();
        }

        public void Save()
        {
            Rect bounds = _window.WindowState == WindowState.Normal
                ? new Rect(_window.Left, _window.Top, _window.Width, _window.Height)
                : _window.RestoreBounds;
            Directory.CreateDirectory(Path.GetDirectoryName(_file));
            File.WriteAllText(_file, bounds.ToString(CultureInfo.InvariantCulture));
        }

        private void Apply()
        {
            if (!File.Exists(_file)) return;
            Rect bounds = Rect.Parse(File.ReadAllText(_file));
            _window.Left = bounds.Left;
            _window.Top = bounds.Top;
            _window.Width = bounds.Width;
            _window.Height = bounds.Height;
        }
    }
}
