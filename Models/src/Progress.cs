using System;
using System.Collections.Generic;
namespace Models
{
    /// <summary>
    /// This class is used to communicate the progress of an asynchronous task to the caller.
    /// </summary>
    public class Progress
    {
        /// <summary>
        /// File that is currently processed
        /// </summary>
        public string Filename { get; set; }

        /// <summary>
        /// number of files processed
        /// </summary>
        public int TotalFiles { get; set; }

        /// <summary>
        /// Number of files that are valid
        /// </summary>
        public int ValidFiles { get; set; }

        /// <summary>
        /// Number of files that are defect
        /// </summary>
        public int DefectFiles { get; set; }

        /// <summary>
        /// Number of files that cannot be determined as valid or defect
        /// </summary>
        public int InconclusiveFiles { get; set; }

        /// <summary>
        /// Total number of bytes to be processed
        /// </summary>
        public long TotalBytes { get; set; }

        /// <summary>
        /// Number of bytes already processed
        /// </summary>
        public long ProcessedBytes { get; set; }

        /// <summary>
        /// Task is finished
        /// </summary>
        public bool End { get; set; }

        /// <summary>
        /// Task ended with errors
        /// </summary>
        public bool EndedWithErrors { get; set; }

        /// <summary>
        /// Error and other messages as string that need to be communicated to the caller
        /// </summary>
        public string Messages { get; set; }

        /// <summary>
        /// Marker to exchange information in order to optimize/adjust the progress bar of the caller
        /// Note that TotalFiles might not be known during the first <c>Progress</c> messages and thus TotalBytes cannot
        /// be trusted by the caller
        /// </summary>
        public bool TotalFilesPresent { get; set; }

        /// <summary>
        /// Extension of the currently processed file
        /// </summary>
        public string Extension { get; private set; }

        /// <summary>
        /// Size in bytes of the currently processed file
        /// </summary>
        public long FileSize { get; private set; }
        /// <summary>
        /// File is a string with size + the appropriate dimension
        /// </summary>
        public string FileSizeStr
        {
            // Computed on every read from FileSize; a progress built without a size formats zero.
            get { return FileSizeFormatter.Format(FileSize, 0); }
        }

        /// <summary>
        /// A marker to indicate that this *Progress* contains data and not progressing information
        /// </summary>
        public bool EndOfData { get; private set; }
        /// <summary>
        /// Filetype data to be exchanged with the caller. This type of structure is a decoupling facility
        /// to exchange data with a caller not necessarily knowing any plugin/decoders used within the invoked method.
        /// </summary>
        public List<ArchiveFileType> Filetypes { get; private set; }

        /// <summary>
        /// Empty constructor
        /// </summary>
        public Progress()
        {
        }

        /// <summary>
        /// Constructor with some parameters for basic progress infos 
        /// </summary>
        /// <param name="name">Filename under process</param>
        /// <param name="extension">Extension of the filename</param>
        /// <param name="fileSize">Size in bytes of the file</param>
        public Progress(string name, string extension, long fileSize)
        {
            // The file counters and byte totals are left at zero by this constructor.
            Filename = name;
            Extension = extension;
            FileSize = fileSize;
        }

        /// <summary>
        /// Constructor for the specific data transffer of Filetypes
        /// </summary>
        /// <param name="filetypes">Array of Filetypes that is obtained during a method call</param>
        public Progress(List<ArchiveFileType> filetypes)
        {
            // Marks this instance as a data carrier rather than a progress report, so callers read
            // Filetypes instead of the counters.
            EndOfData = true;
            // The list is stored as given, not copied, and may be null.
            Filetypes = filetypes;
        }

        /// <summary>
        /// Clones this object
        /// </summary>
        public Progress Clone()
        {
            // Extension, FileSize, EndOfData and Filetypes have private setters and are not
            // copied, so a clone reports no current file size, is never an end-of-data marker and
            // has null Filetypes.
            return new Progress()
            {
                Filename = Filename,
                TotalFiles = TotalFiles,
                ValidFiles = ValidFiles,
                DefectFiles = DefectFiles,
                InconclusiveFiles = InconclusiveFiles,
                TotalBytes = TotalBytes,
                ProcessedBytes = ProcessedBytes,
                End = End,
                EndedWithErrors = EndedWithErrors,
                Messages = Messages,
                TotalFilesPresent = TotalFilesPresent
            };
        }
        
    }
}
