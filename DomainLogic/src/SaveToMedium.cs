/*
 * Mirrors one or more source folders onto destination folders. For each pair it first deletes
 * destination files whose source is gone, then copies new files and replaces ones that differ in
 * size or time. In simulation it only counts and logs. A first pass counts source files to give
 * the frontend a total; a second pass scans both sides again and processes them. Progress goes out
 * as cloned snapshots through ProgressProducer, mostly throttled to ten per second. At the end a
 * log file is written and a summary queued. Cancel sets the DirectoryManager flag that every walk
 * and copy loop checks.
 */
using Models;
using static Models.Settings;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace DomainLogic
{
    class SaveToMedium
    {
        private ProgressProducer _producer;

        /// <summary>
        /// The one mutable state object; the frontend only gets Clones of it, and the phase methods
        /// replace it to reset counters.
        /// </summary>
        private Progress _currentState;

        private Logger _logger;
        private List<string> _correctFiles;
        private List<string> _defectFiles;

        private DirectoryManager _directoryManager;

        /// <summary>
        /// Left false here, so ReplaceFile copies only on a size or time difference.
        /// </summary>
        private bool _alwaysReplaceExistingFiles;
        /// <summary>
        /// When true, read-only flags on destination files are cleared before they are deleted or
        /// replaced.
        /// </summary>
        private bool _overwriteWriteProtectedFiles;

        /// <summary>
        /// Padding width that lines the paths up in the log; it is recomputed for each location
        /// pair.
        /// </summary>
        private int _maxPathLength;

        public ConcurrentQueue<Progress> Progress
        {
            get { return _producer.Progress; }
        }

        public SaveToMedium()
        {
            _alwaysReplaceExistingFiles = false;
            _overwriteWriteProtectedFiles = true;
            _producer = new ProgressProducer();
        }

        internal void Start(string sourceFolder, string destFolder, bool simulation)
        {
            List<LocationPair> locationPairs = new List<LocationPair>();
            locationPairs.Add(new LocationPair(sourceFolder, destFolder));
            Start(locationPairs, simulation);
        }

        private List<LocationPair> _processedLocationPairs;
        private bool _simulation;
        private Stopwatch _stopwatch;
        private int _newFilesCopied;
        private int _existingFilesReplaced;
        private int _extraFilesThatWouldBeDeleted;
        /// <summary>
        /// New and replaced files: planned in a simulation, done in a real run.
        /// </summary>
        private int CopiedFiles => _newFilesCopied + _existingFilesReplaced;
        /// <summary>
        /// Every action counts as valid, so the copies and deletions are taken off.
        /// </summary>
        private int IdenticalFiles => _currentState.ValidFiles - CopiedFiles - _extraFilesThatWouldBeDeleted;

        /// <summary>
        /// The counters are reset for each run. Any exception that escapes, including the one for
        /// an empty list, turns into a single ending-with-errors message instead of reaching the
        /// caller.
        /// </summary>
        internal void Start(List<LocationPair> locationPairs, bool simulation)
        {
            _processedLocationPairs = locationPairs;
            _simulation = simulation;
            _directoryManager = new DirectoryManager();
            _newFilesCopied = 0;
            _existingFilesReplaced = 0;
            _extraFilesThatWouldBeDeleted = 0;

            try
            {
                SaveCompleteArchiveToMedium(locationPairs);
            }
            catch (Exception ex)
            {
                _producer.SendEndingWithErrorsToFrontend(ex);
            }
        }

        /// <summary>
        /// Works only after Start, since the DirectoryManager is created there; a new Start gets a
        /// fresh, uncancelled one.
        /// </summary>
        internal void Cancel()
        {
            _directoryManager.WeShouldCancelTheCheck = true;
        }

        private bool SaveCompleteArchiveToMedium(List<LocationPair> locationPairs)
        {
            if (!locationPairs.Any())
            {
                throw new Exception("keine Medien-Speicherorte angegeben!");
            }

            // The timestamp makes the name unique for each second; Logger deletes an earlier file
            // of the same name.
            _logger = new Logger(DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss") + "_Datensicherung.txt");
            _correctFiles = new List<string>();
            _defectFiles = new List<string>();

            SendScanningSourceStartedToFrontend();

            // The first pass only counts source files so the frontend has a total during scanning.
            // SendScanningDestinationStartedToFrontend hands this count on with TotalFilesPresent.
            _currentState.TotalFiles = 0;
            foreach (var locationPair in locationPairs)
            {
                // The lists from this first pass are only counted; the second pass scans again to
                // get current file data.
                var srcFiles = _directoryManager.GetFileList(locationPair.Src);
                _currentState.TotalFiles += srcFiles.Count;
                if (_directoryManager.WeShouldCancelTheCheck) { return _producer.SendScanAbortedToFrontend(); }
            }

            SendScanningDestinationStartedToFrontend();

            InitMaxPathLengthForProtocol();
            // Totals are rebuilt in the second pass by SumUp, so they are reset here after the new
            // Progress from SendScanningDestinationStartedToFrontend.
            InitSums();

            foreach (var locationPair in locationPairs)
            {
                var srcFiles = _directoryManager.GetFileList(locationPair.Src);
                if (_directoryManager.WeShouldCancelTheCheck) { return _producer.SendScanAbortedToFrontend(); }

                var dstFiles = _directoryManager.GetFileList(locationPair.Dst);
                if (_directoryManager.WeShouldCancelTheCheck) { return _producer.SendScanAbortedToFrontend(); }

                // Computed per pair, before sorting, since only the lengths matter.
                CalculateMaximumPathLengthForProtocol(srcFiles, dstFiles);

                // The parallel walk returns files in no fixed order; sorting by full path keeps
                // the processing and the log repeatable.
                srcFiles = srcFiles.OrderBy(f => f.FullName).ToList();
                dstFiles = dstFiles.OrderBy(f => f.FullName).ToList();

                // Adds to the totals cleared by InitSums; example: pairs with 10 and 5 source
                // files end with TotalFiles 15.
                SumUp(srcFiles);             

                CopyFiles(srcFiles, locationPair.Src, dstFiles, locationPair.Dst);
            }

            // Goes through the throttle, so it is dropped when the previous update was less than
            // 100 ms ago.
            SendScanningEndedToFrontend();

            // A cancel during the second pass sends the abort message and skips both the log file
            // and the summary.
            if (_directoryManager.WeShouldCancelTheCheck) { _producer.SendScanAbortedToFrontend(); return true; }

            SendSuccessfulEndToFrontend();
            return true;
        }

        private void InitSums()
        {
            _currentState.TotalBytes = 0;
            _currentState.TotalFiles = 0;
        }

        private void SumUp(List<FileInfo> srcFiles)
        {
            _currentState.TotalBytes += srcFiles.Select(x => x.Length).Sum();
            _currentState.TotalFiles += srcFiles.Count;
        }

        private void InitMaxPathLengthForProtocol()
        {
            _maxPathLength = 0;
        }

        private void CalculateMaximumPathLengthForProtocol(List<FileInfo> srcFiles, List<FileInfo> dstFiles)
        {
            // Any guards Max, which throws on an empty sequence.
            int srcMaxLength = srcFiles.Any() ? srcFiles.Select(x => x.FullName.Length).Max() : 0;
            int dstMaxLength = dstFiles.Any() ? dstFiles.Select(x => x.FullName.Length).Max() : 0;
            _maxPathLength = Math.Max(srcMaxLength, dstMaxLength); // darf nur pro CopyFiles-Satz sein
        }

        private void CopyFiles(List<FileInfo> srcFiles, string srcBaseFolder, List<FileInfo> dstFiles, string dstBaseFolder)
        {
            // This phase note goes through the throttle like the file updates.
            if (dstFiles.Count > 0) SendCurrentState("lösche alten Dateien im Ziel, die in der Quelle nicht mehr existieren...");

            // Deletion comes first. Each destination file's relative path is mapped onto the
            // source base; example: "F:\Sich\a\b.txt" under "F:\Sich" with source "C:\Archiv"
            // checks "C:\Archiv\a\b.txt".
            foreach (var dst in dstFiles)
            {
                var relativeFilenameDst = _directoryManager.GetRelativePath(dst.FullName, dstBaseFolder);
                var srcFullname = srcBaseFolder;
                if (!srcFullname.EndsWith(Path.DirectorySeparatorChar)) srcFullname += Path.DirectorySeparatorChar.ToString();
                srcFullname += relativeFilenameDst;
                var srcFileInfo = new FileInfo(srcFullname);
                // The destination is passed twice because the extra mode only ever uses the
                // destination file.
                if (!File.Exists(srcFileInfo.FullName)) ProcessOneFile(dst, dst, "extra");

                if (_directoryManager.WeShouldCancelTheCheck) break;
            }

            foreach (var src in srcFiles)
            {
                var relativeFilenameSrc = _directoryManager.GetRelativePath(src.FullName, srcBaseFolder);

                var dstFullname = dstBaseFolder;
                if (!dstFullname.EndsWith(Path.DirectorySeparatorChar)) dstFullname += Path.DirectorySeparatorChar.ToString();
                dstFullname += relativeFilenameSrc;
                var dstFileInfo = new FileInfo(dstFullname);
                // A real run creates missing destination folders before copying; a simulation
                // leaves the medium untouched.
                if (!_simulation && !Directory.Exists(dstFileInfo.DirectoryName))
                {
                    Directory.CreateDirectory(dstFileInfo.DirectoryName);
                }

                // Whether a destination file exists at that relative path decides between
                // replacing and copying.
                if (File.Exists(dstFileInfo.FullName)) ProcessOneFile(src, dstFileInfo, "existing");
                else ProcessOneFile(src, dstFileInfo, "new");

                if (_directoryManager.WeShouldCancelTheCheck) break;
            }


        }

        /// <summary>
        /// Handles one file in the given mode. Any exception is recorded as a defect for that file,
        /// and the run goes on with the next one.
        /// </summary>
        private void ProcessOneFile(FileInfo src, FileInfo dst, string mode)
        {
            SendCurrentState(src.FullName);


            // PadRight only lengthens, so a longer path breaks the columns but is not cut.
            var srcPath = src.FullName.PadRight(_maxPathLength);
            var dstPath = dst.FullName.PadRight(_maxPathLength);

            string correctMessage = "";

            try
            {
                if (mode == "extra")
                {
                    if (_simulation)
                    {
                        correctMessage = dstPath + ": Extra-Datei würde gelöscht werden\n";
                        _extraFilesThatWouldBeDeleted += 1;
                    }
                    else
                    {
                        RemoveReadOnlyAttributeIfNecessary(dst);
                        DeleteFile(dst);
                        correctMessage = dstPath + ": Extra-Datei wurde gelöscht\n";
                    }
                }
                else if (mode == "existing")
                {
                    if (_simulation)
                    {
                        if (ReplaceFile(src, dst))
                        {
                            correctMessage = srcPath + ": Vorhandene Datei, würde ersetzt werden\n";
                            _existingFilesReplaced += 1;
                        }
                        else
                        {
                            correctMessage = srcPath + ": Identisch\n";
                        }
                    }
                    else
                    {
                        RemoveReadOnlyAttributeIfNecessary(dst);
                        if (ReplaceFile(src, dst))
                        {
                            CopyAttributes(src, dst);
                            correctMessage = srcPath + ": Ersetzt\n";
                            _existingFilesReplaced += 1;
                        }
                        else
                        {
                            // The read-only flag taken off above comes back with the source's attributes.
                            CopyAttributes(src, dst);
                            correctMessage = srcPath + ": Identisch\n";
                        }
                    }
                    // Replaced and identical files both add their source length, while deleted
                    // extras add nothing.
                    _currentState.ProcessedBytes += src.Length;
                }
                else
                {
                    if (_simulation)
                    {
                        correctMessage = srcPath + ": Neue Datei, würde kopiert werden\n";
                        _newFilesCopied += 1;
                    }
                    else
                    {
                        CopyNewFile(src, dst);
                        CopyAttributes(src, dst);
                        correctMessage = srcPath + ": Neu\n";
                        _newFilesCopied += 1;
                    }

                    _currentState.ProcessedBytes += src.Length;
                }

                // Every planned or done action also counts as valid; IdenticalFiles takes them off.
                _currentState.ValidFiles += 1;
                _correctFiles.Add(correctMessage);
            }
            catch (UnauthorizedAccessException)
            {
                string defectMessage;
                // The read-only check is made on the destination, which is the file most likely to
                // have refused the write.
                if (FileHasReadOnlyAttribute(dst))
                {
                    defectMessage = dstPath + ": auf die Datei kann nicht zugegriffen werden, sie ist schreibgeschützt";
                }
                else
                {
                    defectMessage = srcPath + ": auf die Datei kann nicht zugegriffen werden (evtl auch die Zieldatei)";
                }

                defectMessage += "\n";
                _currentState.DefectFiles += 1;
                _defectFiles.Add(defectMessage);
            }
            catch (Exception ex)
            {
                var defectMessage = srcPath + ": Kopierfehler (" + ex.ToString() + ")" + "\n";
                _currentState.DefectFiles += 1;
                _defectFiles.Add(defectMessage);
            }

        }

        private void RemoveReadOnlyAttributeIfNecessary(FileInfo file)
        {
            // Clears the read-only flag only when overwriting write-protected files is enabled and
            // the flag is set.
            if (_overwriteWriteProtectedFiles && FileHasReadOnlyAttribute(file))
            {
                RemoveReadOnlyAttribute(file);
            }
        }

        private bool FileHasReadOnlyAttribute(FileInfo file)
        {
            return (file.Attributes & FileAttributes.ReadOnly) != 0;
        }

        private void RemoveReadOnlyAttribute(FileInfo file)
        {
            FileAttributes attributes = File.GetAttributes(file.FullName);
            FileAttributes attributesWithoutReadOnly = RemoveAttribute(attributes, FileAttributes.ReadOnly);
            File.SetAttributes(file.FullName, attributesWithoutReadOnly);
        }

        private FileAttributes RemoveAttribute(FileAttributes attributes, FileAttributes attributesToRemove)
        {
            // Clears just the given bits; example: ReadOnly|Archive minus ReadOnly leaves Archive.
            return attributes & ~attributesToRemove;
        }

        /// <summary>
        /// The destination takes all of the source's attributes, so a read-only or hidden source
        /// makes the copy read-only or hidden too.
        /// </summary>
        private void CopyAttributes(FileInfo src, FileInfo dst)
        {
            if (!_simulation)
            {
                FileAttributes attributes = File.GetAttributes(src.FullName);
                File.SetAttributes(dst.FullName, attributes);
            }
        }

        private void CopyNewFile(FileInfo src, FileInfo dst)
        {
            if (!_simulation)
            {
                // Overwrite is allowed in case the file appeared after the existence check.
                File.Copy(src.FullName, dst.FullName, true);
            }
        }


        /// <summary>
        /// Decides whether to replace and, in a real run, also does the copy. Any size difference,
        /// or write times more than two seconds apart, means a replace. Example: same size with
        /// times 1.5 s apart counts as identical; 3 s apart counts as a replace.
        /// </summary>
        private bool ReplaceFile(FileInfo src, FileInfo dst)
        {
            bool replace = false;
            if (_alwaysReplaceExistingFiles)
            {
                replace = true;
            }
            if (src.Length != dst.Length)
            {
                replace = true;
            }
            if (Math.Abs((src.LastWriteTime - dst.LastWriteTime).TotalSeconds) > 2)
            {
                replace = true;
            }

            if (replace)
            {
                if (!_simulation)
                {
                    File.Copy(src.FullName, dst.FullName, true);
                }

                return true;
            }
            return false;
        }

        private void DeleteFile(FileInfo destination)
        {
            if (!_simulation)
            {
                File.Delete(destination.FullName);
            }
        }

        /// <summary>
        /// Starting the stopwatch here makes the first throttled update wait 100 ms; this start
        /// message is always sent.
        /// </summary>
        private void SendScanningSourceStartedToFrontend()
        {
            _stopwatch = Stopwatch.StartNew();
            _currentState = new Progress();
            _currentState.Filename = "durchsuche Archiv (Quelle) nach Dateien...";
            SendCurrentStateToFrontend(false);
            // Cleared after sending so later snapshots do not carry the phase text.
            _currentState.Filename = "";
        }

        private void SendScanningDestinationStartedToFrontend()
        {
            // The fresh Progress clears every counter except the first pass's file total.
            _currentState = new Progress { TotalFiles = _currentState.TotalFiles };
            _currentState.Filename = "durchsuche externe Festplatte (Ziel) nach Dateien...";
            // TotalFilesPresent is set only for this one snapshot, which hands the total to the
            // frontend.
            _currentState.TotalFilesPresent = true;
            SendCurrentStateToFrontend(false);
            _currentState.TotalFilesPresent = false;
            _currentState.Filename = "";
        }

        private void SendScanningEndedToFrontend()
        {
            SendCurrentStateToFrontend(true);
        }

        private void SendCurrentState(string filename)
        {
            _currentState.Filename = filename;
            SendCurrentStateToFrontend(true);
        }

        private void SendSuccessfulEndToFrontend()
        {
            // The log is written first so that its path can be sent as the final Filename.
            CreateLogfile();

            _currentState.End = true;
            _currentState.EndedWithErrors = false;
            _currentState.Filename = _logger.Logfile;

            if (_simulation)
            {
                // The simulation summary reports IdenticalFiles, while the real run reports
                // ValidFiles, which also counts the copied files.
                _currentState.Messages = "Simulation der Datensicherung beendet.\n" +
                    FormatLocations() +
                    $"{CopiedFiles} Dateien würden kopiert werden.\n" +
                    $"{IdenticalFiles} sind identisch.\n" +
                    $"{_currentState.DefectFiles} waren nur fehlerhaft lesbar.\n";
            }
            else
            {
                _currentState.Messages = "Datensicherung beendet.\n" +
                    FormatLocations() +
                    $"{CopiedFiles} Dateien wurden kopiert.\n" +
                    $"{_currentState.ValidFiles} waren OK.\n" +
                    $"{_currentState.DefectFiles} waren nur fehlerhaft lesbar.\n";
            }
            SendCurrentStateToFrontend();
        }

        private string FormatLocations()
        {
            string txt = "";
            // Several pairs are listed one per line, each source padded to 30 characters;
            // otherwise index 0 exists because an empty list already threw.
            if (_processedLocationPairs.Count > 1)
            {
                txt += "Quellen und Ziele:\n";
                foreach (var locationPair in _processedLocationPairs)
                {
                    txt += locationPair.Src.PadRight(30) + " ==> " + locationPair.Dst + "\n";
                }
            }
            else
            {
                txt += "Quelle: " + _processedLocationPairs[0].Src + "\n";
                txt += "Ziel  : " + _processedLocationPairs[0].Dst + "\n";
            }

            return txt;
        }

        /// <summary>
        /// With throttling, a call less than 100 ms after the last sent one is dropped; example:
        /// calls at 50 ms and 120 ms send only the second, which restarts the clock.
        /// </summary>
        private void SendCurrentStateToFrontend(bool onlyTenPerSecond = false)
        {
            if (onlyTenPerSecond)
            {
                if (_stopwatch.ElapsedMilliseconds < 100) return;
                _stopwatch.Restart();
            }

            // A Clone is queued rather than the object this class keeps changing.
            _producer.SendCurrentStateToFrontend(_currentState.Clone());
        }

        private void CreateLogfile()
        {
            if (_simulation)
            {
                // IdenticalFiles example: 100 valid, 10 new, 5 replaced, 3 extra gives 82
                // identical.
                string content = "Simulation der Datensicherung:\n" +
                    FormatLocations() +
                    "- Datum: " + DateTime.Now.ToString("dd.MM.yyyy") + "\n" +
                    $"- {_currentState.TotalFiles} Dateien insgesamt.\n" +
                    $"- {IdenticalFiles} sind identisch.\n" +
                    $"- {_currentState.DefectFiles} waren nur fehlerhaft lesbar.\n" +
                    $"- {_newFilesCopied} sind neu und würden kopiert werden.\n" +
                    $"- {_existingFilesReplaced} würden auf dem Zielmedium ersetzt werden.\n" +
                    $"- {_extraFilesThatWouldBeDeleted} würden auf dem Zielmedium gelöscht werden\n";
                _logger.Log(content);
                // Defects are listed before the processed files, and each list is written in the
                // order it was filled.
                _logger.LogList(_defectFiles, "\n\n\nFehlerhafte Dateien:");
                _logger.LogList(_correctFiles, "\n\nVerarbeitete Dateien:");
            }
            else
            {
                string content = "Datensicherung auf Laufwerk:\n" +
                    FormatLocations() +
                    "- Datum: " + DateTime.Now.ToString("dd.MM.yyyy") + "\n" +
                    $"- {CopiedFiles} Dateien wurden kopiert.\n" +
                    $"- {_currentState.ValidFiles} waren OK.\n" +
                    $"- {_currentState.DefectFiles} waren nur fehlerhaft lesbar.\n";
                _logger.Log(content);
                _logger.LogList(_defectFiles, "\n\n\nFehlerhafte Dateien:");
                _logger.LogList(_correctFiles, "\n\nVerarbeitete Dateien:");
            }
        }
    }
}
