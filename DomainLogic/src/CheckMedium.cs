/*
 * Verifies that every file on the external medium can be read to its end, without checking
 * content. A first pass counts files and bytes for the progress totals, then the walk hands each
 * file to ProcessOneFile, which reads it, records it as OK or defective and adds its length to the
 * processed bytes. Progress goes out as clones of one shared _currentState, changed under _lock. A
 * successful run writes a timestamped log listing defective then readable files and sends a
 * summary; a cancel sends only an abort message, and any exception becomes an error ending.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

using Models;

namespace DomainLogic
{
    class CheckMedium
    {
        private Settings _settings;
        private ProgressProducer _producer;
        public ConcurrentQueue<Progress> Progress => _producer.Progress;

        /// <summary>
        /// One shared, mutable snapshot; each send queues its Clone() rather than the instance
        /// itself, so later changes here are not passed along as the same object.
        /// </summary>
        private Progress _currentState;
        private Logger _logger;
        private List<string> _correctFiles;
        private List<string> _defectFiles;
        private DirectoryManager _directoryManager;
        /// <summary>
        /// The walk checks several files at once; counters and lists change only under this lock.
        /// </summary>
        private readonly object _lock = new object();

        public CheckMedium()
        {
            _producer = new ProgressProducer();
        }

        internal void Start(Settings settings)
        {
            _settings = settings;
            _directoryManager = new DirectoryManager();

            try
            {
                CheckCompleteMedium();
            }
            catch (Exception e)
            {
                _producer.SendEndingWithErrorsToFrontend(e);
            }
        }

        internal void Cancel()
        {
            // Polled by the walk and inside ReadCompleteFile's loop, so a cancel can stop even a
            // large file partway through.
            _directoryManager.WeShouldCancelTheCheck = true;
        }

        private void CheckCompleteMedium()
        {
            string mediumLocation = _settings.ExternalMediumLocation;
            if (!Directory.Exists(mediumLocation))
            {
                throw new Exception("Medien-Speicherort existiert nicht!");
            }


            // One log per run, named by the start time; it is created before any file is read but
            // written only on a successful end.
            _logger = new Logger(DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss") + "_Pruefungsergebnis.txt");

            _correctFiles = new List<string>();
            _defectFiles = new List<string>();
            // Must run first: it creates _currentState, which the next line fills with the totals.
            SendScanningStartedToFrontend();
            (_currentState.TotalFiles, _currentState.TotalBytes) = _directoryManager.CountFilesAndSizes(mediumLocation);
            SendScanningEndedToFrontend();
            _directoryManager.ProcessAllDirectories(mediumLocation, ProcessOneFile);
            
            // A cancelled run writes no log and sends no summary, only the abort message.
            if (_directoryManager.WeShouldCancelTheCheck)
            {
                _producer.SendScanAbortedToFrontend();
                return;
            }

            SendSuccessfulEndToFrontend();
        }



        /// <summary>
        /// Any exception while reading makes the file defective: access denial gets its own
        /// message, everything else records the full exception text. The finally block adds the
        /// length in all three cases, so ProcessedBytes can reach TotalBytes even when files fail.
        /// </summary>
        private void ProcessOneFile(FileInfo file)
        {
            lock (_lock)
            {
                SendFileNameToFrontend(file.FullName);
            }

            // Lesen der Datei und Ergebnis-Meldung
            string s = "";
            try
            {
                ReadCompleteFile(file);

                s = file.FullName + ": OK\n";
                lock (_lock)
                {
                    _currentState.ValidFiles++;
                    _correctFiles.Add(s);
                }
            }
            catch (UnauthorizedAccessException)
            {
                s = file.FullName + ": auf die Datei kann nicht zugegriffen werden.\n";
                lock (_lock)
                {
                    _currentState.DefectFiles++;
                    _defectFiles.Add(s);
                }
            }
            catch (Exception e)
            {
                s = file.FullName + ": Lesefehler (" + e.ToString() + ")\n";
                lock (_lock)
                {
                    _currentState.DefectFiles++;
                    _defectFiles.Add(s);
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


        /// <summary>
        /// Static, so it is shared by all CheckMedium instances: only one file's read loop runs at
        /// a time, however many files the walk hands over together.
        /// </summary>
        private static readonly object fsLock = new object();
        private void ReadCompleteFile(FileInfo file)
        {


            // Empty files are not opened at all and so count as OK.
            if (file.Length <= 0L)
            {
                return;
            }

            var watch = Stopwatch.StartNew();
            // Opening throws if the file is gone or cannot be accessed; ProcessOneFile then
            // records it as defective.
            using (FileStream fs = new FileStream(file.FullName, FileMode.Open, FileAccess.Read))
            {
                // 10 MB

                int bufferSize = 10 * 1024 * 1024;
                byte[] buffer = new byte[bufferSize];

                lock (fsLock)
                {
                    // The loop keeps going until the running total reaches the length taken from
                    // FileInfo. If the file shrinks, Read returns 0 and the file counts as a read
                    // error.
                    fs.Seek(0L, SeekOrigin.Begin);
                    long totalRead = 0L;
                    do
                    {
                        int read = fs.Read(buffer, 0, bufferSize);
                        if (read == 0) throw new EndOfStreamException();
                        totalRead += read;

                        // Occasional progess report: at least 1 sec has passed
                        if (watch.ElapsedMilliseconds > 1000)
                        {
                            watch.Restart();
                            // Only files bigger than one buffer get a percentage. Example: a 25 MB
                            // file after two 10 MB reads shows 20 / 25 * 100 = 80.0 %.
                            if (file.Length > bufferSize)
                            {
                                decimal percentFilled = (decimal)totalRead / file.Length * 100;
                                _currentState.Filename = $"{file.FullName} ({percentFilled:N1} %)";
                                SendCurrentStateToFrontend();
                            }
                        }
                        // Breaking out returns normally, so the partly read file is counted as OK;
                        // the run then ends as aborted.
                        if (_directoryManager.WeShouldCancelTheCheck)
                        {
                            break;
                        }

                    } while (totalRead < file.Length);
                }
            }
        }



        private void SendScanningStartedToFrontend()
        {
            _currentState = new Progress();
            _currentState.Filename = "durchsuche alle Verzeichnisse auf dem Medium...";
            SendCurrentStateToFrontend();
            // Cleared after the send so the placeholder text does not show up in later snapshots.
            _currentState.Filename = "";
        }

        private void SendScanningEndedToFrontend()
        {
            // True in exactly one snapshot, telling the frontend the totals are final; reset so
            // later snapshots don't repeat it.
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
            // The log is written first so the final snapshot can carry its path in Filename.
            CreateLogfile();
            _currentState.End = true;
            _currentState.EndedWithErrors = false;
            _currentState.Filename = _logger.Logfile;
            _currentState.Messages =
                "Prüfung des Mediums in Laufwerk " + _settings.ExternalMediumLocation + " beendet.\n"
                + $"{_currentState.TotalFiles} Dateien wurden geprüft.\n" +
                $"{_currentState.ValidFiles} waren OK.\n" +
                $"{_currentState.DefectFiles} waren nur fehlerhaft lesbar.\n";

            SendCurrentStateToFrontend();
        }

        private void CreateLogfile()
        {
            string s =
                "Prüfung des Mediums in Laufwerk '" + _settings.ExternalMediumLocation + "'\n" +
                "- Datum: " + DateTime.Now.ToString("dd.MM.yyyy") + "\n" +
                $"- {_currentState.TotalFiles} Dateien wurden geprüft.\n" +
                $"- {_currentState.ValidFiles} waren OK.\n" +
                $"- {_currentState.DefectFiles} waren nur fehlerhaft lesbar.\n";
            _logger.Log(s);
            // Defective files are listed before readable ones.
            _logger.LogList(_defectFiles, "\n\n\nFehlerhafte Dateien:");
            _logger.LogList(_correctFiles, "\n\nLesbare Dateien:");
        }

        private void SendCurrentStateToFrontend()
        {
            _producer.SendCurrentStateToFrontend(_currentState.Clone());
        }

    }
}
