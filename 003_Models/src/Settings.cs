namespace Models
{
    public class Settings
    {
        public string ArchiveLocation { get; set; }
        public bool IntroductionWasShown { get; set; }
        public bool DisableUpdate { get; set; }
        public string ExternalMediumLocation { get; set; }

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
    }
}
