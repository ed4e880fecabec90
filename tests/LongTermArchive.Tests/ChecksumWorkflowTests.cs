/*
 * Tests that run the controller's jobs one after another on folders built for each test. Each test
 * then checks the final progress message: its counts, its message text and the files the job left
 * behind.
 */
using System.IO;
using System.Linq;
using System.Threading;

using DomainLogic;
using Models;
using Xunit;

namespace LongTermArchive.Tests
{
    /// <summary>
    /// The chain create checksums, save to medium, find differences, and the rules it rests on.
    /// </summary>
    public class ChecksumWorkflowTests : ControllerTest
    {
        [Fact]
        public void Chain_OnOneArchiveFolder_CarriesTheChecksumsToTheMedium()
        {
            // One file sits in a subfolder, so "2 Dateien" shows that the count includes nested
            // files.
            string archive = MakeFolder("archive", ("a.txt", "a"), ("x/b.txt", "b"));
            string medium = MakeFolder("medium");
            Controller.Settings = new Settings { ArchiveLocation = archive, ExternalMediumLocation = medium };

            var created = Run(Controller.CreateChecksums, Controller.CreateChecksumsProgress);
            Assert.Contains("2 Dateien wurden bearbeitet", created.Messages);
            // The argument is the simulation flag, so false means the files are really written to
            // the medium.
            var saved = Run(() => Controller.SaveToMedium(false), Controller.SaveToMediumProgress);
            Assert.False(saved.EndedWithErrors, saved.Messages);

            var allOk = Run(Controller.FindDifferences, Controller.FindDifferencesProgress);
            Assert.False(allOk.EndedWithErrors, allOk.Messages);
            // Both files match their checksums, so the counts of valid, defect and inconclusive
            // files are (2, 0, 0).
            Assert.Equal((2, 0, 0), (allOk.ValidFiles, allOk.DefectFiles, allOk.InconclusiveFiles));

            // Only a.txt on the medium changes, giving one valid and one defect file. The protocol
            // file named in Filename records the changed path.
            WriteFile(Path.Combine(medium, "a.txt"), "changed");
            var changed = Run(Controller.FindDifferences, Controller.FindDifferencesProgress);
            Assert.Equal((1, 1), (changed.ValidFiles, changed.DefectFiles));
            Assert.Contains(Path.Combine(medium, "a.txt") + ": Datei ist auf dem Medium verändert!", File.ReadAllText(changed.Filename));
        }

        [Fact]
        public void FindDifferences_UsesTheNewestChecksumFile()
        {
            string archive = MakeFolder("archive", ("a.txt", "first"));
            // The medium is the archive itself, so FindDifferences checks the archive against its
            // own checksum lists with no SaveToMedium step.
            Controller.Settings = new Settings { ArchiveLocation = archive, ExternalMediumLocation = archive };
            Run(Controller.CreateChecksums, Controller.CreateChecksumsProgress);
            // the checksum file is named after the second it was made in
            Thread.Sleep(1100);
            // If the first, older list were used, a.txt would count as defect. A result of (1, 0)
            // shows that the newer list wins, even though both lists stay in LTA.
            WriteFile(Path.Combine(archive, "a.txt"), "second");
            Run(Controller.CreateChecksums, Controller.CreateChecksumsProgress);

            var end = Run(Controller.FindDifferences, Controller.FindDifferencesProgress);

            Assert.Equal(2, Directory.GetFiles(Path.Combine(archive, "LTA"), "*.ltachecksums").Length);
            Assert.Equal((1, 0), (end.ValidFiles, end.DefectFiles));
        }

        [Fact]
        public void CreateChecksums_WithSeveralFolders_WritesEachFolderItsOwnList()
        {
            string a = MakeFolder("A", ("a.txt", "from A"));
            string b = MakeFolder("B", ("a.txt", "from B"));
            var settings = new Settings { MultipleArchiveLocations = true };
            // The destinations play no part in what this test checks.
            settings.LocationPairs.Add(new Settings.LocationPair(a, "unused"));
            settings.LocationPairs.Add(new Settings.LocationPair(b, "unused"));
            Controller.Settings = settings;

            var end = Run(Controller.CreateChecksums, Controller.CreateChecksumsProgress);

            // The folders are listed one per line, in the order of the pairs.
            Assert.Contains(a + "\n" + b + "\n", end.Messages);
            foreach (var folder in new[] { a, b })
            {
                // Both folders hold a file named a.txt, so a single key per list shows that each
                // list covers only its own folder.
                var checksums = ChecksumFileManager.ReadChecksumFile(ChecksumFileManager.FindChecksumFileOnMedium(folder));
                Assert.Equal("a.txt", checksums.Keys.Single());
            }
        }

        [Fact]
        public void CreateChecksums_Cancelled_EndsWithTheAbortMessageAlone()
        {
            string a = MakeFolder("A");
            for (int i = 0; i < 20; i++)
            {
                // Twenty files of 1 MiB (1 << 20 characters) keep the job busy in A when the
                // cancel arrives.
                WriteFile(Path.Combine(a, $"d{i}", "big.bin"), new string('x', 1 << 20));
            }
            string b = MakeFolder("B", ("b.txt", "b"));
            var settings = new Settings { MultipleArchiveLocations = true };
            settings.LocationPairs.Add(new Settings.LocationPair(a, "unused"));
            settings.LocationPairs.Add(new Settings.LocationPair(b, "unused"));
            Controller.Settings = settings;

            Controller.CreateChecksums();
            // Waiting for the first message makes sure the job has begun before it is cancelled.
            while (Controller.CreateChecksumsProgress.IsEmpty)
            {
                Thread.Sleep(1);
            }
            Controller.CancelCreateChecksums();
            var end = WaitForEnd(Controller.CreateChecksumsProgress);

            // The message holds the abort text alone, with no summary of any folder.
            Assert.Equal("Erstellung abgebrochen", end.Messages);
            Thread.Sleep(500);
            // After half a second there is still no second End message, so the run does not go on
            // into B.
            Assert.DoesNotContain(Controller.CreateChecksumsProgress, p => p.End);
            // An empty result means B received no checksum file.
            Assert.Equal("", ChecksumFileManager.FindChecksumFileOnMedium(b));
        }
    }
}
