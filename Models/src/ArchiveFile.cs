/*
 * Holds either one scanned file, with its name, extension and size, or an end marker that has
 * EndOfData set and carries the per-extension totals instead of file data.
 */
using System.Collections.Generic;

namespace Models
{
    /// <summary>
    /// ArchiveFile is both, a File for simulation and a FileType Collection for Analysis.
    /// </summary>
    public class ArchiveFile
    {
        public string Name { get; set; }

        public string Extension { get; private set; }
        public long FileSize { get; private set; }
        /// <summary>
        /// Rounded to whole units, so 1,800,000 bytes (about 1.72 MB) shows as "2 MB".
        /// </summary>
        public string FileSizeStr { get => FileSizeFormatter.Format(FileSize, 0); }
        public bool EndOfData { get; private set; }
        public List<ArchiveFileType> Filetypes { get; private set; }

        public ArchiveFile()
        {

        }

        /// <summary>
        /// Filetypes stays null and EndOfData false here.
        /// </summary>
        public ArchiveFile(string name, string extension, long fileSize)
        {
            Name = name;
            Extension = extension;
            FileSize = fileSize;
        }

        /// <summary>
        /// Name, Extension and FileSize keep their defaults here, so EndOfData is what tells this
        /// marker apart from a real file.
        /// </summary>
        public ArchiveFile(List<ArchiveFileType> filetypes)
        {
            EndOfData = true;
            Filetypes = filetypes;
        }
    }
}
