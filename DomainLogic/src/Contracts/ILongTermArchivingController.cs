using System.Collections.Concurrent;

using Models;

namespace Contracts
{
    /// <summary>
    /// What the desktop program asks of the domain logic. Each job runs on its own thread and
    /// reports through its queue; the last message of a run has End set (the analysis ends with
    /// an EndOfData message instead).
    /// </summary>
    public interface ILongTermArchivingController
    {
        Settings Settings { get; set; }

        ConcurrentQueue<Progress> ArchiveProgress { get; }
        ConcurrentQueue<Progress> MediaCheckProgress { get; }
        ConcurrentQueue<Progress> CreateChecksumsProgress { get; }
        ConcurrentQueue<Progress> SaveToMediumProgress { get; }
        ConcurrentQueue<Progress> FindDifferencesProgress { get; }
        ConcurrentQueue<Progress> CopyMediumProgress { get; }

        void Load();
        void Unload();
        void SaveProgramSettings();

        void AnalyzeArchive();
        void CancelAnalysis();
        void CheckMedium();
        void CancelMediaCheck();
        void CreateChecksums();
        void CancelCreateChecksums();
        void SaveToMedium(bool simulation);
        void CancelSaveToMedium();
        void FindDifferences();
        void CancelFindDifferences();
        void CopyMedium(bool simulation);
        void CancelCopyMedium();
    }
}
