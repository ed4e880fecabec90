/*
 * Checks the files on the external medium against the checksums stored there by an earlier run. It
 * finds and reads the checksums file, writes the log header, counts the medium's files with the
 * LTA folder excluded, then hashes each visited file and compares it with the stored hash for its
 * relative path: equal is OK, different is changed, no entry is inconclusive, and read failures
 * are errors. After the walk, stored entries whose file is absent are added as changed. Counters
 * and lists change under _lock; a cancel sends only an abort message and leaves a header-only log.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;

using Models;

using Priretro.Cryptography;

namespace DomainLogic
{
    class FindDifferences
    {
        private Settings _settings;
        private ProgressProducer _producer;
        public ConcurrentQueue<Progress> Progress => _producer.Progress;

        private Progress _currentState;
        private string _checksumFileOnMedium;
        private string _timestamp;
        private Logger _logger;

        /// <summary>
        /// Stored hashes keyed by path relative to the medium's base folder.
        /// </summary>
        private Dictionary<string, string> _oldChecksums;
        private List<string> _correctFiles;
        private List<string> _readErrorFiles;
        /// <summary>
        /// Holds both files whose hash differs and stored entries whose file is missing.
        /// </summary>
        private List<string> _changedFiles;
        private List<string> _inconclusiveFiles;

        private DirectoryManager _directoryManager;

        private ChecksumGenerator _checksumGenerator;
        private string _baseFolder;
        /// <summary>
        /// The walk compares several files at once; counters and lists change only under this lock.
        /// </summary>
        private readonly object _lock = new object();

        public FindDifferences()
        {
            _producer = new ProgressProducer();
        }

        internal void Start(Settings settings)
        {
            _settings = settings;
            _directoryManager = new DirectoryManager();

            try
            {
                FindDifferencesOnMedium();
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

        private void FindDifferencesOnMedium()
        {
            // Order matters: the base folder is needed to find the checksums file, and both must
            // be known before BeginProtocol writes them into the log header. Either step failing
            // throws before any log exists.
            SetAndCheckBaseFolder();
            TryToReadExistingChecksumFileOnMedium();


            _correctFiles = new List<string>();
            _readErrorFiles = new List<string>();
            _changedFiles = new List<string>();
            _inconclusiveFiles = new List<string>();

            _timestamp = DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss");
            BeginProtocol();

            SendScanningStartedToFrontend();
            // Excluded before counting and walking, so the LTA folder's files, the checksums file
            // among them, are neither counted nor compared.
            _directoryManager.ExcludeFolder(ChecksumFileManager.GetLTAFolder(_baseFolder));
            (_currentState.TotalFiles, _currentState.TotalBytes) = _directoryManager.CountFilesAndSizes(_baseFolder);
            // Missing files count toward the total: e.g. 90 files on the medium and 100 stored
            // entries give TotalFiles 100.
            _currentState.TotalFiles = Math.Max(_currentState.TotalFiles, _oldChecksums.Keys.Count);
            SendScanningEndedToFrontend();


            _checksumGenerator = new ChecksumGenerator();

            _directoryManager.ProcessAllDirectories(_baseFolder, ProcessOneFile);

            if (_directoryManager.WeShouldCancelTheCheck)
            {
                _producer.SendScanAbortedToFrontend();
                return;
            }

            // Stored entries whose file is gone from the medium count as differences too.
            foreach (var relativePath in _oldChecksums.Keys)
            {
                string filename = Path.Combine(_baseFolder, relativePath);
                // File.Exists also returns false when the path cannot be checked, so such entries
                // count as missing too.
                if (!File.Exists(filename))
                {
                    _currentState.DefectFiles++;
                    _changedFiles.Add(filename + ": Datei fehlt auf dem Medium!\n");
                }
            }

            SendSuccessfulEndToFrontend();
        }


        private void SetAndCheckBaseFolder()
        {
            _baseFolder = _settings.ExternalMediumLocation;
            if (Directory.Exists(_baseFolder) == false)
            {
                throw new Exception("Medien-Speicherort existiert nicht!");
            }
        }

        private void TryToReadExistingChecksumFileOnMedium()
        {
            // test if checksums file exists on external medium
            _checksumFileOnMedium = ChecksumFileManager.FindChecksumFileOnMedium(_baseFolder);

            // A null, empty or whitespace path means no checksums file was found; the run ends
            // with an error before anything is walked.
            if (String.IsNullOrWhiteSpace(_checksumFileOnMedium))
            {
                throw new Exception("Datei mit Prüfinformationen existiert nicht auf den Medium!");
            }

            try
            {
                _oldChecksums = ChecksumFileManager.ReadChecksumFile(_checksumFileOnMedium);
            }
            catch (Exception e)
            {
                // Wraps any read or parse error with the checksums file's path, keeping the
                // original exception text.
                throw new Exception("Fehler beim Lesen der Datei mit Prüfinformationen vom Medium: '" 
                    + _checksumFileOnMedium + "'. Mehr Informationen: " + e.ToString());
            }
        }


        private void ProcessOneFile(FileInfo file)
        {
            lock (_lock)
            {
                SendFileNameToFrontend(file.FullName);
            }

            // Must have the same form as the stored keys, or every file lands in the inconclusive
            // list.
            string relativePath = _directoryManager.GetRelativePath(file.FullName, _baseFolder);

            // Prüfsumme der Datei ermitteln
            string s = "";
            try
            {
                // The hash is computed before the lookup, so files without an entry are still read
                // in full, and a read failure there counts as an error rather than inconclusive.
                string checksumString = _checksumGenerator.Generate_SHA256(file.FullName);
                // A missing key maps to the empty string, which the branch below treats as no
                // stored information.
                string oldChecksumString = _oldChecksums.ContainsKey(relativePath) ? _oldChecksums[relativePath] : "";

                lock (_lock)
                {
                    // The comparison is exact and case-sensitive, so a stored hash matches only in
                    // the same uppercase hex form that Generate_SHA256 returns.
                    if (oldChecksumString == "")
                    {
                        s = file.FullName + ": keine gespeicherte Information über diese Datei!\n";
                        _currentState.InconclusiveFiles++;
                        _inconclusiveFiles.Add(s);
                    }
                    else if (oldChecksumString == checksumString)
                    {
                        s = file.FullName + ": OK\n";
                        _currentState.ValidFiles++;
                        _correctFiles.Add(s);
                    }
                    else
                    {
                        s = file.FullName + ": Datei ist auf dem Medium verändert!\n";
                        _currentState.DefectFiles++;
                        _changedFiles.Add(s);
                    }
                }
            }
            catch (UnauthorizedAccessException)
            {
                s = file.FullName + ": auf die Datei kann nicht zugegriffen werden.\n";
                lock (_lock)
                {
                    _currentState.DefectFiles++;
                    _readErrorFiles.Add(s);
                }
            }
            catch (Exception e)
            {
                s = file.FullName + ": Lesefehler (" + e.ToString() + ")\n";
                lock (_lock)
                {
                    _currentState.DefectFiles++;
                    _readErrorFiles.Add(s);
                }
            }
            finally
            {
                lock (_lock)
                {
                    _currentState.ProcessedBytes += file.Length;
                }
            }

        }

        private void SendScanningStartedToFrontend()
        {
            _currentState = new Progress();
            _currentState.Filename = "durchsuche alle Verzeichnisse auf dem Medium...";
            SendCurrentStateToFrontend();
            _currentState.Filename = "";
        }

        private void SendScanningEndedToFrontend()
        {
            _currentState.TotalFilesPresent = true;
            SendCurrentStateToFrontend();
            _currentState.TotalFilesPresent = false;
        }

        private void SendFileNameToFrontend(string filename)
        {
            _currentState.Filename = filename;
            SendCurrentStateToFrontend();
        }

        private void SendSuccessfulEndToFrontend()
        {
            FinishProtocol();

            _currentState.End = true;
            _currentState.EndedWithErrors = false;
            _currentState.Filename = _logger.Logfile;
            // DefectFiles here covers read errors, changed files and missing files together.
            _currentState.Messages =
                "Prüfung des Mediums auf Differenzen in Laufwerk " + _baseFolder + " beendet.\n"
                + $"{_currentState.TotalFiles} Dateien wurden geprüft.\n" +
                $"{_currentState.ValidFiles} waren OK.\n" +
                $"{_currentState.DefectFiles} waren nicht mehr identisch.\n" +
                $"{_currentState.InconclusiveFiles} waren zusätzlich auf dem Medium, haben aber keine Prüfinformationen.\n";

            SendCurrentStateToFrontend();
        }

        /// <summary>
        /// Writes only the header; FinishProtocol adds counts and lists at a successful end, so an
        /// aborted or failed run leaves a header-only log.
        /// </summary>
        private void BeginProtocol()
        {
            _logger = new Logger(_timestamp + "_Differenzen.txt");
            _logger.Log(
                "Prüfung des Mediums auf Differenzen\n" +
                "- Laufwerk: " + _baseFolder + "\n" +
                "- Datum: " + DateTime.Now.ToString("dd.MM.yyyy") + "\n" +
                "- benutze Prüfsummendatei " + _checksumFileOnMedium + "\n"
                );

        }

        /// <summary>
        /// Read errors and changed files are listed before inconclusive and readable ones.
        /// </summary>
        private void FinishProtocol()
        {
            string s =
            $"- {_currentState.TotalFiles} Dateien wurden geprüft.\n" +
            $"- {_currentState.ValidFiles} waren OK.\n" +
            $"- {_currentState.DefectFiles} waren nur fehlerhaft lesbar.\n" +
            $"- {_currentState.InconclusiveFiles} konnten aufgrund fehlender Prüfinformationen nicht geprüft werden\n";
            _logger.Log(s);
            _logger.LogList(_readErrorFiles, "\n\n\nFehlerhafte Dateien (Lesefehler):");
            _logger.LogList(_changedFiles, "\n\nVeränderte Dateien:");
            _logger.LogList(_inconclusiveFiles, "\n\nNicht prüfbare Dateien:");
            _logger.LogList(_correctFiles, "\n\nLesbare Dateien:");
        }

        private void SendCurrentStateToFrontend()
        {
            _producer.SendCurrentStateToFrontend(_currentState.Clone());
        }
    }
}
