/*
 * Runs the archiving jobs (analysis, media check, checksum creation, saving to a medium, finding
 * differences and copying between media), keeping one worker object per job and exposing each
 * worker's progress queue for callers to poll. Each start method launches the worker on a new
 * thread with the current settings. Cancel methods call the worker from the caller's thread. Load
 * must run before the Settings setter is used or a job starts, since _settings stays null until
 * LoadSettings assigns it.
 */
using Contracts;
using DAL;
using Models;
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace DomainLogic
{
    public class LongTermArchivingController : ILongTermArchivingController
    {
        private Settings _settings;
        private AnalyzeArchive _analyzeArchive;
        private CheckMedium _checkMedium;
        private CreateChecksums _createChecksums;
        private SaveToMedium _saveToMedium;
        private FindDifferences _findDifferences;
        /// <summary>
        /// A second SaveToMedium instance, used only for copying from one external medium to
        /// another, separate from the archive-to-medium job in _saveToMedium.
        /// </summary>
        private SaveToMedium _copyMedium;

        /// <summary>
        /// The setter copies values into the existing settings object instead of replacing the
        /// reference, then saves them at once.
        /// </summary>
        public Settings Settings { get => _settings; set { _settings.CopyPropertiesFrom(value); SaveSettings(); } }

        /// <summary>
        /// Each progress property forwards to its worker's queue on every read.
        /// </summary>
        public ConcurrentQueue<Progress> ArchiveProgress => _analyzeArchive.Progress;
        public ConcurrentQueue<Progress> MediaCheckProgress => _checkMedium.Progress;
        public ConcurrentQueue<Progress> CreateChecksumsProgress => _createChecksums.Progress;
        public ConcurrentQueue<Progress> SaveToMediumProgress => _saveToMedium.Progress;
        public ConcurrentQueue<Progress> FindDifferencesProgress => _findDifferences.Progress;
        public ConcurrentQueue<Progress> CopyMediumProgress => _copyMedium.Progress;

        #region construction / destruction

        public LongTermArchivingController()
        {
            _analyzeArchive = new AnalyzeArchive();
            _checkMedium = new CheckMedium();
            _createChecksums = new CreateChecksums();
            _saveToMedium = new SaveToMedium();
            _findDifferences = new FindDifferences();
            _copyMedium = new SaveToMedium();
        }

        #endregion

        #region long lifetime management

        public void Load()
        {
            LoadSettings();
        }

        public void Unload()
        {
            SaveSettings();
        }

        #endregion

        #region settings

        /// <summary>
        /// Explicit interface implementation, so it is reachable only through an
        /// ILongTermArchivingController reference.
        /// </summary>
        void ILongTermArchivingController.SaveProgramSettings()
        {
            SaveSettings();
        }

        #endregion

        #region AnalyzeArchive

        public void AnalyzeArchive()
        {
            // The thread is a foreground thread by default, so a running analysis keeps the
            // process alive until it ends. _settings is read when the thread runs, not when this
            // method is called.
            Thread thread = new Thread((data) => { _analyzeArchive.Start(_settings); });
            thread.Start();
        }

        public void CancelAnalysis()
        {
            _analyzeArchive.Cancel();
        }

        #endregion

        #region media check

        public void CheckMedium()
        {
            Thread thread = new Thread((data) => { _checkMedium.Start(_settings); });
            thread.Start();
        }

        public void CancelMediaCheck()
        {
            _checkMedium.Cancel();
        }

        #endregion

        #region create checksums

        public void CreateChecksums()
        {
            Thread thread = new Thread((data) => { _createChecksums.Start(_settings); });
            thread.Start();
        }

        public void CancelCreateChecksums()
        {
            _createChecksums.Cancel();
        }

        #endregion

        #region save to medium

        public void SaveToMedium(bool simulation)
        {
            Thread thread = new Thread((data) => 
            { 
                // With MultipleArchiveLocations set, every archive/medium pair in LocationPairs is
                // passed; otherwise only the single ArchiveLocation and ExternalMediumLocation
                // pair is used.
                if(_settings.MultipleArchiveLocations)
                    _saveToMedium.Start(_settings.LocationPairs, simulation);
                else
                    _saveToMedium.Start(_settings.ArchiveLocation, _settings.ExternalMediumLocation, simulation);
            });
            thread.Start();
        }

        public void CancelSaveToMedium()
        {
            _saveToMedium.Cancel();
        }

        #endregion

        #region find differences

        public void FindDifferences()
        {
            Thread thread = new Thread((data) => { _findDifferences.Start(_settings); });
            thread.Start();
        }

        public void CancelFindDifferences()
        {
            _findDifferences.Cancel();
        }

        #endregion

        #region copy medium

        public void CopyMedium(bool simulation)
        {
            // Reuses the save logic with the first external medium as the source and the second as
            // the target.
            Thread thread = new Thread((data) => { _copyMedium.Start(_settings.ExternalMediumLocation, _settings.ExternalMediumLocation2, simulation); });
            thread.Start();
        }

        public void CancelCopyMedium()
        {
            _copyMedium.Cancel();
        }

        #endregion

        #region helpers

        /// <summary>
        /// Replaces _settings with a new object, so any reference taken before Load does not see
        /// the loaded values.
        /// </summary>
        private void LoadSettings()
        {
            SettingsManager sm = new SettingsManager();
            _settings = sm.LoadProgramSettings();
        }

        /// <summary>
        /// Called by Unload, by the Settings setter and by SaveProgramSettings.
        /// </summary>
        private void SaveSettings()
        {
            SettingsManager sm = new SettingsManager();
            sm.SaveProgramSettings(_settings);
        }

        #endregion
    }
}
