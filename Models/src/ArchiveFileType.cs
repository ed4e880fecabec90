/*
 * Collects statistics for one extension, a file count and a summed size, beside the same four
 * descriptive fields that FileTypeInfo has.
 */
namespace Models
{
    public class ArchiveFileType
    {
        public string Extension { get; set; }
        public int Count { get; set; }
        /// <summary>
        /// This is the sum over all counted files, held as a long so that totals above 2 GB fit.
        /// </summary>
        public long TotalFilesize { get; set; }
        /// <summary>
        /// Formatted with no decimals, in the largest 1024-based unit reached.
        /// </summary>
        public string TotalFilesizeStr { get => FileSizeFormatter.Format(TotalFilesize, 0); }
        public string FileTypeDescription { get; set; }
        public string Vendor { get; set; }
        public string In50YearsReadable { get; set; }
        public string Recommendation { get; set; }

        /// <summary>
        /// Count starts at 0 here, unlike the two-argument constructor.
        /// </summary>
        public ArchiveFileType()
        {
        }

        /// <summary>
        /// A type seen for the first time: one file of the given size.
        /// </summary>
        public ArchiveFileType(string extension, long fileSize)
        {
            Extension = extension;
            Count = 1;
            TotalFilesize = fileSize;
        }
    }
}
