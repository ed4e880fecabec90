using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Models
{
    public class Settings : INotifyPropertyChanged
    {
        public string ArchiveLocation { get; set; }
        public bool IntroductionWasShown { get; set; }
        public bool DisableUpdate { get; set; }
        public string ExternalMediumLocation { get; set; }
        public string ExternalMediumLocation2 { get; set; }
        public bool MultipleArchiveLocations { get; set; }
        public bool NoInfoAtTheEndOfAnalysis { get; set; }
        public List<LocationPair> LocationPairs { get; set; } = new List<LocationPair>();
        /// <summary>
        /// The media the user has checked so far, shown in the main window's list.
        /// </summary>
        public List<Medium> Media { get; set; } = new List<Medium>();

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// A source folder of the archive and the folder on the medium it is saved to.
        /// </summary>
        public class LocationPair
        {
            public string Src { get; set; }
            public string Dst { get; set; }

            public LocationPair()
            {
            }

            public LocationPair(string src, string dst)
            {
                Src = src;
                Dst = dst;
            }
        }

        /// <summary>
        /// Takes over the locations and the introduction flag. DisableUpdate keeps its current
        /// value. A null argument throws.
        /// </summary>
        public void CopyFrom(Settings newSettings)
        {
            ArchiveLocation = newSettings.ArchiveLocation;
            IntroductionWasShown = newSettings.IntroductionWasShown;
            ExternalMediumLocation = newSettings.ExternalMediumLocation;
        }

        /// <summary>
        /// Takes over every property. The pair list is copied with new pairs; the media list is
        /// copied but keeps its Medium objects, so a grid that shows them still edits the settings.
        /// </summary>
        public void CopyPropertiesFrom(Settings other)
        {
            ArchiveLocation = other.ArchiveLocation;
            IntroductionWasShown = other.IntroductionWasShown;
            DisableUpdate = other.DisableUpdate;
            ExternalMediumLocation = other.ExternalMediumLocation;
            ExternalMediumLocation2 = other.ExternalMediumLocation2;
            MultipleArchiveLocations = other.MultipleArchiveLocations;
            NoInfoAtTheEndOfAnalysis = other.NoInfoAtTheEndOfAnalysis;
            LocationPairs = other.LocationPairs.Select(p => new LocationPair(p.Src, p.Dst)).ToList();
            Media = other.Media.ToList();
        }

        public Settings Clone()
        {
            var clone = new Settings();
            clone.CopyPropertiesFrom(this);
            return clone;
        }

        public void NotifyPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// With several archive folders at least one pair must exist, else ArchiveLocation must be
        /// filled in.
        /// </summary>
        public bool ArchiveLocationHasBeenSet()
        {
            if (MultipleArchiveLocations)
            {
                return LocationPairs.Any();
            }
            return !string.IsNullOrWhiteSpace(ArchiveLocation);
        }

        /// <summary>
        /// The source folders a run uses, one per line.
        /// </summary>
        public string FormatSourceLocations()
        {
            if (MultipleArchiveLocations)
            {
                return string.Join("\n", LocationPairs.Select(p => p.Src));
            }
            return ArchiveLocation;
        }
    }
}
