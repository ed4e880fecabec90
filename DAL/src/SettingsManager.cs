/*
 * Reads and writes the program Settings through a serializer tied to one fixed file name.
 */
using Priretro.Serialization;
using Models;

namespace DAL {
    public class SettingsManager {
        private const string SETTINGS_FILENAME = "LongTermArchive-Settings.json";

        public Settings LoadProgramSettings() {
            // Each call builds a new serializer, so SettingsManager itself holds no state between
            // loads and saves.
            return new XmlSerializer<Settings>(SETTINGS_FILENAME).Load();
        }
        public void SaveProgramSettings(Settings settings) {
            new XmlSerializer<Settings>(SETTINGS_FILENAME).Save(settings);
        }
    }
}
