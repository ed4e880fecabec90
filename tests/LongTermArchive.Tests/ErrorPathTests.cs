/*
 * Checks that each job, started with settings that point at folders that do not exist, or at a
 * medium without a checksum file, ends with End and EndedWithErrors set and with its own message.
 * Each job runs through the base class's Run, which starts the job and polls its progress queue,
 * so a job that never sends an end message fails with a timeout after 60 seconds.
 */
using System;
using System.Collections.Concurrent;
using System.IO;

using Models;
using Xunit;

namespace LongTermArchive.Tests
{
    /// <summary>
    /// The checks the jobs make before they start working.
    /// </summary>
    public class ErrorPathTests : ControllerTest
    {
        /// <summary>
        /// WaitForEnd also returns on EndOfData, but only a message with End passes here. Messages
        /// is a single string, so Assert.Contains checks for a substring.
        /// </summary>
        private void AssertEndsWithError(Action job, ConcurrentQueue<Progress> queue, string message)
        {
            var end = Run(job, queue);
            Assert.True(end.End && end.EndedWithErrors);
            Assert.Contains(message, end.Messages);
        }

        [Fact]
        public void MissingFolders_EndTheJobWithItsMessage()
        {
            string missing = Path.Combine(Root, "missing");
            // Both locations name the same missing folder, so the analysis, the medium check and
            // the difference search each stop at their location check.
            Controller.Settings = new Settings { ArchiveLocation = missing, ExternalMediumLocation = missing };

            AssertEndsWithError(Controller.AnalyzeArchive, Controller.ArchiveProgress, "archive location is not valid: '" + missing + "'");
            AssertEndsWithError(Controller.CheckMedium, Controller.MediaCheckProgress, "Medien-Speicherort existiert nicht!");
            AssertEndsWithError(Controller.FindDifferences, Controller.FindDifferencesProgress, "Medien-Speicherort existiert nicht!");

            Controller.Settings = new Settings();
            AssertEndsWithError(Controller.CreateChecksums, Controller.CreateChecksumsProgress, "Medien-Speicherort existiert nicht!");
            // Multiple archive locations are switched on but no LocationPairs are added, so the
            // save finds no targets.
            Controller.Settings = new Settings { MultipleArchiveLocations = true };
            AssertEndsWithError(() => Controller.SaveToMedium(false), Controller.SaveToMediumProgress, "keine Medien-Speicherorte angegeben!");
        }

        [Fact]
        public void FindDifferences_WithoutChecksumFile_EndsWithError()
        {
            // The medium exists and holds a file but has no checksum file, so the job passes the
            // location check and stops at the checksum-file lookup instead.
            string medium = MakeFolder("medium", ("a.txt", "a"));
            Controller.Settings = new Settings { ExternalMediumLocation = medium };

            AssertEndsWithError(Controller.FindDifferences, Controller.FindDifferencesProgress,
                "Datei mit Prüfinformationen existiert nicht auf den Medium!");
        }
    }
}
