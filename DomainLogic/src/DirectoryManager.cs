/*
 * Walks a folder tree depth-first and hands each file to a callback. In each folder it handles the
 * files first, sorted by name and run in parallel unless ExecuteFilesInParallel is off, and then
 * it recurses into the subfolders in sorted order. One shared exclude set holds full paths to
 * skip. It is rebuilt when a folder is entered and again after each subfolder returns, so it
 * always matches the folder being listed. Counting builds the set once, for the root only, and
 * then sums file counts and lengths recursively. DriveInfo lookups map between paths and volume
 * labels.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace DomainLogic
{
    /// <summary>
    /// Walks a folder tree, calling a callback for each file. It skips the recycle bin and System
    /// Volume Information, plus any folders excluded by the caller. The scan stops once
    /// WeShouldCancelTheCheck is set.
    /// </summary>
    public class DirectoryManager
    {
        /// <summary>
        /// Runs on several threads at once when ExecuteFilesInParallel is set, so any shared state
        /// the callback touches needs a guard, as the lock in GetFileList provides.
        /// </summary>
        public delegate void CheckOneFile_Delegate(FileInfo file);

        /// <summary>
        /// Read after each file in sequential mode, after each folder's files and after each
        /// subfolder; a running Parallel.ForEach does not look at it and finishes the folder's
        /// files first.
        /// </summary>
        public bool WeShouldCancelTheCheck { get; set; }
        public bool ExecuteFilesInParallel { get; set; } = true;
        /// <summary>
        /// Zero leaves MaxDegreeOfParallelism at the ParallelOptions default, which sets no limit.
        /// </summary>
        public int NumberOfFilesInParallel { get; set; } = 16;

        /// <summary>
        /// The paths compared against each subfolder: the two built-in names under the current
        /// folder plus every caller exclusion.
        /// </summary>
        private HashSet<string> _excludedFoldersInternal;
        /// <summary>
        /// Entries are matched by exact string equality against Directory.GetDirectories results,
        /// so they must be full paths written the same way.
        /// </summary>
        private HashSet<string> _excludedFolders;
        private ParallelOptions _parallelOptions;

        public DirectoryManager()
        {
            WeShouldCancelTheCheck = false;
            _excludedFoldersInternal = new HashSet<string>();
            _excludedFolders = new HashSet<string>();
        }

        /// <summary>
        /// Exclusions are built once for the root, so the recycle bin and System Volume Information
        /// are skipped only directly beneath it. Errors in a subfolder drop that subtree from the
        /// totals; errors while reading the root itself reach the caller.
        /// </summary>
        public (int numberOfFiles, long numberOfBytes) CountFilesAndSizes(string directory)
        {
            GenerateExcludeList(directory);
            return CountFilesAndSubfoldersRecursively(directory);
        }

        public List<FileInfo> GetFileList(string path)
        {
            List<FileInfo> allFiles = new List<FileInfo>();
            // The lock is needed because the callback can run in parallel and List is not
            // thread-safe; for the same reason the list order is not the name order.
            ProcessAllDirectories(path, (file) => { lock (allFiles) { allFiles.Add(file); } });
            return allFiles;
        }

        public void ProcessAllDirectories(string path, CheckOneFile_Delegate processOneFile)
        {
            _parallelOptions = new ParallelOptions();
            if (NumberOfFilesInParallel != 0)
            {
                _parallelOptions.MaxDegreeOfParallelism = NumberOfFilesInParallel;
            }
            // The exclude list is rebuilt for every folder visited, so the built-in names are
            // always relative to the current folder.
            GenerateExcludeList(path);
            CheckFiles(path, processOneFile);
            if (WeShouldCancelTheCheck) return;
            CheckSubdirectories(path, processOneFile);
        }

        /// <summary>
        /// Removes the first occurrence of baseFolder anywhere in the name and then the leading
        /// separators. Example: "E:\Data\a\b.txt" with base "E:\Data" gives "a\b.txt". Without a
        /// match the full name comes back unchanged.
        /// </summary>
        public string GetRelativePath(string filename, string baseFolder)
        {
            var index = filename.IndexOf(baseFolder);
            if (index >= 0)
            {
                filename = filename.Remove(index, baseFolder.Length).TrimStart(Path.DirectorySeparatorChar);
            }
            return filename;
        }

        /// <summary>
        /// Takes effect at the next GenerateExcludeList and stays for the lifetime of this
        /// instance; adding the same path twice has no further effect.
        /// </summary>
        public void ExcludeFolder(string folderName)
        {
            _excludedFolders.Add(folderName);
        }

        /// <summary>
        /// The first drive whose root name, such as "E:\", prefixes the path wins. Any exception,
        /// such as one from reading the label of a drive that is not ready, ends the search and
        /// gives "".
        /// </summary>
        public string GetVolumeName(string path)
        {
            try
            {
                var drives = DriveInfo.GetDrives();
                foreach (var drive in drives)
                {
                    if (path.StartsWith(drive.Name))
                    {
                        return drive.VolumeLabel;
                    }
                }
            }
            catch (Exception)
            {
            }
            return "";
        }

        /// <summary>
        /// Returns the first drive with an exactly equal label, or null when none matches or
        /// enumeration throws.
        /// </summary>
        public DriveInfo GetDriveInfoForVolume(string volumeName)
        {
            try
            {
                var drives = DriveInfo.GetDrives();
                foreach (var drive in drives)
                {
                    if (volumeName == drive.VolumeLabel)
                    {
                        return drive;
                    }
                }
            }
            catch (Exception)
            {
            }
            return null;
        }

        private void GenerateExcludeList(string path)
        {
            // Example: "E:\Backup" becomes "E:\Backup\", so the built-in entries are
            // "E:\Backup\$RECYCLE.BIN" and "E:\Backup\System Volume Information".
            var backupFolder = GetFolderWithSeparator(path);

            _excludedFoldersInternal.Clear();
            _excludedFoldersInternal.Add(backupFolder + "$RECYCLE.BIN");
            _excludedFoldersInternal.Add(backupFolder + "System Volume Information");

            foreach (var folder in _excludedFolders)
            {
                _excludedFoldersInternal.Add(folder);
            }
        }

        private void CheckFiles(string path, CheckOneFile_Delegate processOneFile)
        {
            // The name order only holds in sequential mode; Parallel.ForEach may call the callback
            // in any order.
            var files = new DirectoryInfo(path).GetFiles("*", SearchOption.TopDirectoryOnly).OrderBy(f => f.Name).ToList();

            if (ExecuteFilesInParallel)
            {
                System.Threading.Tasks.Parallel.ForEach(files, _parallelOptions, (x) => { processOneFile.Invoke(x); });
            }
            else
            {
                foreach (var file in files)
                {
                    processOneFile.Invoke(file);
                    if (WeShouldCancelTheCheck) return;
                }
            }
        }

        private void CheckSubdirectories(string path, CheckOneFile_Delegate processOneFile)
        {
            // Sorting the subfolders makes the order of the walk repeatable from run to run.
            var subdirectories = Directory.GetDirectories(path, "*").OrderBy(d => d);

            foreach (var subdirectory in subdirectories)
            {
                if (_excludedFoldersInternal.Contains(subdirectory)) continue;
                // An UnauthorizedAccessException skips that subfolder's remaining subtree; any
                // other exception ends the whole walk at the caller.
                try
                {
                    ProcessAllDirectories(subdirectory, processOneFile);
                }
                catch (UnauthorizedAccessException)
                {
                }
                // The subfolder's walk rebuilt the exclude list for itself; this folder's comes back.
                GenerateExcludeList(path);
                if (WeShouldCancelTheCheck) return;
            }
        }

        private (int numberOfFiles, long numberOfBytes) CountFilesAndSubfoldersRecursively(string directory)
        {
            var files = new DirectoryInfo(directory).GetFiles("*", SearchOption.TopDirectoryOnly);
            // For a one-dimensional array GetLength(0) is just its length.
            int filesCount = files.GetLength(0);

            long fileSize = 0;
            foreach (var file in files)
            {
                fileSize += file.Length;
            }

            (int filesCount, long fileSize) foldersCountSize = CountSubdirectories(directory);

            int allFilesCount = filesCount + foldersCountSize.filesCount;
            long allFileSizes = fileSize + foldersCountSize.fileSize;
            return (allFilesCount, allFileSizes);
        }

        private (int counter, long numberOfBytes) CountSubdirectories(string path)
        {
            int counter = 0;
            long numberOfBytes = 0;
            var subdirectories = Directory.GetDirectories(path, "*");
            foreach (var subdirectory in subdirectories)
            {
                // Uses the set that CountFilesAndSizes built for the root; it is not rebuilt per
                // folder as in the walk.
                if (_excludedFoldersInternal.Contains(subdirectory)) continue;
                // An exception anywhere in the subtree discards that subfolder's whole subtotal,
                // including files counted before the failure.
                try
                {
                    var (filesInSubdirectory, sizesInSubdirectory) = CountFilesAndSubfoldersRecursively(subdirectory);
                    counter += filesInSubdirectory;
                    numberOfBytes += sizesInSubdirectory;
                }
                catch (Exception)
                {
                }

                if (WeShouldCancelTheCheck) break;
            }

            return (counter, numberOfBytes);
        }

        /// <summary>
        /// Keeps roots such as "E:\" from getting a doubled separator.
        /// </summary>
        private string GetFolderWithSeparator(string baseFolder)
        {
            if (baseFolder.EndsWith(Path.DirectorySeparatorChar)) return baseFolder;
            return baseFolder + Path.DirectorySeparatorChar;
        }
    }
}
