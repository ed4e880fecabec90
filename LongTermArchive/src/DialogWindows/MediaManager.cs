using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;

using DomainLogic;

using Models;

namespace LongTermArchive.DialogWindows
{
    /// <summary>
    /// The list of known media, kept in Settings.Media.
    /// </summary>
    public class MediaManager
    {
        private Settings _settings;

        public MediaManager(Settings settings)
        {
            _settings = settings;
        }

        /// <summary>
        /// A new list on every call, so a grid that gets it as ItemsSource again shows the changes.
        /// </summary>
        public List<Medium> Items => _settings.Media.ToList();

        public void DeleteItem(Medium medium)
        {
            _settings.Media.Remove(medium);
        }

        /// <summary>
        /// Names the medium by its volume label (the location itself where there is none) and adds
        /// it when no medium of that name is listed. A location that is no existing folder is left
        /// alone.
        /// </summary>
        public void CheckIfMediumIsKnown(string location, Window owner)
        {
            if (!Directory.Exists(location)) return;

            string name = new DirectoryManager().GetVolumeName(location);
            if (string.IsNullOrWhiteSpace(name))
            {
                name = location;
            }
            if (_settings.Media.Any(m => m.Name == name)) return;

            _settings.Media.Add(new Medium(name) { Location = location });
            MessageBoxWindow.Show(owner, "Das Medium '" + name + "' war noch nicht bekannt und wurde in die Liste der Medien aufgenommen.");
        }
    }
}
