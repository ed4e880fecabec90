/*
 * Computes a SHA-256 hash for every file under each archive source folder and writes one checksums
 * file per folder, plus a log. All folders are counted first to set the progress totals, then each
 * is walked in turn with _currentBaseFolder pointing at it. ProcessOneFile skips files in an LTA
 * folder that already holds a .ltachecksums file, hashes the rest with up to three tries, and
 * records each as OK or defective under _lock. A folder's checksums file is written as soon as its
 * walk ends, the log and summary only after the last folder.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

using Models;

using Priretro.Cryptography;

namespace DomainLogic
{
    class CreateChecksums
    {
        private Settings _settings;
        private ProgressProducer _producer;
        public ConcurrentQueue<Progress> Progress => _producer.Progress;

        private Progress _currentState;
        /// <summary>
        /// Taken once per run and shared by the log name, every checksums file and the log's date
        /// line, so all outputs of one run carry the same value.
        /// </summary>
        private string _timestamp;
        private Logger _logger;
        private List<string> _scanCorrectFiles;
        private List<string> _scanDefectFiles;
        /// <summary>
        /// Entries of the form relativePath:::hash for the folder currently being walked.
        /// </summary>
        private List<string> _checksums;
        private List<Settings.LocationPair> _processedLocationPairs;
        private DirectoryManager _directoryManager;

        private ChecksumGenerator _checksumGenerator;
        /// <summary>
        /// ProcessOneFile builds relative paths from this, so it must stay fixed while one folder
        /// is walked.
        /// </summary>
        private string _currentBaseFolder;
        /// <summary>
        /// The walk hashes several files at once; counters and lists change only under this lock.
        /// </summary>
        private readonly object _lock = new object();

        


        public CreateChecksums()
        {
            _producer = new ProgressProducer();
        }

        internal void Start(Settings settings)
        {
            _settings = settings;
            _directoryManager = new DirectoryManager();

            try
            {
                CreateChecksumsForAllFiles();
            }
            catch (Exception e)
            {
                _producer.SendEndingWithErrorsToFrontend(e);
            }
        }

        internal void Cancel()
        {
            _directoryManager.WeShouldCancelTheCheck = true;
        }

        private void CreateChecksumsForAllFiles()
        {
            // Checked before anything is created, so this failure leaves no log behind.
            if (!_settings.ArchiveLocationHasBeenSet())
            {
                throw new Exception("Medien-Speicherort existiert nicht!");
            }

            _timestamp = DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss");
            _logger = new Logger(_timestamp + "_Pruefinformationen.txt");

            _scanCorrectFiles = new List<string>();
            _scanDefectFiles = new List<string>();
            // With one archive folder, ArchiveLocation is walked, as AnalyzeArchive and the
            // controller's SaveToMedium do.
            _processedLocationPairs = _settings.MultipleArchiveLocations ? _settings.LocationPairs
                : new List<Settings.LocationPair> { new Settings.LocationPair(_settings.ArchiveLocation, _settings.ExternalMediumLocation) };

            SendScanningStartedToFrontend();
            // Totals cover all folders before any hashing starts; e.g. 100 files with 1 GB plus 50
            // files with 0.5 GB give 150 files and 1.5 GB.
            foreach (var locationpair in _processedLocationPairs)
            {
                (int localFiles, long localBytes) = _directoryManager.CountFilesAndSizes(locationpair.Src);
                _currentState.TotalFiles += localFiles;
                _currentState.TotalBytes += localBytes;
            }
            SendScanningEndedToFrontend();

            _checksumGenerator = new ChecksumGenerator();

            // Create checksums for all locationpairs
            foreach (var locationpair in _processedLocationPairs)
            {
                _currentBaseFolder = locationpair.Src;

                // One list per folder: each checksums file holds only its own folder's files.
                _checksums = new List<string>();
                _directoryManager.ProcessAllDirectories(_currentBaseFolder, ProcessOneFile);

                // Checked after each folder, so checksums files of folders finished before the
                // cancel have already been written.
                if (_directoryManager.WeShouldCancelTheCheck)
                {
                    // After a cancel no checksums file and no log are written, and the run ends
                    // with the abort message alone.
                    _producer.SendScanAbortedToFrontend();
                    return;
                }
                else
                {
                    // write to checksums file
                    ChecksumFileManager.CreateChecksumFile(_currentBaseFolder, _checksums, _timestamp);
                }
            }


            SendSuccessfulEndToFrontend();
        }

        /// <summary>
        /// The filename is sent before the LTA check, so skipped files still show in progress but
        /// add nothing to counts or ProcessedBytes.
        /// </summary>
        private void ProcessOneFile(FileInfo file)
        {
            Stopwatch watch = Stopwatch.StartNew();

            lock (_lock)
            {
                SendFileNameToFrontend(file.FullName);
            }

            // Verzeichnis LTA nicht durchsuchen

            string relativePath = _directoryManager.GetRelativePath(file.FullName, _currentBaseFolder);
            if (This_is_our_LTA_folder(relativePath, _currentBaseFolder))
            {
                return;
            }

            // Prüfsumme der Datei ermitteln
            string s = "";
            try
            {
                // If all three tries fail, the last exception reaches the catch blocks below and
                // the file is counted as defective.
                string checksumString = GenerateChecksumWithRetryPattern(file.FullName);

                s = file.FullName + ": " + checksumString + "\n";
                lock (_lock)
                {
                    // Stored relative to the current base folder, which lets FindDifferences match
                    // it against paths relative to the medium's base folder.
                    _checksums.Add(relativePath + ":::" + checksumString);
                    _scanCorrectFiles.Add(s);
                    _currentState.ValidFiles++;
                }
            }
            catch (UnauthorizedAccessException)
            {
                s = file.FullName + ": auf die Datei kann nicht zugegriffen werden.\n";
                lock (_lock)
                {
                    _currentState.DefectFiles++;
                    _scanDefectFiles.Add(s);
                }
            }
            catch (Exception e)
            {
                s = file.FullName + ": Lesefehler (" + e.ToString() + ")\n";
                lock (_lock)
                {
                    _currentState.DefectFiles++;
                    _scanDefectFiles.Add(s);
                }
            }
            finally
            {
                lock (_lock)
                {
                    // Added whether hashing succeeded or not, so ProcessedBytes tracks every
                    // visited file that was not skipped.
                    _currentState.ProcessedBytes += file.Length;
                }
            }


        }

        /// <summary>
        /// True only when the path starts with LTA\ (case and separator exactly as written) and the
        /// base folder's LTA directory holds at least one file ending .ltachecksums; only then is
        /// the file skipped. Example: LTA\notes.txt is hashed as usual if LTA holds no such file.
        /// The LTA directory is listed again for every file found under it.
        /// </summary>
        bool This_is_our_LTA_folder(string relativePath, string baseFolder)
        {
            if (relativePath.StartsWith("LTA\\"))
            {
                var ltaFiles = Directory.GetFiles(baseFolder + Path.DirectorySeparatorChar.ToString() + "LTA");

                if (ltaFiles.Any() == false)
                {
                    return false;
                }

                return ltaFiles.Where(x => x.EndsWith(".ltachecksums")).Any();
            }

            return false;
        }
        /// <summary>
        /// Up to three tries: the first two failures are swallowed, the third propagates to the
        /// caller.
        /// </summary>
        private string GenerateChecksumWithRetryPattern(string filename)
        {
            try
            {
                return _checksumGenerator.Generate_SHA256(filename);
            }
            catch (Exception)
            {
                try
                {
                    return _checksumGenerator.Generate_SHA256(filename);
                }
                catch (Exception)
                {
                    return _checksumGenerator.Generate_SHA256(filename);
                }
            }
        }

        private void SendScanningStartedToFrontend()
        {
            _currentState = new Progress();
            _currentState.Filename = "durchsuche alle Verzeichnisse auf dem Medium...";
            // Only a clone is queued, so resetting Filename on the next line leaves the sent
            // snapshot as it was.
            _producer.SendCurrentStateToFrontend(_currentState.Clone());
            _currentState.Filename = "";
        }

        private void SendScanningEndedToFrontend()
        {
            _currentState.TotalFilesPresent = true;
            _producer.SendCurrentStateToFrontend(_currentState.Clone());
            _currentState.TotalFilesPresent = false;
        }

        private void SendFileNameToFrontend(string filename)
        {
            _currentState.Filename = filename;
            _producer.SendCurrentStateToFrontend(_currentState.Clone());
        }

        private void SendSuccessfulEndToFrontend()
        {
            // Writing the log first gives the final snapshot the log path as its Filename.
            CreateLogfile();

            _currentState.End = true;
            _currentState.EndedWithErrors = false;
            _currentState.Filename = _logger.Logfile;
            _currentState.Messages =
                "Erstellung von Prüfinformationen für das Archiv beendet.\n" +
                "Verarbeitete Ordner:\n" + FormatLocations() +
                $"{_currentState.TotalFiles} Dateien wurden bearbeitet.\n" +
                $"{_currentState.ValidFiles} waren OK.\n" +
                $"{_currentState.DefectFiles} waren nur fehlerhaft lesbar.\n";

            _producer.SendCurrentStateToFrontend(_currentState.Clone());
        }

        private void CreateLogfile()
        {
            string s =
                "Erstellung von Prüfinformationen für das Archiv beendet.\n" +
                "Verarbeitete Ordner:\n" + FormatLocations() +
                "- Datum: " + _timestamp + "\n" +
                "- Methode: SHA256\n" +
                $"- {_currentState.TotalFiles} Dateien wurden bearbeitet.\n" +
                $"- {_currentState.ValidFiles} waren OK.\n" +
                $"- {_currentState.DefectFiles} waren nur fehlerhaft lesbar.\n";
            _logger.Log(s);
            _logger.LogList(_scanDefectFiles, "\n\n\nFehlerhafte Dateien:");
            _logger.LogList(_scanCorrectFiles, "\n\nBearbeitete Dateien:");
        }

        /// <summary>
        /// Lists only the source folders, one per line, in processing order.
        /// </summary>
        private string FormatLocations()
        {
            string result = "";
            foreach (var locationpair in _processedLocationPairs)
            {
                result += locationpair.Src + "\n";
            }

            return result;
        }
    }
}
