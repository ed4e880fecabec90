/*
 * Walks the archive folder, or each source folder of the location pairs, and tallies how many
 * files of each extension it holds and their combined size. Start resets the per-run state, runs
 * the walk, and turns any exception into an error ending for the frontend. Each visited file is
 * first reported as a progress entry, then added to the tally under _lock. After the walk the
 * tally goes out as one final progress entry sorted by count. Cancel only sets the
 * DirectoryManager's flag, and a cancelled run ends by clearing the producer.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Models;

using Priretro.Cryptography;

namespace DomainLogic
{
    class AnalyzeArchive
    {
        private Settings _settings;
        private ProgressProducer _producer;
        /// <summary>
        /// The frontend reads progress from this queue; it belongs to the producer made in the
        /// constructor, so it stays the same object across runs.
        /// </summary>
        public ConcurrentQueue<Progress> Progress => _producer.Progress;
        /// <summary>
        /// Keyed by lower-cased extension, e.g. ".jpg"; a file with no extension falls under the
        /// empty key that FileInfo.Extension returns.
        /// </summary>
        private Dictionary<string, ArchiveFileType> _typeDictionary;
        private readonly object _lock = new object();

        private DirectoryManager _directoryManager;

        public AnalyzeArchive()
        {
            _producer = new ProgressProducer();
        }

        internal void Start(Settings settings)
        {
            // A new DirectoryManager and type dictionary per run, so neither a cancel flag nor the
            // totals of an earlier run carry over.
            _settings = settings;
            _directoryManager = new DirectoryManager();
            _typeDictionary = new Dictionary<string, ArchiveFileType>();

            try
            {
                AnalyzeCompleteArchive();
                RemoveDataIfAnalysisWasCancelledByUser();
            }
            catch (Exception e)
            {
                _producer.SendEndingWithErrorsToFrontend(e);
            }
        }

        internal void Cancel()
        {
            // Cancel can arrive before Start has created a DirectoryManager; then there is nothing
            // to stop.
            if (_directoryManager != null)
            {
                _directoryManager.WeShouldCancelTheCheck = true;
            }
        }

        private void AnalyzeCompleteArchive()
        {
            if (_settings.MultipleArchiveLocations)
            {
                foreach (var locationpair in _settings.LocationPairs)
                {
                    ProcessDirectory(locationpair.Src);
                }
            }
            else
            {
                ProcessDirectory(_settings.ArchiveLocation);
            }

            SendSuccessfulEndToFrontend();
        }

        private void ProcessDirectory(string directory)
        {
            if (!Directory.Exists(directory))
            {
                // Caught in Start, so one missing folder ends the whole run with an error and no
                // result list, even if earlier folders were already walked.
                throw new Exception("archive location is not valid: '" + directory + "'");
            }

            _directoryManager.ProcessAllDirectories(directory, ProcessOneFile);

        }

        private void RemoveDataIfAnalysisWasCancelledByUser()
        {
            if (_directoryManager.WeShouldCancelTheCheck)
            {
                // AnalyzeCompleteArchive has already queued its result by now, so the clear runs
                // on a queue that includes it.
                _producer.Clear();
            }
        }

        private void ProcessOneFile(FileInfo file)
        {
            var entry = new Progress(file.FullName, file.Extension.ToLower(), file.Length);
            SendFilenameToFrontend(entry);
            // The walk calls this for several files at once, so the dictionary is locked.
            lock (_lock)
            {
                AnalyseFiletype(entry);
            }

        }

        private void AnalyseFiletype(Progress entry)
        {
            // Example: .pdf files of 10, 20 and 30 bytes give one entry with Count 3 and
            // TotalFilesize 60; the first file creates the entry, the other two increment it.
            if (_typeDictionary.ContainsKey(entry.Extension))
            {
                IncrementCountFor(entry);
                return;
            }

            AddNewElementFor(entry);
        }

        private void IncrementCountFor(Progress entry)
        {
            _typeDictionary[entry.Extension].Count++;
            _typeDictionary[entry.Extension].TotalFilesize += entry.FileSize;
        }
        private void AddNewElementFor(Progress entry)
        {
            var fileType = new ArchiveFileType();
            fileType.Extension = entry.Extension;
            fileType.Count = 1;
            fileType.TotalFilesize += entry.FileSize;
            _typeDictionary.Add(fileType.Extension, fileType);
        }


        private void SendFilenameToFrontend(Progress entry)
        {
            _producer.SendCurrentStateToFrontend(entry);
        }

        private void SendSuccessfulEndToFrontend()
        {
            // sort by count descending
            var list = _typeDictionary.Values.OrderByDescending(f => f.Count).ToList();
            // OrderByDescending keeps equal counts in the dictionary's enumeration order.
            _producer.SendCurrentStateToFrontend(new Progress(list));
        }
    }
}
