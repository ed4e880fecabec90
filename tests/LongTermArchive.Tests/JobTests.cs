/*
 * Runs each job end to end on small folder trees built under Root, then checks the final Progress
 * message and the log or checksum file the job wrote. Every test sets Controller.Settings before
 * it starts a job, because the jobs take their folders from it. Some tests chain jobs on the same
 * folders: FindDifferences needs a checksum file that CreateChecksums writes first, and
 * SaveToMedium runs a simulation before the real copy.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

using DomainLogic;
using Models;
using Xunit;

namespace LongTermArchive.Tests
{
    /// <summary>
    /// One test for each job that MainWindow's buttons start.
    /// </summary>
    public class JobTests : ControllerTest
    {
        [Fact]
        public void Analyse_TotalsPerExtension_EachRunStartsAfresh()
        {
            // a.pdf holds 5 bytes and sub/B.PDF holds 3, in another folder and with an upper-case
            // extension, yet both must count as one ".pdf" entry: Count 2, TotalFilesize 5 + 3 =
            // 8.
            string archive = MakeFolder("archive", ("a.pdf", "12345"), ("sub/B.PDF", "123"));
            // 200 one-byte .txt files give Count 200 and TotalFilesize 200, and the expected order
            // lists .txt before .pdf.
            for (int i = 0; i < 200; i++)
            {
                WriteFile(Path.Combine(archive, $"t{i}.txt"), "x");
            }
            Controller.Settings = new Settings { ArchiveLocation = archive };

            // The same controller analyses twice; the second run must show the same totals, so
            // counts from the first run must not carry over.
            for (int run = 0; run < 2; run++)
            {
                var end = Run(Controller.AnalyzeArchive, Controller.ArchiveProgress);

                // A finished analysis ends with EndOfData rather than End; Messages is passed so a
                // failure shows what the job reported.
                Assert.True(end.EndOfData, end.Messages);
                Assert.Equal(new[] { ".txt", ".pdf" }, end.Filetypes.Select(t => t.Extension));
                Assert.Equal(200, end.Filetypes[0].Count);
                Assert.Equal(200, end.Filetypes[0].TotalFilesize);
                Assert.Equal(2, end.Filetypes[1].Count);
                Assert.Equal(8, end.Filetypes[1].TotalFilesize);
            }
        }

        [Fact]
        public void CreateChecksums_WritesOneLinePerFileIntoTheArchivesLtaFolder()
        {
            // "sub" is walked before "System Volume Information", which stays left out
            string archive = MakeFolder("archive", ("sub/b.txt", "bbb"), ("System Volume Information/x.txt", "x"));
            // 2000 top-level files plus sub/b.txt give the 2001 files expected below; x.txt in the
            // excluded folder would have made it 2002.
            for (int i = 0; i < 2000; i++)
            {
                WriteFile(Path.Combine(archive, $"f{i}.txt"), i.ToString());
            }
            Controller.Settings = new Settings { ArchiveLocation = archive };

            var end = Run(Controller.CreateChecksums, Controller.CreateChecksumsProgress);

            Assert.False(end.EndedWithErrors, end.Messages);
            Assert.Contains(archive, end.Messages);
            Assert.Contains("2001 Dateien wurden bearbeitet", end.Messages);
            Assert.True(File.Exists(end.Filename));
            // The checksum file is looked up the same way the other jobs find it, and it must sit
            // in the archive's LTA subfolder.
            string checksumFile = ChecksumFileManager.FindChecksumFileOnMedium(archive);
            Assert.Equal(Path.Combine(archive, "LTA"), Path.GetDirectoryName(checksumFile));
            var lines = File.ReadAllLines(checksumFile);
            Assert.Equal(2001, lines.Length);
            // Each line is the relative path, ":::", and the upper-case hex SHA-256 of the file's
            // bytes; File.WriteAllText writes UTF-8 without a BOM, so "bbb" hashes the same as
            // Encoding.UTF8.GetBytes("bbb").
            string expected = Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes("bbb")));
            Assert.Contains(Path.Combine("sub", "b.txt") + ":::" + expected, lines);
        }

        [Fact]
        public void SaveToMedium_SimulationChangesNothing_RealRunMirrorsTheArchive()
        {
            // The setup gives one file of each kind: new.txt exists only in the archive,
            // changed.txt differs in content, same.txt is copied, and extra.txt exists only on the
            // medium.
            string archive = MakeFolder("archive", ("new.txt", "new"), ("sub/changed.txt", "version 2"), ("same.txt", "same"));
            string medium = MakeFolder("medium", ("sub/changed.txt", "v1"), ("extra.txt", "extra"));
            File.Copy(Path.Combine(archive, "same.txt"), Path.Combine(medium, "same.txt"));
            // The medium's same.txt gets the archive copy's write time, and the real run's log
            // must report it as ": Identisch".
            File.SetLastWriteTime(Path.Combine(medium, "same.txt"), File.GetLastWriteTime(Path.Combine(archive, "same.txt")));
            Controller.Settings = new Settings { ArchiveLocation = archive, ExternalMediumLocation = medium };

            // With true the job only simulates: the medium must stay as it was while the log
            // counts one new, one replaced and one deleted file.
            var simulation = Run(() => Controller.SaveToMedium(true), Controller.SaveToMediumProgress);

            Assert.StartsWith("Simulation der Datensicherung beendet.", simulation.Messages);
            Assert.False(File.Exists(Path.Combine(medium, "new.txt")));
            Assert.Equal("v1", File.ReadAllText(Path.Combine(medium, "sub", "changed.txt")));
            Assert.True(File.Exists(Path.Combine(medium, "extra.txt")));
            string log = File.ReadAllText(simulation.Filename);
            Assert.Contains("- 1 sind neu und würden kopiert werden.", log);
            Assert.Contains("- 1 würden auf dem Zielmedium ersetzt werden.", log);
            Assert.Contains("- 1 würden auf dem Zielmedium gelöscht werden", log);

            // The real run on the same folders copies new.txt, overwrites changed.txt and removes
            // extra.txt from the medium.
            var end = Run(() => Controller.SaveToMedium(false), Controller.SaveToMediumProgress);

            Assert.StartsWith("Datensicherung beendet.", end.Messages);
            Assert.Equal("new", File.ReadAllText(Path.Combine(medium, "new.txt")));
            Assert.Equal("version 2", File.ReadAllText(Path.Combine(medium, "sub", "changed.txt")));
            Assert.False(File.Exists(Path.Combine(medium, "extra.txt")));
            Assert.EndsWith(": Identisch", File.ReadAllLines(end.Filename).Single(l => l.Contains("same.txt")));
        }

        [Fact]
        public void FindDifferences_ReportsOkChangedAndUnknownFiles()
        {
            string medium = MakeFolder("medium", ("ok.txt", "ok"), ("sub/changed.txt", "old"), ("gone.txt", "gone"));
            // Archive and medium are the same folder, so CreateChecksums writes its file into the
            // medium's LTA folder, where FindDifferences looks for it.
            Controller.Settings = new Settings { ArchiveLocation = medium, ExternalMediumLocation = medium };
            Run(Controller.CreateChecksums, Controller.CreateChecksumsProgress);
            WriteFile(Path.Combine(medium, "sub", "changed.txt"), "new");
            File.Delete(Path.Combine(medium, "gone.txt"));
            WriteFile(Path.Combine(medium, "unknown.txt"), "?");

            var end = Run(Controller.FindDifferences, Controller.FindDifferencesProgress);

            Assert.False(end.EndedWithErrors, end.Messages);
            // ok.txt is valid; changed.txt and the deleted gone.txt count as defect; unknown.txt,
            // which has no stored checksum, counts as inconclusive. The checksum file itself adds
            // to none of these counts.
            Assert.Equal((1, 2, 1), (end.ValidFiles, end.DefectFiles, end.InconclusiveFiles));
            Assert.True(end.TotalBytes > 0);
            // At the end every byte counted in TotalBytes has been read.
            Assert.Equal(end.TotalBytes, end.ProcessedBytes);
            string log = File.ReadAllText(end.Filename);
            Assert.Contains(Path.Combine(medium, "sub", "changed.txt") + ": Datei ist auf dem Medium verändert!", log);
            Assert.Contains(Path.Combine(medium, "unknown.txt") + ": keine gespeicherte Information über diese Datei!", log);
            Assert.Contains(Path.Combine(medium, "gone.txt") + ": Datei fehlt auf dem Medium!", log);
        }

        [Fact]
        public void CheckMedium_ReadsEveryFile()
        {
            // The sizes 1 + 0 + 100000 give the 100001 processed bytes, and the empty file still
            // counts as valid.
            string medium = MakeFolder("medium", ("a.txt", "a"), ("empty.txt", ""), ("sub/b.bin", new string('b', 100000)));
            Controller.Settings = new Settings { ExternalMediumLocation = medium };

            var end = Run(Controller.CheckMedium, Controller.MediaCheckProgress);

            Assert.False(end.EndedWithErrors, end.Messages);
            Assert.Equal((3, 3, 0), (end.TotalFiles, end.ValidFiles, end.DefectFiles));
            Assert.Equal(100001, end.ProcessedBytes);
            Assert.Contains(Path.Combine(medium, "sub", "b.bin") + ": OK", File.ReadAllText(end.Filename));
        }

        [Fact]
        public void CopyMedium_MirrorsMediumOneOntoMediumTwo()
        {
            string medium1 = MakeFolder("medium1", ("a.txt", "a"), ("sub/b.txt", "b"));
            // old.txt exists only on the second medium and must be gone after the copy, which
            // leaves exactly a.txt and sub/b.txt.
            string medium2 = MakeFolder("medium2", ("old.txt", "old"));
            Controller.Settings = new Settings { ExternalMediumLocation = medium1, ExternalMediumLocation2 = medium2 };

            var end = Run(() => Controller.CopyMedium(false), Controller.CopyMediumProgress);

            Assert.False(end.EndedWithErrors, end.Messages);
            Assert.Equal("b", File.ReadAllText(Path.Combine(medium2, "sub", "b.txt")));
            Assert.Equal(new[] { "a.txt", "b.txt" },
                Directory.GetFiles(medium2, "*", SearchOption.AllDirectories).Select(Path.GetFileName).OrderBy(n => n));
        }

        [Fact]
        public void Settings_AreKeptAcrossUnloadAndLoad()
        {
            // Every kind of setting is set: strings, flags, a location pair and a medium with
            // notes.
            var settings = new Settings
            {
                ArchiveLocation = "archive",
                ExternalMediumLocation2 = "medium2",
                MultipleArchiveLocations = true,
                NoInfoAtTheEndOfAnalysis = true,
            };
            settings.LocationPairs.Add(new Settings.LocationPair("src", "dst"));
            settings.Media.Add(new Medium("Volume") { Location = "E:\\", Notes = "Keller" });
            Controller.Settings = settings;
            // Unload writes the settings file into the current directory, which is Root.
            Controller.Unload();

            // A second controller that loads in the same folder must read back every value the
            // first one wrote.
            var next = new LongTermArchivingController();
            next.Load();

            Assert.Equal("archive", next.Settings.ArchiveLocation);
            Assert.Equal("medium2", next.Settings.ExternalMediumLocation2);
            Assert.True(next.Settings.MultipleArchiveLocations && next.Settings.NoInfoAtTheEndOfAnalysis);
            Assert.Equal("dst", next.Settings.LocationPairs.Single().Dst);
            Assert.Equal("Keller", next.Settings.Media.Single().Notes);
        }
    }
}
